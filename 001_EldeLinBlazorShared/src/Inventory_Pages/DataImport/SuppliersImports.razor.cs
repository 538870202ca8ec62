/*
 * A Blazor page lets the user map spreadsheet columns to supplier fields, reads the first sheet of
 * an uploaded .xlsx into ExcelSupplierVM rows, shows them in an editable grid and sends them to
 * the import service. OnInitializedAsync loads the mappable fields and the dictionary of UI texts.
 * ImportExcelFile2 needs both, because it reads column indexes from ColumnsList and a warning text
 * from CDictionary. SuppliersList is the shared state: each upload rebuilds it, grid events change
 * it and CreateSuppliers submits it, while show is set by an import and cleared after a successful
 * create.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using System.Reflection;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Inventory_Pages.DataImport
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/SuppliersImport")]
    public partial class SuppliersImports
    {
        [CascadingParameter] public Error Error { get; set; } = new Error();
        [Inject] public IToastService ToastService { get; set; } = default!;
        [Inject] public LanguageHelper _languageHelper { get; set; } = default!;
        [Inject] public IDictionaryService DictionarySrv { get; set; } = default!;
        [Inject] public IInventoryImportsService ImportsService { get; set; } = default!;

        //Lists
        public Dictionary<string, string> CDictionary { get; set; } = new Dictionary<string, string>();
        public SfGrid<ExcelSupplierVM> SupplierGrid { get; set; } = new SfGrid<ExcelSupplierVM>();
        public List<ExcelSupplierVM> SuppliersList { get; set; } = new List<ExcelSupplierVM>();
        public List<DataField> ColumnsList { get; set; } = new List<DataField>();
        public bool dic { get; set; }

        /// <summary>
        /// DataRow is the one-based sheet row where data starts, and the loop turns it into NPOI's
        /// zero-based index; for example, a DataRow of 2 starts at index 1 and skips a header in
        /// the first row.
        /// </summary>
        public int DataRow { get; set; } = 1;
        public bool show { get; set; }



        protected override async Task OnInitializedAsync()
        {
            try
            {
                ColumnsList = ImportsService.GetSupplierProperties();

                // Id is taken out of the mapping list, because each row's Id is set from its sheet
                // row index during import rather than read from a cell.
                ColumnsList.Remove(ColumnsList.FirstOrDefault(c => c.Field == "Id"));

                CDictionary = await DictionarySrv.GetDictionary(295);
                dic = true;
            }
            catch (Exception e) { await Error.ProcessError(e, _languageHelper.IsRTL); }

        }
        /// <summary>
        /// On Save, the edited row is matched to its entry in SuppliersList by Id, and then each
        /// supplier field is copied onto that entry.
        /// </summary>
        public async void GridEventHandler(ActionEventArgs<ExcelSupplierVM> args)
        {

            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                var supplier = SuppliersList.FirstOrDefault(p => p.Id == args.Data.Id);
                var props = ImportsService.GetSupplierProperties();

                foreach (var col in props)
                {

                    // Values are copied by reflection, using each field name as a property name on
                    // ExcelSupplierVM.
                    supplier.GetType().GetProperty(col.Field).SetValue(supplier, args.Data.GetType().GetProperty(col.Field).GetValue(args.Data));
                }
                await this.SupplierGrid.Refresh();

            }
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                this.SuppliersList.Remove(args.Data);
                await this.SupplierGrid.Refresh();
            }

        }
        public async Task ImportExcelFile2(InputFileChangeEventArgs args)
        {
            try
            {
                // At least one column must have an index and a real field (not SKIP or Id), or the
                // import stops with a warning.
                if (ColumnsList.Where(c => (c.index != null && c.Field != "SKIP" && c.Field != "Id")).Count() == 0)
                {
                    ToastService.ShowWarning(CDictionary["You Did not select any columns"]);
                    return;
                }
                // The upload is capped at 1,024,000 bytes, and a larger file raises an exception
                // that is handled by the catch below.
                var fileStream = args.File.OpenReadStream(1024000);
                var ms = new MemoryStream();
                await fileStream.CopyToAsync(ms);
                fileStream.Close();
                // The memory stream is rewound so that XSSFWorkbook reads it from the start.
                ms.Position = 0;

                var workbook = new XSSFWorkbook(ms);
                ISheet sheet = workbook.GetSheetAt(0);

                SuppliersList = new List<ExcelSupplierVM>();
                int cellCount = ColumnsList.Count();

                var data = new List<string>();


                for (int i = DataRow - 1; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    if (row == null) continue;
                    // One cell is read for each entry in ColumnsList, starting at column 0, so the
                    // cell buffer holds the row's leftmost cells in order.
                    for (short j = 0; j < cellCount; j++)
                    {
                        var celldata = (row.GetCell(j)?.ToString() ?? "");
                        data.Add(celldata);
                    }
                    // A row whose cells read are all empty is skipped.
                    if (data.Any(d => d != string.Empty))
                    {
                        // Id holds the zero-based sheet row index, so the fifth row of the sheet
                        // gets Id 4, and this is what GridEventHandler later matches on.
                        var model = new ExcelSupplierVM { Id = i };
                        foreach (var col in ColumnsList)
                        {
                            if (col.index != null && col.Field != "SKIP")
                            {
                                // The cell text at the mapped column index is assigned to the
                                // property as a string.
                                var v = data[ColumnsList.Where(c => c.Field == col.Field).First().index.Value];
                                PropertyInfo? prop = model.GetType().GetProperty(col.Field);
                                if (prop is not null)
                                    prop.SetValue(model, v);
                            }
                        }
                        SuppliersList.Add(model);
                    }
                    // The buffer is cleared so that the next row starts empty.
                    data.Clear();
                }

                show = true;
            }
            catch (Exception e)
            {


                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        public async Task CreateSuppliers()
        {
            try
            {
                await ImportsService.CreateSuppliers(SuppliersList);
                ToastService.ShowSuccess(CDictionary["Suppliers Created Successfully"]);
                // show is cleared only after the service call returns without an exception.
                show = false;
            }
            catch (Exception e) { await Error.ProcessError(e, _languageHelper.IsRTL); }
        }
    }

}
