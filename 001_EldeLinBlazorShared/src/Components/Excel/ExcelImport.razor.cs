/*
 * Reads an uploaded .xlsx file into a list of TItem objects and passes them to the parent through
 * OnSave. AddExcelColumn registers the available columns. The user's chosen columns, sheet name
 * and first data row are held in SelectedColumnsList, ExcelSheetName and DataRow. When Id is set,
 * these are saved to browser local storage under that Id and restored on initialization.
 * ImportExcel maps each selected column by position to a property through SetFieldValue and fills
 * Items. OnSaveHandler then hands Items on and closes the dialog unless PreventSave is set.
 */
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System.ComponentModel;
using System.Reflection;


namespace EldeLin.Blazor.Shared.Components.Excel;


public partial class ExcelImport<TItem> : ComponentBase
{
	[Parameter] 
	public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
	[CascadingParameter] 
	public Error Error { get; set; } = new Error();
	[Inject] 
	public ILocalStorageService LocalStorageService { set; get; } = null!;
	[Inject]
	public LanguageHelper _languageHelper { get; set; } = null!;
	[Parameter] public string HeaderText { get; set; } = "Import Excel";
	[Parameter] public string Id { get; set; } = string.Empty;
	[Inject] 
	public IToastService ToastService { get; set; } = null!;
	public List<ExcelColumn<TItem>> ColumnsList { get; set; } = new List<ExcelColumn<TItem>>();
	public List<ExcelColumn<TItem>> SelectedColumnsList { get; set; } = new List<ExcelColumn<TItem>>();
	/// <summary>
	/// One-based number of the first data row; ImportExcel starts at DataRow - 1 because NPOI rows
	/// are zero-based, so the default 1 reads from the sheet's first row.
	/// </summary>
	[Parameter] public int DataRow { get; set; } = 1;
	public string ExcelSheetName { get; set; } = string.Empty;
	public string TranslateTxt(string Txt)
	{
		// GetValueOrDefault gives null for keys missing from PDictionary, so callers such as the
		// ApplicationException catch fall back to the raw text with ??.
		return PDictionary.GetValueOrDefault(Txt);
	}

	private string _inputFileId = Guid.NewGuid().ToString();
	public List<TItem> Items { get; set; } = new List<TItem>();
	public bool ShowDialog { get; set; }
	public bool ShowDialogSelection { get; set; }
	public bool show { get; set; }

	[System.Text.Json.Serialization.JsonIgnore]
	[Parameter] public RenderFragment ChildContent { get; set; } = null!;
	[Parameter] public bool Enabled { get; set; }
	[Parameter] public EventCallback<List<TItem>> OnSave { get; set; } = new EventCallback<List<TItem>>();
	[Parameter] public bool PreventSave { get; set; }
	public SfDialog DialogSelection { get; set; } = new SfDialog();
	public SfDialog ImportGrnProducts { get; set; } = new SfDialog();
	public SfGrid<TItem> Grid = new SfGrid<TItem>();

	protected override async Task OnInitializedAsync()
	{
		if (string.IsNullOrEmpty(Id))
		{
			// Without an Id there is nothing to restore, so the selection defaults to the required
			// columns ordered by their Index.
			SelectedColumnsList = ColumnsList.Where(c => c.IsRequired)
				.OrderBy(v => v.Index).ToList();
			return;
		}
		// Because of ?? new(), config is not null here; an absent key yields an empty config and
		// takes the default branch below.
		ExcelImportConfig<TItem>? config =
					await LocalStorageService.GetItemAsync<ExcelImportConfig<TItem>>(Id)
					?? new();
		if (config == null || config.excelColumns.Count() == 0)
		{
			SelectedColumnsList = ColumnsList.Where(c => c.IsRequired)
				.OrderBy(v => v.Index).ToList();
		}
		else
		{
			DataRow = config.DataRow;
			ExcelSheetName = config.ExcelSheetName;
			SelectedColumnsList = config.excelColumns.ToList();
			// Join keeps the stored order but replaces each stored column with the registered one
			// of the same Field and drops fields no longer registered; for example, stored [B, X,
			// A] with A and B registered gives [B, A].
			SelectedColumnsList = SelectedColumnsList.Join(ColumnsList, v => v.Field, v => v.Field, (i, o) => o).ToList();
		}
	}
	public void Open()
	{
		ShowDialog = true;
	}
	public void OpenSelection()
	{
		ShowDialogSelection = true;
	}
	public async Task ExcelConfigChangeHandler()
	{
		ShowDialogSelection = false;
		if (string.IsNullOrEmpty(Id))
		{
			return;
		}
		var excelConfig = new ExcelImportConfig<TItem>
		{
			ExcelSheetName = ExcelSheetName,
			DataRow = DataRow,
			excelColumns = SelectedColumnsList,
		};
		await LocalStorageService.SetItemAsync(Id, excelConfig);
	}
	public void HandleClose()
	{
		ShowDialog = false;
	}

