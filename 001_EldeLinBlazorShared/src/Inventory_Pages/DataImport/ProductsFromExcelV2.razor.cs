/*
 * Imports products from an Excel sheet. On load it fetches a translation dictionary and builds the
 * column definitions that the import component matches sheet headers against, then lets the page
 * render. The import component hands parsed rows to SaveItems, which builds the shared
 * ImportRequest and checks stock against cost. MapUnits then pairs each distinct sheet unit name
 * with a known unit id and opens the mapping dialog. SendRequest posts that same ImportRequest, so
 * SaveItems must run before MapUnits and SendRequest, and success closes the dialog and refreshes
 * the import component.
 */
using Microsoft.AspNetCore.Authorization;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Inventory_Pages.DataImport.ExcelImportComponents;
using EldeLin.Blazor.Shared.Inventory_Pages.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Inventory_Pages.DataImport;

[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/ProductsFromExcel")]
public partial class ProductsFromExcelV2
{
    [Inject] public IDictionaryService DictionarySrv { get; set; } = default!;
    [Inject] public IToastService ToastService { get; set; } = default!;
    [Inject] public LanguageHelper _languageHelper { get; set; } = default!;
    [Inject] public IInventoryImportsService ImportsService { get; set; } = default!;
    [Inject] public IUnitsOfMeasureService UOMService { get; set; } = default!;
    [CascadingParameter] public Shared.Error Error { get; set; } = new Shared.Error();
    public Dictionary<string, string> Dictionary { get; set; } = new Dictionary<string, string>();
    public List<ExcelDataField> ColumnsList { get; set; } = new List<ExcelDataField>();
    /// <summary>
    /// Returns null for a missing key, including any lookup made before OnInitializedAsync has
    /// loaded the dictionary.
    /// </summary>
    public string Translate(string key) => Dictionary.GetValueOrDefault(key);
    /// <summary>
    /// Stays false until the dictionary and columns are ready, and stays false if loading throws.
    /// </summary>
    public bool RenderPage { get; set; } = false;
    public ExcelProductsRequestVM ImportRequest { get; set; } = new ExcelProductsRequestVM();
    public List<UnitOfMeasureDto> AvailableUnits { get; set; } = new List<UnitOfMeasureDto>();
    public InventoryExcelImport<ProductFromExcelVM2> ImportComponent { get; set; } = new InventoryExcelImport<ProductFromExcelVM2>();
    public SfDialog UnitMapDialog { get; set; } = new SfDialog();
    /// <summary>
    /// Set to true once any row lacks a unit name; nothing shown here sets it back to false.
    /// </summary>
    public bool SetDefaultUnit { get; set; } = false;

    #region Methods

    protected override async Task OnInitializedAsync()
    {
        try
        {
            Dictionary = await DictionarySrv.GetDictionary(278);
            // Only ProductName and CategoryName are required and given an explicit Index (0 and
            // 1); the other columns keep ExcelDataField's defaults.
            ColumnsList = new List<ExcelDataField>()
        {
            new ExcelDataField()
            {
                Field="ProductName",
                HeaderText="Product Name",
                HeaderTextAR="اسم الصنف",
                IsRequired=true,
                Index=0,
            },
            new ExcelDataField()
            {
                Field="ProductName2",
                HeaderText="Product Foreign name",
                HeaderTextAR="الاسم الاجنبي للصنف",
            },
            new ExcelDataField()
            {
                Field="ProductReference",
                HeaderText="Product Reference",
                HeaderTextAR="الرقم المرجعي للصنف",
            },
            new ExcelDataField()
            {
                Field="UnitName",
                HeaderText="Unit Name",
                HeaderTextAR="أسم الوحدة",
            },
            new ExcelDataField()
            {
                Field="PackUnit",
                HeaderText="Packing",
                HeaderTextAR="التعبئة",
            },
            new ExcelDataField()
            {
                Field="barcode",
                HeaderText="Barcode",
                HeaderTextAR="الباركود",
            },
            new ExcelDataField()
            {
                Field="CategoryName",
                HeaderText="Category Name",
                HeaderTextAR="اسم الفئة",
                IsRequired=true,
                Index=1
            },
            new ExcelDataField()
            {
                Field="Supplier",
                HeaderText="Supplier Code",
                HeaderTextAR="رمز المورد",
            },
            new ExcelDataField()
            {
                Field="Stock",
                HeaderText="Stock",
                HeaderTextAR="المخزون",
            },
            new ExcelDataField()
            {
                Field="Cost",
                HeaderText="Cost",
                HeaderTextAR="التكلفة",
            },
            new ExcelDataField()
            {
                Field="Price",
                HeaderText="Retail Price",
                HeaderTextAR="سعر البيع",
            },
            new ExcelDataField()
            {
                Field="ImagePath",
                HeaderText="Image Path",
                HeaderTextAR="مسار ملف الصورة",
            },
        };

            RenderPage = true;
        }
        catch (Exception ex)
        {
            // A failure while loading goes to the cascaded error handler with the current text
            // direction, and RenderPage remains false.
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }

    public async Task SaveItems(List<ProductFromExcelVM2> Products)
    {
        // Replaces the previous request on every call, which drops any earlier unit mapping.
        ImportRequest = new ExcelProductsRequestVM { Products = Products };
        // One bad row blocks the whole batch. For example, Stock 5 with Cost null or 0 stops the
        // import, while Stock 0 with Cost 0 passes. A null Stock also passes, because the lifted
        // comparison null > 0 is false.
        if (Products.Any(p => (p.Cost == null || p.Cost <= 0) && p.Stock > 0))
        {
            ToastService.ShowInfo(Translate("to import a product's stock information, it must contain values for stock and cost that are greater than zero"));
            return;
        }
        await MapUnits();
    }

    public async Task MapUnits()
    {
        AvailableUnits = (await UOMService.GetUnits()).ToList();
        // The query is deferred, so it is evaluated again at Any and at foreach. Distinct uses
        // default string equality, so "Box" and "box" stay separate entries.
        var ExcelUnits = ImportRequest.Products.Where(p => !p.UnitName.IsNullOrEmpty()).Select(p => p.UnitName).Distinct();
        bool HaveNullUnits = ImportRequest.Products.Any(p => p.UnitName.IsNullOrEmpty());
        if (ExcelUnits.Any())
        {
            // UnitsMapping is only created when at least one row names a unit.
            ImportRequest.UnitsMapping = new Dictionary<string, byte>();
            foreach (var unit in ExcelUnits)
            {
                // Matching is by exact name. A sheet unit with no equally named unit gets id 0,
                // for example "Pcs" when no unit is named "Pcs". Add would throw on a duplicate
                // key, but Distinct prevents duplicates.
                byte unitId = AvailableUnits.FirstOrDefault(x => x.UnitName == unit)?.Id ?? 0;
                ImportRequest.UnitsMapping.Add(unit, unitId);
            }
        }
        if (HaveNullUnits) SetDefaultUnit = true;
        // The dialog opens in every case, with or without units to map.
        await UnitMapDialog.ShowAsync();
    }

    public async Task SendRequest()
    {
        try
        {
            var ImportResult = await ImportsService.ImportProducts(ImportRequest);

            // Any status other than Success closes the dialog and shows the service's own message
            // instead of a translated one.
            if (ImportResult.Status == ImportingErrors.Success)
            {
                ToastService.ShowSuccess(Translate("Products Imported Successfully"));

                // refresh is not awaited, so SendRequest returns before the dialog is hidden and
                // the component is refreshed.
                refresh();
            }
            else
            {
                await UnitMapDialog.HideAsync();
                ToastService.ShowInfo(ImportResult.Message);
            }
        }
        catch
        {
            throw;
        }
    }

    public async void refresh() 
    {
        // Closes the unit dialog first, then calls Refresh on the import component.
        await UnitMapDialog.HideAsync();
        ImportComponent.Refresh();
    }
    #endregion
}
