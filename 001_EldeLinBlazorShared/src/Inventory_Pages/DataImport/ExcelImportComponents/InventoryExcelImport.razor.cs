/*
 * Reads an uploaded .xlsx workbook with NPOI and turns each data row into a TItem by mapping
 * column indexes to property names through reflection and TypeConverter. The parent supplies
 * ColumnsList and OnSave. Refresh builds SelectedColumnsList from the required columns,
 * ColumnsChanged replaces it, and ImportExcel fills ExcelItems and shows the grid. Grid saves and
 * deletes change ExcelItems in place, and SaveImportedItems hands the list to the parent.
 * ColumnsChanged and ExcelSettingsChanged hide the grid until the next import.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Syncfusion.Blazor.Grids;
using System.ComponentModel;
using System.Reflection;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;

namespace EldeLin.Blazor.Shared.Inventory_Pages.DataImport.ExcelImportComponents;
public partial class InventoryExcelImport<TItem> : ComponentBase
{
	[Inject]
	public IDictionaryService DictionarySrv { get; set; }

	[CascadingParameter]
	public Error Error { get; set; } = new Error();
	[Inject]
	public IToastService ToastService { get; set; }

	[Inject]
	public LanguageHelper _languageHelper { get; set; }

	[Parameter]
	public List<ExcelDataField> ColumnsList { get; set; } = new List<ExcelDataField>();

	[Parameter]
	public EventCallback<List<TItem>> OnSave { get; set; }

	public Dictionary<string, string> Dictionary { get; set; } = new Dictionary<string, string>();

	public bool RenderPage { get; set; }

	public List<ExcelDataField> SelectedColumnsList { get; set; } = new List<ExcelDataField>();

	/// <summary>
	/// One-based row number; ImportExcel subtracts one, so the default 1 starts reading at sheet
	/// row index 0.
	/// </summary>
	public int FirstDataRow { get; set; } = 1;

	public string ExcelSheetName { get; set; } = string.Empty;

	public List<TItem> ExcelItems { get; set; } = new List<TItem>();

	public bool ShowImportedItemsGrid { get; set; }

	public bool ImportAllSheets { get; set; }

	public SfGrid<TItem> ExcelItemsGrid { get; set; }

	protected override async Task OnInitializedAsync()
	{
		try
		{
			Dictionary = new Dictionary<string, string>
			{
				{ "Step", "الخطوة" },
				{ "Index of First Data Row", "رقم أول صف للبيانات" },
				{ "Save Items", "حفظ البيانات" },
				{ "Cannot convert value", "لا يمكن تحويل القيمة" },
				{ "to", "إلى" },
				{ "You Did not select any columns", "لم تقم بتحديد حقول البيانات المطلوبة" },
				{ "No sheet with the given name was found", "لا توجد ورقة بهذا الاسم" },
				{ "Excel Sheet Name", "اسم ورقة الاكسيل" },
				{ "Import All Sheets", "استيراد جميع الأوراق" }
			};
		}
		catch (Exception ex)
		{
			await Error.ProcessError(ex, _languageHelper.IsRTL);
		}
	}

	/// <summary>
	/// In RTL mode this returns the Arabic text for the key, or null when the key is not in
	/// Dictionary; otherwise the English key is itself the text.
	/// </summary>
	public string Translate(string key)
	{
		if (_languageHelper.IsRTL)
		{
			return Dictionary.GetValueOrDefault(key);
		}
		return key;
	}

	public void ColumnsChanged(List<ExcelDataField> columnsorder)
	{
		Console.WriteLine(string.Join("||", columnsorder.Select((ExcelDataField p) => p.Index + " " + p.Field).ToArray()));
		SelectedColumnsList = columnsorder;
		ExcelSettingsChanged();
		StateHasChanged();
	}

	public void ExcelSettingsChanged()
	{
		ShowImportedItemsGrid = false;
	}

	public async Task ImportExcel(InputFileChangeEventArgs args)
	{
		try
		{
			Console.WriteLine(string.Join("||", SelectedColumnsList.Select((ExcelDataField p) => p.Index + " " + p.Field).ToArray()));
			// Entries marked SKIP map nothing, so the import stops here when the list is empty or
			// every entry is SKIP.
			if (SelectedColumnsList.Where((ExcelDataField c) => c.Field != "SKIP").Count() == 0)
			{
				ToastService.ShowWarning(Translate("You Did not select any columns"));
				return;
			}
			// A file larger than 1,024,000 bytes fails while being read, and that exception
			// reaches the general catch below.
			Stream fileStream = args.File.OpenReadStream(1024000L);
			MemoryStream memoryStream = new MemoryStream();
			await fileStream.CopyToAsync(memoryStream);
			fileStream.Close();
			// The copy leaves the position at the end, so it is rewound before XSSFWorkbook reads
			// the stream.
			memoryStream.Position = 0L;
			XSSFWorkbook book = new XSSFWorkbook(memoryStream);
			ExcelItems = new List<TItem>();
			_ = SelectedColumnsList.Count();
			// In single-sheet mode this flag ends the sheet loop after its first pass; with
			// ImportAllSheets every sheet is read in order.
			bool SheetNameSpecified = false;
			for (int j = 0; j < book.NumberOfSheets; j++)
			{
				ISheet sheet;
				if (ImportAllSheets)
				{
					sheet = book.GetSheetAt(j);
				}
				else
				{
					if (string.IsNullOrEmpty(ExcelSheetName))
					{
						// With no sheet name given, the first sheet is used.
						sheet = book.GetSheetAt(0);
					}
					else
					{
						sheet = book.GetSheet(ExcelSheetName);
					}
					if (sheet == null)
					{
						// An ApplicationException is shown as a warning toast instead of going to
						// the Error handler.
						throw new ApplicationException(Translate("No sheet with the given name was found"));
					}
					SheetNameSpecified = true;
				}
				List<string> dataMembers = new List<string>();
				// For example, FirstDataRow 3 starts at row index 2; reading stops at the first
				// missing, cell-less or all-blank row.
				for (int i = FirstDataRow - 1; i <= sheet.LastRowNum; i++)
				{
					IRow row = sheet.GetRow(i);
					if (row == null || row.FirstCellNum == -1)
					{
						break;
					}
					// Missing cells are added as null so each list position keeps matching its
					// spreadsheet column, also when the row does not start in the first column.
					for (short x = 0; x < row.LastCellNum; x++)
					{
						if (row.GetCell(x) != null)
						{
							// Forcing the string type lets numeric and other cells be read through
							// StringCellValue.
							row.GetCell(x).SetCellType(CellType.String);
							string curr = row.GetCell(x)?.StringCellValue.ToString() ?? "";
							dataMembers.Add(curr);
						}
						else
						{
							dataMembers.Add(null);
						}
					}
					// A row with any non-empty cell becomes an item; an all-blank row ends the
					// sheet in the same way as a missing row.
					if (!(dataMembers.All((string r) => string.IsNullOrEmpty(r)) || dataMembers.Count() == 0))
					{
						TItem itemObj = Activator.CreateInstance<TItem>();
						foreach (var item in SelectedColumnsList.OrderBy((ExcelDataField c) => c.Index).Enumerate())
						{
							ExcelDataField temp = item.Item;
							if (!(temp.Field == "SKIP") && temp.Index.HasValue)
							{
								// An index past the row's last cell yields an empty string, e.g.
								// Index 5 on a row with three cells.
								string tempStrValue = dataMembers.ElementAtOrDefault(temp.Index.Value) ?? string.Empty;
								SetFieldValue(itemObj, temp.Field, tempStrValue);
							}
						}
						ExcelItems.Add(itemObj);
						// Cleared so the next row's cells start again at list position 0.
						dataMembers.Clear();
						continue;
					}
					break;
				}
				if (SheetNameSpecified)
				{
					break;
				}
			}
			ShowImportedItemsGrid = true;
		}
		catch (ApplicationException ex)
		{
			ToastService.ShowWarning(ex.Message);
		}
		catch (Exception ex2)
		{
			await Error.ProcessError(ex2, _languageHelper.IsRTL);
		}
	}

	public void SetFieldValue(TItem obj, string fieldName, string fieldValue)
	{
		// Only a public property with exactly this name is found; an unknown name throws
		// ArgumentException, which ImportExcel passes to the Error handler.
		PropertyInfo property = typeof(TItem).GetProperty(fieldName);
		if (property == null)
		{
			throw new ArgumentException($"Field '{fieldName}' does not exist in type '{typeof(TItem).FullName}'.");
		}
		Type fieldType = property.PropertyType;
		TypeConverter converter = TypeDescriptor.GetConverter(fieldType);
		// A type with no string converter fails before any value is tried.
		if (!converter.CanConvertFrom(typeof(string)))
		{
			throw new InvalidOperationException($"{Translate("Cannot convert value")} {Translate("to")} {fieldType.FullName}.");
		}
		try
		{
			object convertedValue = converter.ConvertFromString(fieldValue);
			property.SetValue(obj, convertedValue);
		}
		catch (Exception)
		{
			// Wrapping as ApplicationException makes one bad cell end the import with a warning
			// naming the value and the type; items already added stay in ExcelItems, but the grid
			// is not shown.
			throw new ApplicationException($"{Translate("Cannot convert value")} {fieldValue} {Translate("to")} {fieldType.Name}.");
		}
	}

	/// <summary>
	/// Save writes the edited row back into the grid, and Delete removes the row's object from
	/// ExcelItems so that a later save leaves it out.
	/// </summary>
	public async void GridEventHandler(ActionEventArgs<TItem> args)
	{
		if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save) && ExcelItemsGrid != null)
		{
			await ExcelItemsGrid.SetRowDataAsync(args.RowIndex, args.Data);
			await ExcelItemsGrid.Refresh();
		}
		if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete) && ExcelItemsGrid != null)
		{
			ExcelItems.Remove(args.Data);
			await ExcelItemsGrid.Refresh();
		}
	}

	public async Task SaveImportedItems()
	{
		try
		{
			// Awaited, so a save of the parent's that throws is reported through Error.
			await OnSave.InvokeAsync(ExcelItems);
		}
		catch (Exception ex)
		{
			await Error.ProcessError(ex, _languageHelper.IsRTL);
		}
	}

	public void Refresh()
	{
		ShowImportedItemsGrid = false;
		ExcelItems = new List<TItem>();
		// Where and ToList keep the same ExcelDataField objects, so the index numbering below also
		// changes the entries in ColumnsList.
		SelectedColumnsList = ColumnsList.Where((ExcelDataField c) => c.IsRequired).ToList();
		for (int k = 0; k < SelectedColumnsList.Count; k++)
		{
			// Required columns are numbered by their order, so three of them map to spreadsheet
			// columns 0, 1 and 2.
			SelectedColumnsList[k].Index = k;
		}
		StateHasChanged();
	}
}
