/*
 * Supports Excel imports in two ways. It describes, per import, which columns a screen can map and
 * which of them are required, and it posts the mapped rows to api/InventoryImports. The column
 * lists are built locally by the private Fields helper from (property, Arabic caption, required)
 * tuples, with no request. The import calls each make one request through HttpClientHelper, and
 * all except CreateSuppliers return the server's ImportingResultVM.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// Excel imports: the columns each import offers for mapping (Field is the property the
    /// column fills, FieldAR its Arabic caption), and the calls that save the imported rows through
    /// api/InventoryImports. Each Get...Properties call returns a new list, so a screen may change
    /// it freely.
    /// </summary>
    public class InventoryImportsService : IInventoryImportsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public InventoryImportsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<ImportingResultVM> CreateCategories(List<ExcelCategoryVM> categories)
        {
            // The whole list of rows is posted in one request, not row by row.
            return await httpClientHelper.Add<ImportingResultVM, List<ExcelCategoryVM>>("api/InventoryImports/Categories", categories, true);
        }

        public async Task CreateSuppliers(List<ExcelSupplierVM> suppliers)
        {
            // The ImportingResultVM the helper yields is not passed on, so callers only learn that
            // the call finished.
            await httpClientHelper.Add<ImportingResultVM, List<ExcelSupplierVM>>("api/InventoryImports/Suppliers", suppliers, true);
        }

        public async Task<ImportingResultVM> ImportProducts(ExcelProductsRequestVM ImportRequest)
        {
            return await httpClientHelper.Add<ImportingResultVM, ExcelProductsRequestVM>("api/InventoryImports/Products", ImportRequest, true);
        }

        /// <summary>
        /// Only SupplierName is required. Id is offered for mapping but is optional.
        /// </summary>
        public List<DataField> GetSupplierProperties() => Fields(
            ("Id", "الرقم", false),
            ("SupplierName", "اسم المورد", true),
            ("SupplierName2", "اسم المورد الثاني", false),
            ("Phone", "الهاتف", false),
            ("Email", "البريد الإلكتروني", false),
            ("Address", "العنوان", false),
            ("TaxNumber", "الرقم الضريبي", false));

        /// <summary>
        /// Only CategoryName is required. The second name and the parent name can be left unmapped.
        /// </summary>
        public List<DataField> GetCategoryProperties() => Fields(
            ("CategoryName", "اسم الفئة", true),
            ("CategoryName2", "اسم الفئة الثاني", false),
            ("ParentCategoryName", "الفئة الرئيسية", false));

        /// <summary>
        /// Barcode, Quantity and Cost are all required here, whereas GetPOProdProperties makes Cost
        /// optional.
        /// </summary>
        public List<DataField> GetGrnProdProperties() => Fields(
            ("Barcode", "الباركود", true),
            ("Quantity", "الكمية", true),
            ("Cost", "التكلفة", true));

        /// <summary>
        /// Every goods document type imports the same columns.
        /// </summary>
        public List<DataField> GetGrnProductsProperties(byte docCode) => GetGrnProdProperties();

        /// <summary>
        /// Has the same three required columns as GetGrnProdProperties, but is built as its own
        /// list.
        /// </summary>
        public List<DataField> GetOpenBalProperties() => Fields(
            ("Barcode", "الباركود", true),
            ("Quantity", "الكمية", true),
            ("Cost", "التكلفة", true));

        /// <summary>
        /// There is no Cost column: supply releases, like adjustments and transfers, map only
        /// barcode and quantity, and both are required.
        /// </summary>
        public List<DataField> GetSupplyReleaseProperties() => Fields(
            ("Barcode", "الباركود", true),
            ("Quantity", "الكمية", true));

        public List<DataField> GetAdjustmentProperties() => Fields(
            ("Barcode", "الباركود", true),
            ("Quantity", "الكمية", true));

        /// <summary>
        /// Every order document type imports the same columns.
        /// </summary>
        public List<DataField> GetPOProperties(byte docCode) => GetPOProdProperties();

        /// <summary>
        /// Cost is the only optional column, so a row without a cost can still be mapped.
        /// </summary>
        public List<DataField> GetPOProdProperties() => Fields(
            ("Barcode", "الباركود", true),
            ("Quantity", "الكمية", true),
            ("Cost", "التكلفة", false));

        /// <summary>
        /// Price takes the place of Quantity, and both columns are required.
        /// </summary>
        public List<DataField> GetPricingEntryProperties() => Fields(
            ("Barcode", "الباركود", true),
            ("Price", "السعر", true));

        public List<DataField> GetTransferProperties() => Fields(
            ("Barcode", "الباركود", true),
            ("Quantity", "الكمية", true));

        /// <summary>
        /// Each tuple becomes one DataField in argument order, so the list order follows the call.
        /// For example, GetSupplyReleaseProperties yields Barcode then Quantity, both with
        /// isrequired true. A new List is created on every call.
        /// </summary>
        private static List<DataField> Fields(params (string Field, string FieldAR, bool Required)[] fields)
        {
            return fields.Select(f => new DataField { Field = f.Field, FieldAR = f.FieldAR, isrequired = f.Required }).ToList();
        }
    }
}
