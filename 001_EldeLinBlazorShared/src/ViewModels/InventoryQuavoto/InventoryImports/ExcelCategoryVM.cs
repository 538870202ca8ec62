namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports
{
    /// <summary>
    /// One category read from an Excel row: the fields the categories import offers for mapping,
    /// and the key its grid finds the row by.
    /// </summary>
    public class ExcelCategoryVM
    {
        public Guid TempKey { get; set; } = Guid.NewGuid();
        public string CategoryName { get; set; }
        public string CategoryForeignName { get; set; }
        public string ParentCategory { get; set; }
        public string CategoryCode { get; set; }
    }
}
