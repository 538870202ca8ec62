/*
 * Code-behind for the cash flow statement report page. On load it fetches translations and the
 * "ACFS" screen permissions, sets the report date range and date format from the active company,
 * and asks CashFlowSt to load the report. Filter repeats that load with the current
 * ReportParameters. Any exception during load is only written to the console.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Services.Contracts;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Action = Syncfusion.Blazor.Grids.Action;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/CashFlowStatement")]
[Authorize]

public partial class CashFlow
{
    [Inject] private SharedAuthService SharedAuthService { get; set; }
    public SfGrid<CashFlowStatement> DataGrid { get; set; }

    public Dictionary<string, string> Perms { get; set; }
    public ReportParams ReportParameters { get; set; } = new ReportParams();
    private string DateFormat { get; set; }
    [Inject] public IDictionaryService Dictionary { get; set; }
    public Dictionary<string, string> Translate { get; set; }
    public void ShowTemplate()
    {
        NavigationManager.NavigateTo("CashFlowTemplate", false, false);
    }
    protected override async Task OnInitializedAsync()
    {
        try
        {
            Translate = await Dictionary.GetDictionary(78);
            Perms = await authService.GetUserScreenPerms("ACFS");
            // The first report uses the active company's start and end dates until the user
            // changes them.
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            await CashFlowSt.GetCashFlowStatementReport(ReportParameters);
            // This is set after the report loads, by comparing the company's lowercased language
            // code with the helper's LangCode.
            CashFlowSt.CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;

        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }

    }
    internal void OnRowDataBound(RowDataBoundEventArgs<CashFlowStatement> args)
    {
        args.PreventRender = true;
        // Header rows get the "group-account" CSS class so they stand out from account lines.
        if (args.Data.IsHeader)
        {
            args.Row.AddClass(new string[] { "group-account" });
        }
    }
    private async Task Filter()
    {
        await CashFlowSt.GetCashFlowStatementReport(ReportParameters);
    }
}
