/*
 * Declares the asynchronous operations the client runs on products, grouped by part: the master
 * and its variants, units, barcodes, retail prices, supplier references, images, stock and the
 * manufacturer list. ProductsService implements each one as a single HTTP call, so every task
 * completes when the server replies. Operations on the master take a ProductMasterId, while
 * lookups, units and stock take a ProductId. GetProductMasterId converts a ProductId into a
 * ProductMasterId when a caller only holds the product.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Products
{
    /// <summary>
    /// Products: masters and their variants, units, barcodes, retail prices, supplier references,
    /// images and stock.
    /// </summary>
    public interface IProductsService
    {
        Task<ProductDetailDto> NewProduct(ProductDetailDto product);
        Task<ProductDetailDto> GetProductsDetails(int ProductMasterId);
        Task UpdateProductDetails(int ProductMasterId, ProductDetailDto product);
        Task DeleteProductMaster(int ProductMasterId);
        Task ProductActiveState(int ProductMasterId, bool IsDisabled);
        /// <summary>
        /// Converts a product id into its master id, which the detail, update, delete, active-state
        /// and tax methods need.
        /// </summary>
        Task<int> GetProductMasterId(int ProductId);
        Task<ProductForSearch> GetProductForSearch(int ProductId);
        Task<ProductForSearch> GetProductById(int ProductId);
        Task<BatchProductMasterVM> VariantsBatchCreation(BatchProductMasterVM product);
        Task<BatchProductMasterVM> VariantsBatchUpdate(BatchProductMasterVM product);
        Task UpdateProductTaxes(int ProductMasterId, int? SalesTaxId, int? PurchaseTaxId);

        Task<ProductUnitsDto> CreateProductUnit(ProductUnitsDto unit);
        Task<ProductUnitsDto> UpdateProductUnit(ProductUnitsDto unit);
        /// <summary>
        /// ProductUnitHasTransaction answers the question that Force overrides. The flag only
        /// changes the outcome for a unit that already has transactions.
        /// </summary>
        Task DeleteProductUnit(int UnitId, bool Force);
        Task<bool> ProductUnitHasTransaction(int UnitId);

        Task<BarcodeDto> CheckBarcode(string Barcode);
        Task<BarcodeDto> CreateBarcode(BarcodeDto barcode);
        Task UpdateProductBarcode(BarcodeDto barcode);
        Task DeleteBarcode(int BarcodeId);
        /// <summary>
        /// Takes the barcode text, while CreateBarcode, UpdateProductBarcode and DeleteBarcode work
        /// with the barcode record or its id.
        /// </summary>
        Task<bool> BarcodeHasTransactions(string Barcode);

        Task<RetailDto> CreateRetail(RetailDto retail);
        Task UpdateProductRetails(int RetailId, RetailDto retail);
        Task DeleteRetail(int RetailId);

        Task<SupplierReferenceDto> CreateSupplierReference(SupplierReferenceDto reference);
        Task UpdateSupplierRef(SupplierReferenceDto reference);
        Task DeleteSupplierReference(int ReferenceId);
        Task<bool> ReferenceHasTransactions(int ReferenceId);
        Task<ProductSupplierReferenceDto> GetSupplierReference(int ReferenceId);
        Task<IEnumerable<ProductSupplierReferenceDto>> GetSupplierReferenceByRef(string ProductReference);

        Task<ProductImageBase64> GetBase64Image(string ImagePath);
        Task DeleteProductImage(int ImageId);

        /// <summary>
        /// IsMaster defaults to false, so a plain call reads stock for the single product id given.
        /// </summary>
        Task<IEnumerable<ProductStockDto>> GetProductStock(int ProductId, bool IsMaster = false);
        Task<CompanyProductStock> CompanyProductStock(int ProductId);
        Task<bool> CanEditProductOB(int ProductId);
        /// <summary>
        /// Stock and Cost are doubles. ProductsService writes them in the invariant culture, so the
        /// decimal point survives any UI culture.
        /// </summary>
        Task CreateNewProductStock(int ProductId, double Stock, double Cost);

        Task<IEnumerable<ManufacturersDto>> GetManufacturers();
    }
}
