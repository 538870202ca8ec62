namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    public class JobView
    {
        public int Id { get; set; }
        public string JobName { get; set; }
    }
}
