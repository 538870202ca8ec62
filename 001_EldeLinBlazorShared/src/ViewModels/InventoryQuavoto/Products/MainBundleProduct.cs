namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    public class MainBundleProduct
    {
        public double AutoCalculatedCost { get; set; }
        public int CategoryId { get; set; }
        public double Cost { get; set; }
        public bool CustomCost { get; set; }
        public short LocationId { get; set; }
        public double ProductQty { get; set; }
        public string ProductTitle { get; set; }
        public int UnitOfMeasureId { get; set; }
    }
}
