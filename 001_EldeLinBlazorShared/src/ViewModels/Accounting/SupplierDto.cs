namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class SupplierDto
    {
        public int Id { get; set; }
        public string SupplierName { get; set; }
    }
}
