/*
 * Serves the /IncomeStatement route to authorized users by rendering BalanceSheet with its report
 * type set to IncomeStatement.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/IncomeStatement")]
public class IncomeStatement : ComponentBase
{
    [Inject] NavigationManager NavigationManager { get; set; } = default!;
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenComponent<BalanceSheet>(0);
        // The name must match a BalanceSheet parameter. If it does not, Blazor fails at render
        // time.
        builder.AddAttribute(1, "FinancialReportTypeParam", global::EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.FinancialReportType.IncomeStatement);
        builder.CloseComponent();
    }
}
