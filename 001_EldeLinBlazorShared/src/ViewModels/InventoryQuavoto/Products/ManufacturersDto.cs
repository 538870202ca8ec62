/*
 * A manufacturer: a short id, its name, and an optional country id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ManufacturersDto
    {
        public byte? CountryId { get; set; }
        public short Id { get; set; }
        public string ManufacturerName { get; set; }
    }
}
