/*
 * Code-behind for a ledger report page: one account when Id is nonzero, or the general ledger when
 * Id is 0. On initialisation it reads the active company's period and date format, loads partners
 * and cost centers for selection, and fetches ledger rows through ILedgerService using
 * ReportParameters. It also loads dictionary 77 for labels. The cost center and partner handlers
 * change ReportParameters, and Filter reloads the rows with them. Print stores the service result
 * in PDF. Grid helpers compute running totals, column totals that leave out "OB" rows, and the
 * aggregate cells written during Excel export through the GridLedger reference.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using EldeLin.Domain.Entities;

namespace EldeLin.Blazor.Shared.AccountingPages;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/Ledger/{Id:int}")]
public partial class Ledger
{
    private SfDialog VoucherDialog;
    [Inject]
    public NavigationManager NavigationManager { get; set; }
    [Inject]
    private SharedAuthService SharedAuthService { get; set; }
    [Inject]
    internal ILedgerService LegerService { get; set; }
    [Inject]
    private CostCenterSevice CostCenterSevice { get; set; }
    [Inject]
    public IDictionaryService DictionarySrv { get; set; }
    [Inject]
    private LanguageHelper _languageHelper { get; set; }

    [Parameter]
    public int Id { get; set; }
    [Parameter]
    public string AccountName { get; set; } = string.Empty;
    [Parameter]
    public ReportParams ReportParameters { get; set; } = new();
    public Dictionary<string, string> LDictionary { get; set; } = new();
    public bool GroupingAllowed { get; set; } = true;
    public bool Dic { get; set; }

    internal List<LedgerItemVm> LedgerItems { get; set; } = new();
    public DateTime DateFrom { get; set; }
    public DateTime DateTo { get; set; }
    internal SfGrid<LedgerItemVm> GridLedger { get; set; }
    private IEnumerable<CostCenterView> CostCenters { get; set; }
    private IEnumerable<Partner> Partners { get; set; }
    public string PDF { get; set; } = string.Empty;
    public string DateFormat { get; set; }

    protected async override Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        // Grouping is allowed only on the general ledger (Id 0); this runs on every parameter set,
        // so moving to another Id recomputes it.
        GroupingAllowed = Id == 0;
    }
    protected override async Task OnInitializedAsync()
    {
        try
        {
            // With no account, the report window defaults to the last seven days: opened at time
            // T, it covers T minus 7 days to T. These ReportParameters dates are separate from
            // DateFrom/DateTo below, which take the company period and are used by FilterOnDates
            // and Seed.
            if (Id == 0)
            {
                ReportParameters.DateFrom = DateTime.Now.AddDays(-7);
                ReportParameters.DateTo = DateTime.Now;
            }
            DateFrom = SharedAuthService.ActiveCompany.StartDate;
            DateTo = SharedAuthService.ActiveCompany.EndDate;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            Partners = await CostCenterSevice.GetPartners();
            var costCenters = await CostCenterSevice.GetCostCenters();
            CostCenters = costCenters;

            var res = await LegerService.GetLedgers(Id, ReportParameters);
            LedgerItems = res.ToList() ?? new();
            LDictionary = await DictionarySrv.GetDictionary(77);

            // An empty AccountName means no name was passed, so the "General Ledger" label from
            // the dictionary is used; a missing key throws and lands in the catch.
            if (AccountName.Length == 0)
            {
                AccountName = LDictionary["General Ledger"];
            }
            // Dic becomes true only when every load above succeeded; any exception skips this line
            // and leaves it false.
            Dic = true;

        }
        catch (Exception e)
        {
            // Failures are only written to the console; the page keeps whatever was assigned
            // before the exception.
            Console.WriteLine("Error:" + e.Message);

        }
    }
    public async Task Print()
    {
        var res = await LegerService.GetLedgersPrint(Id, ReportParameters, true);
        PDF = res.ToString() ?? string.Empty;
    }

    public void Seed()
    {
        // Builds 360 synthetic rows with Ids 1001 to 1360 and dates DateFrom plus 1 to 360 days,
        // each with random debit and credit amounts from 0 to 9999.
        var range = Enumerable.Range(1, 360);
        this.LedgerItems = range.Select(x => new LedgerItemVm
        {
            Id = 1000 + x,
            CodeAndName = "Account:" + Id,
            VoucherDate = DateFrom.AddDays(x).Date,
            VoucherNumber = "Misc/2022/10/" + new Random().Next(1, 1000),
            Debit = new Random().Next(0, 10000),
            Credit = new Random().Next(0, 10000),
            VoucherReference = "Dummy" + new Random().Next(),
            DocumentType = "General Voucher",
            Partner = "Example Retail Store"
        }).ToList();
    }
    public async Task Filter()
    {
        try
        {
            // The spinner is hidden on both the success and the catch path, so a failed request
            // does not leave it showing.
            await GridLedger.ShowSpinnerAsync();
            var res = await LegerService.GetLedgers(Id, ReportParameters);
            LedgerItems = res.ToList() ?? new();
            await GridLedger.HideSpinnerAsync();
        }
        catch (Exception ex)
        {

            await GridLedger.HideSpinnerAsync();
            Console.WriteLine(ex.GetBaseException().Message);
        }
    }

    public void FilterOnDates()
    {
        GridQuery = new Query();
        // Both bounds are inclusive, so a row dated exactly DateFrom or DateTo stays in the grid
        // query.
        var whereFilter = WhereFilter.And(new List<WhereFilter>()
        {
            new WhereFilter { Field = "VoucherDate", value = DateFrom, Operator = "greaterthanorequal", IgnoreCase = true },
            new WhereFilter { Field = "VoucherDate", value = DateTo , Operator = "lessthanorequal", IgnoreCase = true },
        }
        );
        GridQuery = new Query().Where(whereFilter);
    }
    public Query GridQuery { get; set; } = new Query();

    internal decimal CalculateTotal(LedgerItemVm val)
    {
        // Running balance for a row: take the rows from the start up to and including this one,
        // keep those with the same AccountId, and sum their Balance. For rows A(10), B(5), A(-3),
        // the third row has index 2, three rows are taken, and the A rows give 10 + -3 = 7. A row
        // not found gives index -1, Take(0), and a total of 0.
        int index = LedgerItems.IndexOf(val);
        return LedgerItems.Skip(0).Take(index + 1).Where(x => x.AccountId == val.AccountId).Select(x => x.Balance).Sum();
    }

    public void HandleCostCenterSelected(CostCenterView costCenter)
    {
        // Only ReportParameters change here; the rows are reloaded when Filter runs.
        ReportParameters.CostCentreId = costCenter.Id;
        ReportParameters.CostCentreName = costCenter.CostCentreName;
    }
    public void HandlePartnerSelected(Partner partner)
    {
        ReportParameters.PartnerId = partner.Id;
        ReportParameters.PartnerName = partner.PartnerName;

    }

    private bool IsVisible { get; set; }
    public int SelectedId { get; set; }

    internal void GoToVoucher(RecordDoubleClickEventArgs<LedgerItemVm> args)
    {
        // Opening-balance rows ("OB") have no voucher to open; any other row sets SelectedId to
        // its VoucherHeaderId and sets IsVisible.
        if (args.RowData.VoucherNumber != "OB")
        {
            IsVisible = true;
            SelectedId = args.RowData.VoucherHeaderId;
        }
    }
    internal async void OnInput(InputEventArgs args)
    {
        // Each input event waits one second and then filters CodeAndName with "contains"; earlier
        // pending calls are not cancelled, so every keystroke still produces its own filter call.
        await Task.Delay(1000);
        await GridLedger.FilterByColumnAsync("CodeAndName", "contains", args.Value);
    }

    internal async Task ExcelExport()
    {
        var ep = new ExcelExportProperties();
        ep.FileName = "GeneralLedger.xlsx";
        // Template columns are exported, and their aggregate cells are filled by
        // ExcelAggregateTemplateInfoHandler.
        ep.IncludeTemplateColumn = true;
        await GridLedger.ExportToExcelAsync(ep);
    }

    public void ExcelAggregateTemplateInfoHandler(ExcelAggregateEventArgs args)
    {
        ///To handle current and closing balance totals
        if (args.Column.Field == "VoucherDate" && (AggregateType)args.Column.Type == AggregateType.Count)
        {
            // The Count aggregate on VoucherDate labels the period row; any other VoucherDate
            // aggregate is labelled as the closing balance row.
            args.Cell.Value = "Current Period";
        }
        else if (args.Column.Field == "VoucherDate")
        {
            args.Cell.Value = "Closing Balance";
        }
        ///To handle group total in excel
        if ((AggregateType)args.Column.Type == AggregateType.Sum) { return; }
        // Sum aggregates returned above; the remaining Debit, Credit and Balance aggregate cells
        // get whole-list totals through codes 1, 2 and 3.
        if (args.Column.Field == "Debit")
        {
            args.Cell.Value = GetCurrentAggregates(1);
        }
        if (args.Column.Field == "Credit")
        {
            args.Cell.Value = GetCurrentAggregates(2);
        }
        if (args.Column.Field == "Balance")
        {
            args.Cell.Value = GetCurrentAggregates(3);
        }

    }
    public string GetCurrentAggregates(byte columnType)
    {
        // Code 1 sums Debit, 2 sums Credit, and any other value sums Balance, all leaving out "OB"
        // rows. "N2" formats with two decimals and group separators, so debits of 1200 and 34.5
        // give "1,234.50" under en-US.
        string? Aggregates = columnType switch
        {
            1 => LedgerItems.Where(x => x.VoucherNumber != "OB").Select(x => x.Debit).AsQueryable().Sum().ToString("N2"),
            2 => LedgerItems.Where(x => x.VoucherNumber != "OB").Select(x => x.Credit).AsQueryable().Sum().ToString("N2"),
            _ => LedgerItems.Where(x => x.VoucherNumber != "OB").Select(x => x.Balance).AsQueryable().Sum().ToString("N2"),
        };
        return Aggregates;
    }
    public string GetAccountAggregates(byte columnType, string CodeAndName)
    {
        // Same codes as GetCurrentAggregates, but restricted to rows whose CodeAndName matches
        // exactly, and opening-balance rows are included.
        string? Aggregates = columnType switch
        {
            1 => LedgerItems.Where(x => x.CodeAndName == CodeAndName).Select(x => x.Debit).AsQueryable().Sum().ToString("N2"),
            2 => LedgerItems.Where(x => x.CodeAndName == CodeAndName).Select(x => x.Credit).AsQueryable().Sum().ToString("N2"),
            _ => LedgerItems.Where(x => x.CodeAndName == CodeAndName).Select(x => x.Balance).AsQueryable().Sum().ToString("N2"),
        };
        return Aggregates;
    }


    private async Task Change(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        // A checked box collapses all groups; unchecked or null expands them.
        if (args.Checked.GetValueOrDefault() && GridLedger is not null)
        {
            await GridLedger.CollapseAllGroupAsync();
        }
        else
        {
            await GridLedger.ExpandAllGroupAsync();
        }
    }
}
