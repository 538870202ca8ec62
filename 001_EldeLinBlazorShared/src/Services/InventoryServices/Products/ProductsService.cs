/*
 * Implements IProductsService by turning each call into one request through the shared
 * HttpClientHelper. Ids go in the route, and flags or free text go in the query string. Reads go
 * through Get, creations through Add, changes through Update and removals through Delete, and any
 * deserialised reply is returned to the caller as it arrives. The class keeps no state beyond the
 * helper, so calls are independent. Any needed order, such as getting a master id before updating
 * details, is left to callers.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Products
{
    /// <summary>
    /// Client for api/Product and the product parts it owns. Barcodes and references go in the
    /// query escaped.
    /// </summary>
    public class ProductsService : IProductsService
    {
        /// <summary>
        /// Shared request helper received at construction. Every method routes through it and
        /// passes true as its final argument.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public ProductsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Creates the master with its products (one, or one per variant) and returns it with ids.
        /// </summary>
        public async Task<ProductDetailDto> NewProduct(ProductDetailDto product)
        {
            return await httpClientHelper.Add<ProductDetailDto, ProductDetailDto>("api/Product", product, true);
        }

        public async Task<ProductDetailDto> GetProductsDetails(int ProductMasterId)
        {
            // Details are read and written at the same route, api/Product/Details/{id}, so the dto
            // from this call can be edited and sent back through UpdateProductDetails.
            return await httpClientHelper.Get<ProductDetailDto>($"api/Product/Details/{ProductMasterId}", true);
        }

        public async Task UpdateProductDetails(int ProductMasterId, ProductDetailDto product)
        {
            // The reply is typed as ProductDetailDto but not returned, so callers keep their own
            // copy after an update.
            await httpClientHelper.Update<ProductDetailDto, ProductDetailDto>($"api/Product/Details/{ProductMasterId}", product, true);
        }

        public async Task DeleteProductMaster(int ProductMasterId)
        {
            // Removes by master id alone. No body or flag is sent.
            await httpClientHelper.Delete($"api/Product/{ProductMasterId}", true);
        }

        /// <summary>
        /// Disables or re-enables the master and its products.
        /// </summary>
        public async Task ProductActiveState(int ProductMasterId, bool IsDisabled)
        {
            // Only the URL is passed. A bool interpolates as True or False, so disabling master 5
            // sends api/Product/5/ActiveState?IsDisabled=True.
            await httpClientHelper.Update<object>($"api/Product/{ProductMasterId}/ActiveState?IsDisabled={IsDisabled}", true);
        }

        public async Task<int> GetProductMasterId(int ProductId)
        {
            // The server replies with a bare int, which becomes the master id.
            return await httpClientHelper.Get<int>($"api/Product/MasterId/{ProductId}", true);
        }

        public async Task<ProductForSearch> GetProductForSearch(int ProductId)
        {
            // Returns the same ProductForSearch type as GetProductById, but from the ForSearch
            // route.
            return await httpClientHelper.Get<ProductForSearch>($"api/Product/ForSearch/{ProductId}", true);
        }

        /// <summary>
        /// The product with its units.
        /// </summary>
        public async Task<ProductForSearch> GetProductById(int ProductId)
        {
            return await httpClientHelper.Get<ProductForSearch>($"api/Product/ById/{ProductId}", true);
        }

        public async Task<BatchProductMasterVM> VariantsBatchCreation(BatchProductMasterVM product)
        {
            // Creation and update of variants share api/Product/Batch and differ only in the
            // helper verb, Add versus Update. Both return the batch view from the server's reply.
            return await httpClientHelper.Add<BatchProductMasterVM, BatchProductMasterVM>("api/Product/Batch", product, true);
        }

        public async Task<BatchProductMasterVM> VariantsBatchUpdate(BatchProductMasterVM product)
        {
            return await httpClientHelper.Update<BatchProductMasterVM, BatchProductMasterVM>("api/Product/Batch", product, true);
        }

        /// <summary>
        /// A null tax clears that tax from the product.
        /// </summary>
        public async Task UpdateProductTaxes(int ProductMasterId, int? SalesTaxId, int? PurchaseTaxId)
        {
            // An int? with no value interpolates as an empty string. Clearing the sales tax of
            // master 5 while setting purchase tax 3 therefore sends
            // api/Product/5/Taxes?SalesTaxId=&PurchaseTaxId=3.
            await httpClientHelper.Update<object>($"api/Product/{ProductMasterId}/Taxes?SalesTaxId={SalesTaxId}&PurchaseTaxId={PurchaseTaxId}", true);
        }

        public async Task<ProductUnitsDto> CreateProductUnit(ProductUnitsDto unit)
        {
            return await httpClientHelper.Add<ProductUnitsDto, ProductUnitsDto>("api/Product/Units", unit, true);
        }

        public async Task<ProductUnitsDto> UpdateProductUnit(ProductUnitsDto unit)
        {
            // The route id is read from unit.Id, so the dto must carry the id of an existing unit.
            // A null unit throws before any request is made.
            return await httpClientHelper.Update<ProductUnitsDto, ProductUnitsDto>($"api/Product/Units/{unit.Id}", unit, true);
        }

        /// <summary>
        /// Force also deletes a unit that has transactions.
        /// </summary>
        public async Task DeleteProductUnit(int UnitId, bool Force)
        {
            // Force is interpolated as True or False; for example, unit 12 without force gives
            // api/Product/Units/12?Force=False.
            await httpClientHelper.Delete($"api/Product/Units/{UnitId}?Force={Force}", true);
        }

        public async Task<bool> ProductUnitHasTransaction(int UnitId)
        {
            // Reads a bare bool, which a caller can check before deciding whether to pass Force to
            // DeleteProductUnit.
            return await httpClientHelper.Get<bool>($"api/Product/Units/{UnitId}/HasTransactions", true);
        }

        /// <summary>
        /// The barcode as stored, or null when no product uses it yet.
        /// </summary>
        public async Task<BarcodeDto> CheckBarcode(string Barcode)
        {
            return await httpClientHelper.Get<BarcodeDto>($"api/Product/CheckBarcode?barcode={Barcode}", true);
        }

        public async Task<BarcodeDto> CreateBarcode(BarcodeDto barcode)
        {
            // Posts to NewBarcode and returns the stored barcode from the reply.
            return await httpClientHelper.Add<BarcodeDto, BarcodeDto>("api/Product/NewBarcode", barcode, true);
        }

        public async Task UpdateProductBarcode(BarcodeDto barcode)
        {
            // The route id comes from barcode.Id. The BarcodeDto reply is awaited but discarded.
            await httpClientHelper.Update<BarcodeDto, BarcodeDto>($"api/Product/Barcodes/{barcode.Id}", barcode, true);
        }

        public async Task DeleteBarcode(int BarcodeId)
        {
            await httpClientHelper.Delete($"api/Product/Barcodes/{BarcodeId}", true);
        }

        public async Task<bool> BarcodeHasTransactions(string Barcode)
        {
            // A null barcode becomes an empty query value. Characters such as spaces, & or + are
            // percent-encoded so they stay inside the value; "AB 12" goes out as barcode=AB%2012.
            return await httpClientHelper.Get<bool>($"api/Product/Barcodes/HasTransactions?barcode={Uri.EscapeDataString(Barcode ?? string.Empty)}", true);
        }

        public async Task<RetailDto> CreateRetail(RetailDto retail)
        {
            return await httpClientHelper.Add<RetailDto, RetailDto>("api/Product/Retails", retail, true);
        }

        public async Task UpdateProductRetails(int RetailId, RetailDto retail)
        {
            // Unlike the unit and barcode updates, the retail id is a separate argument rather
            // than read from the dto.
            await httpClientHelper.Update<RetailDto, RetailDto>($"api/Product/Retails/{RetailId}", retail, true);
        }

        public async Task DeleteRetail(int RetailId)
        {
            await httpClientHelper.Delete($"api/Product/Retails/{RetailId}", true);
        }

        public async Task<SupplierReferenceDto> CreateSupplierReference(SupplierReferenceDto reference)
        {
            return await httpClientHelper.Add<SupplierReferenceDto, SupplierReferenceDto>("api/Product/SupplierReferences", reference, true);
        }

        public async Task UpdateSupplierRef(SupplierReferenceDto reference)
        {
            // The route id comes from reference.Id, so the dto must already identify an existing
            // reference.
            await httpClientHelper.Update<SupplierReferenceDto, SupplierReferenceDto>($"api/Product/SupplierReferences/{reference.Id}", reference, true);
        }

        public async Task DeleteSupplierReference(int ReferenceId)
        {
            await httpClientHelper.Delete($"api/Product/SupplierReferences/{ReferenceId}", true);
        }

        public async Task<bool> ReferenceHasTransactions(int ReferenceId)
        {
            // Checks by reference id, whereas BarcodeHasTransactions checks by barcode text.
            return await httpClientHelper.Get<bool>($"api/Product/SupplierReferences/{ReferenceId}/HasTransactions", true);
        }

        public async Task<ProductSupplierReferenceDto> GetSupplierReference(int ReferenceId)
        {
            return await httpClientHelper.Get<ProductSupplierReferenceDto>($"api/Product/SupplierReferences/{ReferenceId}", true);
        }

        /// <summary>
        /// Every supplier reference with this text, whatever the supplier.
        /// </summary>
        public async Task<IEnumerable<ProductSupplierReferenceDto>> GetSupplierReferenceByRef(string ProductReference)
        {
            // Uses the same escaping as the barcode check. A null reference becomes an empty
            // value, and the reply is the list of matches.
            return await httpClientHelper.Get<IEnumerable<ProductSupplierReferenceDto>>($"api/Product/SupplierReferences?reference={Uri.EscapeDataString(ProductReference ?? string.Empty)}", true);
        }

        public async Task<ProductImageBase64> GetBase64Image(string ImagePath)
        {
            // Slashes are encoded too, so products/a.png is sent as path=products%2Fa.png and the
            // whole path arrives as one query value.
            return await httpClientHelper.Get<ProductImageBase64>($"api/Product/Image?path={Uri.EscapeDataString(ImagePath ?? string.Empty)}", true);
        }

        public async Task DeleteProductImage(int ImageId)
        {
            // Images are deleted by image id, while GetBase64Image reads them by path.
            await httpClientHelper.Delete($"api/Product/Images/{ImageId}", true);
        }

        /// <summary>
        /// Stock per location; with IsMaster, summed over every product of the master.
        /// </summary>
        public async Task<IEnumerable<ProductStockDto>> GetProductStock(int ProductId, bool IsMaster = false)
        {
            // The flag is always sent; for product 7 the default gives
            // api/Product/Stock/7?IsMaster=False.
            return await httpClientHelper.Get<IEnumerable<ProductStockDto>>($"api/Product/Stock/{ProductId}?IsMaster={IsMaster}", true);
        }

        /// <summary>
        /// The product's stock and average cost over the whole company.
        /// </summary>
        public async Task<CompanyProductStock> CompanyProductStock(int ProductId)
        {
            return await httpClientHelper.Get<CompanyProductStock>($"api/Product/CompanyStock/{ProductId}", true);
        }

        /// <summary>
        /// Whether the opening stock can still be changed, that is no other stock movement exists.
        /// </summary>
        public async Task<bool> CanEditProductOB(int ProductId)
        {
            return await httpClientHelper.Get<bool>($"api/Product/Stock/{ProductId}/CanEditOpeningBalance", true);
        }

        public async Task CreateNewProductStock(int ProductId, double Stock, double Cost)
        {
            // Both numbers use the invariant culture, so Stock 2.5 and Cost 10.75 give
            // ?Stock=2.5&Cost=10.75. Under a culture such as de-DE, a plain ToString would write
            // 2,5 instead.
            await httpClientHelper.Add<object>($"api/Product/Stock/{ProductId}?Stock={Stock.ToString(System.Globalization.CultureInfo.InvariantCulture)}&Cost={Cost.ToString(System.Globalization.CultureInfo.InvariantCulture)}", true);
        }

        public async Task<IEnumerable<ManufacturersDto>> GetManufacturers()
        {
            // Reads api/Manufacturers, outside the api/Product routes used by every other method
            // here.
            return await httpClientHelper.Get<IEnumerable<ManufacturersDto>>("api/Manufacturers", true);
        }
    }
}
