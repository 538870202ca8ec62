namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AccountChartTemplateVm
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        public string CodeAndName { get; set; }
    }
}
