/*
 * Declares import support. Synchronous members return the DataField list for each import kind, two
 * of them varying by a byte docCode. Asynchronous members take parsed Excel view models or an
 * import request. Category and product imports return an ImportingResultVM, while CreateSuppliers
 * returns no result.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IInventoryImportsService
    {
        List<DataField> GetSupplierProperties();

        List<DataField> GetCategoryProperties();

        Task<ImportingResultVM> CreateCategories(List<ExcelCategoryVM> categories);

        Task CreateSuppliers(List<ExcelSupplierVM> suppliers);

        Task<ImportingResultVM> ImportProducts(ExcelProductsRequestVM ImportRequest);

        List<DataField> GetGrnProdProperties();

        List<DataField> GetGrnProductsProperties(byte docCode);

        List<DataField> GetOpenBalProperties();

        List<DataField> GetSupplyReleaseProperties();

        List<DataField> GetAdjustmentProperties();

        List<DataField> GetPOProperties(byte docCode);

        List<DataField> GetPOProdProperties();

        List<DataField> GetPricingEntryProperties();

        List<DataField> GetTransferProperties();
    }
}
