namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankAccDto
    {
        public string BankAccName { get; set; }
        public short BankId { get; set; }
        public int Id { get; set; }
    }
}
