namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// An account of a chart of accounts template: the same fields as a company's account.
    /// </summary>
    public class AccountChartTemplateVm : AccountChartDto
    {
    }
}
