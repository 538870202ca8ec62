namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class CustomerDto
    {
        public Task<string> CustomerName { get; set; }
        public int Id { get; set; }
    }
}
