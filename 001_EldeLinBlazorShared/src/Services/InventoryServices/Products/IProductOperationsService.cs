/*
 * Declares the client contract for product operations that produce stock adjustments. These are
 * bundling and combining products, splitting through a request that is later updated as approved
 * or not, and merging products with or without variants.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Products
{
    /// <summary>
    /// Operations that turn products into other products: bundles, manufactured (combined)
    /// products, splits and merges, with the stock adjustments they cause.
    /// </summary>
    public interface IProductOperationsService
    {
        /// <summary>
        /// LocationId and products are optional and default to null, so the minimal call passes
        /// only MainProductId.
        /// </summary>
        Task<List<CombinedProduct>> GetCombinedProducts(int MainProductId, short? LocationId = null, List<CombinedProduct> products = null);
        Task<List<CombinedProduct>> CombineProducts(CombineProductRequest request);
        Task<CreatedAdjustment> CreateBundleProduct(CombineProductRequest request);
        Task BundleAdjustment(int MainProductId, double Quantity);
        /// <summary>
        /// The multi-location form takes a list of LocationAdjustment entries instead of one
        /// Quantity.
        /// </summary>
        Task MultipleLocationsBundleAdjustment(int MainProductId, List<LocationAdjustment> locationBundles);
        Task<CreatedAdjustment> SplitProduct(ProductOperationRequestVM request);
        Task<ProductOperationRequestVM> GetProductOperationRequestDetail(int RequestId);
        /// <summary>
        /// IsApproved is passed alongside the request, so the same call records either outcome.
        /// </summary>
        Task<ProductOperationRequestVM> UpdateSplitRequest(ProductOperationRequestVM request, bool IsApproved);
        Task<List<ProductForSearch>> GetVariants(int ProductMasterId);
        Task CallMergeProducts(MergeProductViewModel mergeProduct);
        Task MergeWithVariants(MergeWithVariantsVM mergeWithVariants);
    }
}
