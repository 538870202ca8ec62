/*
 * A product image with its id and its content as a Base64 string.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductImagesDto
    {
        public int Id { get; set; }
        public string ImageBase64 { get; set; }
    }
}
