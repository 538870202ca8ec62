namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    public class CashFlowVm
    {
        public List<object> CashFlowStatements { get; set; }
        public bool CurrentLangISDefault { get; set; }
    }
}
