namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class ProductOperationRequestVM
    {
        public byte? CompanyId { get; set; }
        public int Id { get; set; }
        public int ProductId { get; set; }
        public List<ProductOperationRequestDetailVM> ProductOperationRequestDetails { get; set; }
        public List<ProductOperationRequestLocationVM> ProductOperationRequestLocations { get; set; }
    }
}
