namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// An asset category as the category search box lists it.
    /// </summary>
    public class SearchAssetCategoriesView
    {
        public int Id { get; set; }
        public string CategoryName { get; set; }
        public bool Depreciable { get; set; }
    }
}
