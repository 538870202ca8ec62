/*
 * Holds a service product for the POS. ServiceName and ServiceForeignName start empty, while Name
 * and ForiegnName have no default and stay null until set.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosServiceProductView
    {
        public int Id { get; set; }
        public int ServiceTypeId { get; set; }
        public string ServiceName { get; set; } = string.Empty;
        public string ServiceForeignName { get; set; } = string.Empty;
        public string Name { get; set; }
        public string ForiegnName { get; set; }
        public double Price { get; set; }
        public string? ImagePath { get; set; }
        public bool HasImage { get; set; }
        public string? Sku { get; set; }
        public string? Barcode { get; set; }
    }
}