	public async Task ImportExcel(InputFileChangeEventArgs args)
	{
		try
		{
			var Columns = SelectedColumnsList;
			if (Columns.Count() == 0)
			{
				ToastService.ShowWarning(TranslateTxt("You Did not select any columns"));
				return;
			}

			// OpenReadStream throws if the file exceeds 1,024,000 bytes, and that exception
			// reaches the general catch and Error.
			var fileStream = args.File.OpenReadStream(1024000);
			var memoryStream = new MemoryStream();
			await fileStream.CopyToAsync(memoryStream);
			fileStream.Close();
			memoryStream.Position = 0;
			ISheet sheet;

			XSSFWorkbook workbook = new XSSFWorkbook(memoryStream);

			if (string.IsNullOrEmpty(ExcelSheetName) || workbook.NumberOfSheets == 1)
			{
				sheet = workbook.GetSheetAt(0); //get first Sheet
			}
			else
			{
				sheet = workbook.GetSheet(ExcelSheetName);
			}

			if (sheet == null)
			{
				throw new ApplicationException("No sheet with the given name was found");
			}

			Items = new List<TItem>();
			int ColumnsCount = Columns.Count();
			// we loop from our data row and first row up to last row
			List<string> XlsxRowData = new List<string>();

			// Reading stops at the first missing, cell-less or all-blank row, so a gap in the
			// sheet ends the import.
			for (int i = (DataRow - 1); i <= sheet.LastRowNum; i++)
			{
				IRow row = sheet.GetRow(i);
				//Check if row doesn't exist or is empty
				if (row == null || row.FirstCellNum == -1)
				{
					break;
				}
				// Only the first ColumnsCount cells are read, so sheet column j feeds the j-th
				// selected column; the selected columns must be the leftmost ones, in selection
				// order.
				for (short j = 0; j < ColumnsCount; j++)
				{
					if (row.GetCell(j) != null)
					{
						// Forcing string type lets numeric cells be read through StringCellValue.
						row.GetCell(j).SetCellType(CellType.String);
					}
					var item = row.GetCell(j)?.StringCellValue
					.ToString() ?? "";
					XlsxRowData.Add(item);
				}
				if (XlsxRowData.All(r => string.IsNullOrEmpty(r)))
				{
					break; //end of data
				}
				var newObj = Activator.CreateInstance<TItem>();
				foreach (var xlsxFieldValue in Columns.Enumerate())
				{
					ExcelColumn<TItem> col = xlsxFieldValue.Item;
					// A "SKIP" column keeps its cell position in XlsxRowData but assigns nothing.
					if (col.Field == "SKIP")
					{
						continue;
					}
					string Value = XlsxRowData[xlsxFieldValue.Index];
					SetFieldValue(newObj, col.Field, Value);
				}
				Items.Add(newObj);
				// The row buffer is reused, so clearing it keeps the next row's values starting at
				// index 0.
				XlsxRowData.Clear();
			}
			show = true;
		}
		catch (ApplicationException e)
		{
			_inputFileId = Guid.NewGuid().ToString();
			ToastService.ShowWarning(TranslateTxt(e.Message) ?? e.Message);
		}
		catch (Exception e)
		{
			_inputFileId = Guid.NewGuid().ToString();
			await Error.ProcessError(e, _languageHelper.IsRTL);
		}
	}
	public void SetFieldValue(TItem obj, string fieldName, string fieldValue)
	{
		// The lookup is by exact, case-sensitive public property name; an unknown Field throws
		// ArgumentException, which ImportExcel reports through Error rather than as a warning.
		PropertyInfo? propertyInfo = typeof(TItem).GetProperty(fieldName);
		if (propertyInfo == null)
		{
			throw new ArgumentException($"Field '{fieldName}' does not exist in type '{typeof(TItem).FullName}'.");
		}
		var fieldType = propertyInfo.PropertyType;
		var convertor = TypeDescriptor.GetConverter(fieldType);
		if (!convertor.CanConvertFrom(typeof(string)))
		{
			throw new InvalidOperationException("Cannot convert value to " + fieldType.FullName + ".");
		}
		try
		{
			object convertedFieldValue = convertor.ConvertFromString(fieldValue);
			propertyInfo.SetValue(obj, convertedFieldValue);
		}
		catch (Exception)
		{
			// Conversion failures become ApplicationException so ImportExcel shows them as a
			// warning; for example "abc" into an int property gives "Cannot convert value abc to
			// Int32.", with phrases missing from PDictionary interpolated as empty.
			throw new ApplicationException($"{TranslateTxt("Cannot convert value")} {fieldValue} {TranslateTxt("to")} {fieldType.Name}.");
		}
	}
	public void AddExcelColumn(ExcelColumn<TItem> excelColumn)
	{
		if (excelColumn.IsRequired)
		{
			// Required columns get one-based indices in registration order, so the third required
			// column added gets 3; other columns keep their own Index.
			excelColumn.Index = ColumnsList.Where(v => v.IsRequired).Count() + 1;
		}
		ColumnsList.Add(excelColumn);
		StateHasChanged();
	}
	public async Task OnSaveHandler()
	{
		try
		{
			// Awaited, so the dialog closes only once the parent's save has ended; a save that
			// throws is reported through Error and leaves the dialog open.
			await OnSave.InvokeAsync(Items);
		}
		catch (Exception e)
		{
			await Error.ProcessError(e, _languageHelper.IsRTL);
			return;
		}
		// With PreventSave set, the dialog stays open even after a successful save.
		if (!PreventSave)
		{
			ShowDialog = false;
		}
	}
	/// <summary>
	/// This is the shape stored in local storage for each Id; DataRow defaults to 1, matching the
	/// component.
	/// </summary>
	public class ExcelImportConfig<T>
	{
		public int DataRow { get; set; } = 1;
		public string ExcelSheetName { get; set; } = string.Empty;
		public List<ExcelColumn<T>> excelColumns { get; set; } = new List<ExcelColumn<T>>();


	}
}
