/*
 * Declares maintenance for brands, manufacturers, image types and product types. Each is updated
 * by an id given separately from its DTO and deleted by id. There is no method here that lists
 * manufacturers, and only brands have a check for linked products.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups
{
    /// <summary>
    /// The product master lists: brands, manufacturers, image types and product types.
    /// </summary>
    public interface IMastersService
    {
        Task<IEnumerable<BrandDto>> GetBrands();
        Task<BrandDto> AddBrand(BrandDto brand);
        Task<BrandDto> UpdateBrand(int id, BrandDto brand);
        Task DeleteBrand(int id);
        Task<bool> CheckBrandProducts(int id);

        /// <summary>
        /// Manufacturers can only be added, updated and deleted here, each returning or completing
        /// like the brand calls.
        /// </summary>
        Task<ManufacturersDto> AddManufacturer(ManufacturersDto manufacturer);
        Task<ManufacturersDto> UpdateManufacturer(int id, ManufacturersDto manufacturer);
        Task DeleteManufacturer(int id);

        Task<IEnumerable<ImageTypeDto>> GetImageTypes();
        Task<ImageTypeDto> AddImageType(ImageTypeDto imageType);
        Task<ImageTypeDto> UpdateImageType(int id, ImageTypeDto imageType);
        Task DeleteImageType(int id);

        Task<IEnumerable<ProductTypeDto>> GetProductTypes();
        Task<ProductTypeDto> AddProductType(ProductTypeDto productType);
        Task<ProductTypeDto> UpdateProductType(int id, ProductTypeDto productType);
        Task DeleteProductType(int id);
    }
}
