namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    public class ImportingResultVM
    {
        public string Message { get; set; }
        public ImportingErrors Status { get; set; }
    }

    /// <summary>
    /// How an import ended; a result that names no status did not succeed.
    /// </summary>
    public enum ImportingErrors
    {
        Success = 1,
    }
}
