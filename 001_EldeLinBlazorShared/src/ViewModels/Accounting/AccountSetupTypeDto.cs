/*
 * One kind of account setup, with two names and an optional account type, plus flags that choose
 * whether the account is shown and where it shows: assets, company, payroll or services.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AccountSetupTypeDto
    {
        public string AccountSetupName { get; set; }
        public string AccountSetupName2 { get; set; }
        public byte? AccountType { get; set; }
        public byte Id { get; set; }
        public bool ShowAccount { get; set; }
        public bool ShowInAssets { get; set; }
        public bool ShowInCompany { get; set; }
        public bool ShowInPayRoll { get; set; }
        public bool ShowInServices { get; set; }
    }
}
