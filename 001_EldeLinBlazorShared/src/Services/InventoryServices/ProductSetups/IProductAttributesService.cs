/*
 * Declares maintenance of attributes and their variant values: listing, creating, updating by a
 * separate id, and deleting both. It also has a name-in-use check for attributes and usage counts
 * for each, which a screen can consult before changing or deleting.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups
{
    /// <summary>
    /// Product attributes (size, colour, ...) and their variant values.
    /// </summary>
    public interface IProductAttributesService
    {
        Task<IEnumerable<ProductAttributeDto>> GetProductAttributes();
        Task<ProductAttributeDto> CreateProductAttribute(ProductAttributeDto productAttribute);
        Task<ProductAttributeDto> UpdateProductAttribute(int id, ProductAttributeDto productAttribute);
        Task DeleteProductAttribute(int id);
        /// <summary>
        /// Takes the attribute name as a string and answers whether it is already taken.
        /// </summary>
        Task<bool> AttributeNameIsUsed(string attributeName);
        Task<int> CheckAttributeUsage(int id);

        Task<IEnumerable<ProductAttributeVariantsDto>> GetAttributeVariants();
        Task<ProductAttributeVariantsDto> CreateAttributeVariants(ProductAttributeVariantsDto variant);
        Task<ProductAttributeVariantsDto> UpdateAttributeVariants(int id, ProductAttributeVariantsDto variant);
        Task DeleteAttributeVariants(int id);
        Task<int> CheckVariantUsage(int id);
    }
}
