namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    public class ExcelSupplierVM
    {
        public int Id { get; set; }
    }
}
