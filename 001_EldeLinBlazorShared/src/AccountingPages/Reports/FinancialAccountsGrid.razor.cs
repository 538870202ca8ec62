/*
 * Sums debit, credit and balance over the rows a parent passes in, and opens a ledger view for a
 * chosen account. Every parameter update reruns the sums, so the totals follow the current
 * SubReport. ViewLedger stores the chosen account, makes it the search account, then sets
 * IsVisible to show the view.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports;
public partial class FinancialAccountsGrid
{
    [Inject] FinancialReportViewModel financialReportViewModel { get; set; } = default!;
    [Inject] LanguageHelper _languageHelper { get; set; } = default!;

    [Parameter]
    public bool IncludeDebitAndCredit { get; set; }
    [Parameter]
    public bool IncludeForeignNames { get; set; }
    [Parameter]
    public decimal BalanceTotal { get; set; }
    public decimal DebitTotal { get; set; }
    public decimal CreditTotal { get; set; }
    [Parameter]
    public string CompanyLangCode { get; set; } = string.Empty;

    [Parameter]
    public IEnumerable<FinancialReportView> SubReport { get; set; } = new List<FinancialReportView>();

    [Parameter]
    public CompaniesView Company { get; set; } = new CompaniesView();

    private string Xvalue = "center";
    private string Yvalue = "center";

    [Parameter]
    public SfGrid<FinancialReportView>? GridRef { get; set; }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        CalculateSummery();
    }
    private void CalculateSummery()
    {
        // Only rows with IsGroup false are summed. An empty SubReport gives 0 for all three
        // totals.
        var allDataEntry = SubReport.Where(x => !x.IsGroup);
        DebitTotal = allDataEntry.Sum(x => x.Debit);
        CreditTotal = allDataEntry.Sum(x => x.Credit);
        // This replaces any BalanceTotal the parent passed in, because the sum is recomputed on
        // each parameter set.
        BalanceTotal = allDataEntry.Sum(x => x.Balance);
        this.StateHasChanged();
    }
    private bool IsVisible { get; set; }
    public string SelectedAccountName { get; set; }
    public string dialogClass = "";
    public void ViewLedger(int Id, string accName)
    {
        SelectedId = Id;
        SelectedAccountName = accName;
        this.ReportParameters.SearchAccount = Id;
        // IsVisible is set last, after the account fields are filled in.
        IsVisible = true;
    }
}
