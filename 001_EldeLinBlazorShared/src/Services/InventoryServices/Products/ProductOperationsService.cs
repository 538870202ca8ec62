using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Products
{
    /// <summary>
    /// Client for api/ProductOperations.
    /// </summary>
    public class ProductOperationsService : IProductOperationsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public ProductOperationsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// The component products of a bundle or manufactured product with their available stock
        /// at the location. Rows already loaded are sent back so their quantities are kept and only
        /// the stock is refreshed for the new location.
        /// </summary>
        public async Task<List<CombinedProduct>> GetCombinedProducts(int MainProductId, short? LocationId = null, List<CombinedProduct> products = null)
        {
            if (products == null)
            {
                return await httpClientHelper.Get<List<CombinedProduct>>($"api/ProductOperations/CombinedProducts/{MainProductId}?LocationId={LocationId}", true);
            }
            return await httpClientHelper.Update<List<CombinedProduct>, List<CombinedProduct>>($"api/ProductOperations/CombinedProducts/{MainProductId}?LocationId={LocationId}", products, true);
        }

        /// <summary>
        /// Creates the manufactured product from its components; the reply lists the component
        /// links with the new product's ids.
        /// </summary>
        public async Task<List<CombinedProduct>> CombineProducts(CombineProductRequest request)
        {
            return await httpClientHelper.Add<List<CombinedProduct>, CombineProductRequest>("api/ProductOperations/Combine", request, true);
        }

        public async Task<CreatedAdjustment> CreateBundleProduct(CombineProductRequest request)
        {
            return await httpClientHelper.Add<CreatedAdjustment, CombineProductRequest>("api/ProductOperations/Bundle", request, true);
        }

        /// <summary>
        /// Assembles the quantity of bundles at the user's location, moving the components' stock.
        /// </summary>
        public async Task BundleAdjustment(int MainProductId, double Quantity)
        {
            await httpClientHelper.Add<object>($"api/ProductOperations/BundleAdjustment/{MainProductId}?Quantity={Quantity.ToString(CultureInfo.InvariantCulture)}", true);
        }

        public async Task MultipleLocationsBundleAdjustment(int MainProductId, List<LocationAdjustment> locationBundles)
        {
            await httpClientHelper.Add<object, List<LocationAdjustment>>($"api/ProductOperations/BundleAdjustment/{MainProductId}/Locations", locationBundles, true);
        }

        public async Task<CreatedAdjustment> SplitProduct(ProductOperationRequestVM request)
        {
            return await httpClientHelper.Add<CreatedAdjustment, ProductOperationRequestVM>("api/ProductOperations/Split", request, true);
        }

        public async Task<ProductOperationRequestVM> GetProductOperationRequestDetail(int RequestId)
        {
            return await httpClientHelper.Get<ProductOperationRequestVM>($"api/ProductOperations/Requests/{RequestId}", true);
        }

        /// <summary>
        /// Approves or rejects a split request.
        /// </summary>
        public async Task<ProductOperationRequestVM> UpdateSplitRequest(ProductOperationRequestVM request, bool IsApproved)
        {
            return await httpClientHelper.Update<ProductOperationRequestVM, ProductOperationRequestVM>($"api/ProductOperations/Requests/{request.Id}?IsApproved={IsApproved}", request, true);
        }

        /// <summary>
        /// The variants of a product master, as the product search gives them.
        /// </summary>
        public async Task<List<ProductForSearch>> GetVariants(int ProductMasterId)
        {
            return await httpClientHelper.Get<List<ProductForSearch>>($"api/ProductOperations/Variants/{ProductMasterId}", true);
        }

        /// <summary>
        /// Merges the other products into the main one, which takes their units, barcodes and
        /// supplier references.
        /// </summary>
        public async Task CallMergeProducts(MergeProductViewModel mergeProduct)
        {
            await httpClientHelper.Add<object, MergeProductViewModel>("api/ProductOperations/Merge", mergeProduct, true);
        }

        /// <summary>
        /// Merges products with variants: each variant of the main master takes the matching
        /// variants of the other masters.
        /// </summary>
        public async Task MergeWithVariants(MergeWithVariantsVM mergeWithVariants)
        {
            await httpClientHelper.Add<object, MergeWithVariantsVM>("api/ProductOperations/MergeWithVariants", mergeWithVariants, true);
        }
    }
}
