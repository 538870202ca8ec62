namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    public class ExcelCategoryVM
    {
    }
}
