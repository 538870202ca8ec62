/*
 * Implements IMastersService by mapping each method to one request through HttpClientHelper. The
 * four resources share one pattern: list at the bare route, add to it, and update and delete at
 * route/{id}. Nothing is cached, so any list must be read again after a change to reflect it.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups
{
    /// <summary>
    /// Client for the product master lists: api/Brands, api/Manufacturers, api/ImageTypes and
    /// api/ProductTypes. The manufacturers list itself is read through IProductsService.
    /// </summary>
    public class MastersService : IMastersService
    {
        /// <summary>
        /// Set once by the constructor and used by every method.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public MastersService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<BrandDto>> GetBrands()
        {
            return await httpClientHelper.Get<IEnumerable<BrandDto>>("api/Brands", true);
        }

        public async Task<BrandDto> AddBrand(BrandDto brand)
        {
            return await httpClientHelper.Add<BrandDto, BrandDto>("api/Brands", brand, true);
        }

        public async Task<BrandDto> UpdateBrand(int id, BrandDto brand)
        {
            // The route is built from the id argument, not from brand.Id.
            return await httpClientHelper.Update<BrandDto, BrandDto>($"api/Brands/{id}", brand, true);
        }

        public async Task DeleteBrand(int id)
        {
            // Delete without a type argument returns no data, so the task only signals completion.
            await httpClientHelper.Delete($"api/Brands/{id}", true);
        }

        /// <summary>
        /// True when products carry the brand, so it must not be deleted.
        /// </summary>
        public async Task<bool> CheckBrandProducts(int id)
        {
            return await httpClientHelper.Get<bool>($"api/Brands/{id}/HasProducts", true);
        }

        public async Task<ManufacturersDto> AddManufacturer(ManufacturersDto manufacturer)
        {
            // Returns the manufacturer the server sends back, which the caller can use in place of
            // the one it posted.
            return await httpClientHelper.Add<ManufacturersDto, ManufacturersDto>("api/Manufacturers", manufacturer, true);
        }

        public async Task<ManufacturersDto> UpdateManufacturer(int id, ManufacturersDto manufacturer)
        {
            return await httpClientHelper.Update<ManufacturersDto, ManufacturersDto>($"api/Manufacturers/{id}", manufacturer, true);
        }

        public async Task DeleteManufacturer(int id)
        {
            await httpClientHelper.Delete($"api/Manufacturers/{id}", true);
        }

        public async Task<IEnumerable<ImageTypeDto>> GetImageTypes()
        {
            // Image types follow the same list, add, update and delete shape as brands.
            return await httpClientHelper.Get<IEnumerable<ImageTypeDto>>("api/ImageTypes", true);
        }

        public async Task<ImageTypeDto> AddImageType(ImageTypeDto imageType)
        {
            return await httpClientHelper.Add<ImageTypeDto, ImageTypeDto>("api/ImageTypes", imageType, true);
        }

        public async Task<ImageTypeDto> UpdateImageType(int id, ImageTypeDto imageType)
        {
            // As with brands, the route uses the id argument, not imageType.Id.
            return await httpClientHelper.Update<ImageTypeDto, ImageTypeDto>($"api/ImageTypes/{id}", imageType, true);
        }

        public async Task DeleteImageType(int id)
        {
            await httpClientHelper.Delete($"api/ImageTypes/{id}", true);
        }

        public async Task<IEnumerable<ProductTypeDto>> GetProductTypes()
        {
            return await httpClientHelper.Get<IEnumerable<ProductTypeDto>>("api/ProductTypes", true);
        }

        public async Task<ProductTypeDto> AddProductType(ProductTypeDto productType)
        {
            return await httpClientHelper.Add<ProductTypeDto, ProductTypeDto>("api/ProductTypes", productType, true);
        }

        public async Task<ProductTypeDto> UpdateProductType(int id, ProductTypeDto productType)
        {
            // As with the other update methods, the route uses the id argument, so productType.Id
            // plays no part in the URL.
            return await httpClientHelper.Update<ProductTypeDto, ProductTypeDto>($"api/ProductTypes/{id}", productType, true);
        }

        public async Task DeleteProductType(int id)
        {
            await httpClientHelper.Delete($"api/ProductTypes/{id}", true);
        }
    }
}
