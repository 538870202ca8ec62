namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    public class ImportingResultVM
    {
        public string Message { get; set; }
        public string Status { get; set; }
    }
}
