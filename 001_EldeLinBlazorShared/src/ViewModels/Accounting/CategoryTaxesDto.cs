namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class CategoryTaxesDto
    {
        public string CategoryName { get; set; }
    }
}
