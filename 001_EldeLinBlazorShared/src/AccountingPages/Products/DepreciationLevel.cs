namespace EldeLin.Blazor.Shared.AccountingPages.Products
{
    /// <summary>
    /// A selectable depreciation level (item wise or category wise) with its display name.
    /// </summary>
    public class DepreciationLevel
    {
        public int Id { get; set; }
        public string name { get; set; }
    }
}
