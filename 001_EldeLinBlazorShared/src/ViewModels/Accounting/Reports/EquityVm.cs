using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class EquityVm
    {
        public List<AccountsShown> Accounts { get; set; }
        public bool CurrentLangISDefault { get; set; }
        public string DocumentTypes { get; set; }
        public decimal EquityLineTypes { get; set; }
        public List<object> EquityStatements { get; set; }
    }
}
