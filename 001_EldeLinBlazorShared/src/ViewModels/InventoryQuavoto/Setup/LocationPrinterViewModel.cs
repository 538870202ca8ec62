namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup
{
    public class LocationPrinterViewModel
    {
        public string ConnectionType { get; set; }
        public bool IsDefault { get; set; }
        public string PrinterIpAdress { get; set; }
        public string? PrinterName { get; set; }
    }
}
