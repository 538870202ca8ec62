/*
 * A bank's name, BIC, address, phone and email, keyed by a short Id.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class BankDto
    {
        public string Address { get; set; }
        public string BankName { get; set; }
        public string Bic { get; set; }
        public string Email { get; set; }
        public short Id { get; set; }
        public string Phone { get; set; }
    }
}
