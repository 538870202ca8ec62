namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class CustomerDto
    {
        public string CustomerName { get; set; }
        public int Id { get; set; }
    }
}
