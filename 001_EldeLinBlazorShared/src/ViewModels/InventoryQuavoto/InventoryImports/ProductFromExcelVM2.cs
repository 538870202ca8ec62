namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    public class ProductFromExcelVM2
    {
        public int Cost { get; set; }
        public int Stock { get; set; }
        public string UnitName { get; set; }
    }
}
