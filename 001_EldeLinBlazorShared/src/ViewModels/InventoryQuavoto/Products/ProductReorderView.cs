namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductReorderView
    {
        public int Id { get; set; }
        public bool IsActive { get; set; }
        public bool IsAuto { get; set; }
        public short LocationId { get; set; }
        public int? MaxQty { get; set; }
        public int MinQty { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductName2 { get; set; }
        public string SupplierName { get; set; }
        public string Tempkey { get; set; }
        public string UoMName { get; set; }
    }
}
