/*
 * Implements IProductAttributesService over two resources, api/ProductAttributes and
 * api/AttributeVariants. Each has list, create, update-by-id and delete-by-id calls through
 * HttpClientHelper. The name check and the two Usage calls are read-only queries that change
 * nothing, and no state is held here between calls.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups
{
    /// <summary>
    /// Client for api/ProductAttributes and api/AttributeVariants.
    /// </summary>
    public class ProductAttributesService : IProductAttributesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public ProductAttributesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<ProductAttributeDto>> GetProductAttributes()
        {
            return await httpClientHelper.Get<IEnumerable<ProductAttributeDto>>("api/ProductAttributes", true);
        }

        public async Task<ProductAttributeDto> CreateProductAttribute(ProductAttributeDto productAttribute)
        {
            return await httpClientHelper.Add<ProductAttributeDto, ProductAttributeDto>("api/ProductAttributes", productAttribute, true);
        }

        public async Task<ProductAttributeDto> UpdateProductAttribute(int id, ProductAttributeDto productAttribute)
        {
            // The route id comes from the id argument, not productAttribute.Id.
            return await httpClientHelper.Update<ProductAttributeDto, ProductAttributeDto>($"api/ProductAttributes/{id}", productAttribute, true);
        }

        public async Task DeleteProductAttribute(int id)
        {
            // Completes without data. The usage check is a separate call, CheckAttributeUsage, and
            // is not made here.
            await httpClientHelper.Delete($"api/ProductAttributes/{id}", true);
        }

        /// <summary>
        /// The name comes already URL-encoded from the caller.
        /// </summary>
        public async Task<bool> AttributeNameIsUsed(string attributeName)
        {
            // The name is placed into the query string as given. For example, Size gives
            // api/ProductAttributes/NameIsUsed?name=Size.
            return await httpClientHelper.Get<bool>($"api/ProductAttributes/NameIsUsed?name={attributeName}", true);
        }

        /// <summary>
        /// How many products use the attribute.
        /// </summary>
        public async Task<int> CheckAttributeUsage(int id)
        {
            // Returns a count, not a flag, so 0 means no product uses the attribute.
            return await httpClientHelper.Get<int>($"api/ProductAttributes/{id}/Usage", true);
        }

        public async Task<IEnumerable<ProductAttributeVariantsDto>> GetAttributeVariants()
        {
            // The route takes no attribute filter, so the caller gets the full variant list and
            // narrows it itself.
            return await httpClientHelper.Get<IEnumerable<ProductAttributeVariantsDto>>("api/AttributeVariants", true);
        }

        public async Task<ProductAttributeVariantsDto> CreateAttributeVariants(ProductAttributeVariantsDto variant)
        {
            return await httpClientHelper.Add<ProductAttributeVariantsDto, ProductAttributeVariantsDto>("api/AttributeVariants", variant, true);
        }

        public async Task<ProductAttributeVariantsDto> UpdateAttributeVariants(int id, ProductAttributeVariantsDto variant)
        {
            // Variants are updated using the id argument, mirroring UpdateProductAttribute.
            return await httpClientHelper.Update<ProductAttributeVariantsDto, ProductAttributeVariantsDto>($"api/AttributeVariants/{id}", variant, true);
        }

        public async Task DeleteAttributeVariants(int id)
        {
            // Untyped Delete, so only completion is reported. Use CheckVariantUsage beforehand to
            // see whether products use the value.
            await httpClientHelper.Delete($"api/AttributeVariants/{id}", true);
        }

        /// <summary>
        /// How many products use the variant value.
        /// </summary>
        public async Task<int> CheckVariantUsage(int id)
        {
            return await httpClientHelper.Get<int>($"api/AttributeVariants/{id}/Usage", true);
        }
    }
}
