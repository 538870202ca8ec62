/*
 * A routed, authorized Blazor page shows the reconciliation report for one shift, taken from the
 * route's ShiftID. On first load it fetches the shift, the screen's text dictionary and then,
 * through GetConcilReport, the report rows, completed reconciliations, currency format, header and
 * shift details. Double-clicking a grid row opens a per-user reconciliation page. Checkstatus lets
 * each row ask whether its user already has a completed reconciliation in the loaded list.
 */
namespace EldeLin.Blazor.Shared.PointofSales;

using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.POSServices;
using Microsoft.AspNetCore.Authorization;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using EldeLin.Blazor.Shared.Extensions;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Popups;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/ConcilReport/{ShiftID:int}")]
public partial class ConcilReport
{
    [Parameter]
    public int ShiftID { get; set; }

    [Inject] 
    public NavigationManager NavigationManager { get; set; }
    [Inject] 
    public PosShiftService posShiftService { get; set; }
    [Inject] 
    public ConcilReportService concilReportService { get; set; }
    [Inject] 
    public LanguageHelper _languageHelper { get; set; }
    [Inject]
    public IDictionaryService dictionaryService { get; set; }
    public CompanyCurrencyView CurrencyFormat { get; set; }
    public MetaData metaData { get; set; } = new();
    public PaginationParams pagination { get; set; } = new();
    public List<ConcilReportView> ConcilReportData { get; set; } = new();
    public SfGrid<ConcilReportView> Grid { get; set; } = new();
    public List<ReconciliationDone> ReconciliationDone { get; set; } = new();
    public Dictionary<string, string> langDictionary { get; set; }
    public ReportHeader Header { get; set; } = new();
    public ShiftView Shift { get; set; } = new();
    public ShiftView ShiftInfo { get; set; } = new();

    public string NavgationUrl => $"/AllConcilReport";

    protected override async Task OnInitializedAsync()
    {
        // A ShiftID of 0 skips all loading, so the lists stay empty and langDictionary stays null.
        if (ShiftID != 0)
        {
            ShiftInfo = await posShiftService.GetShift(ShiftID);
            langDictionary = await dictionaryService.GetDictionary(ScreenId.ConcilReport);
            await GetConcilReport();
        }
    }

    /// <summary>
    /// The five service calls are awaited one after another. Results are appended to the existing
    /// lists rather than replacing them, so a second call would duplicate rows.
    /// </summary>
    public async Task GetConcilReport()
    {
        var response = await concilReportService.GetConcilreport(ShiftID);
        var CheckId = await concilReportService.GetReconciliationUserId(ShiftID);
        CurrencyFormat = await concilReportService.GetCompanyCurrrency();
        Header = await concilReportService.GetHeaderInfo(ShiftID);
        Shift = await concilReportService.GetShift(ShiftID);
        // These null checks only matter if something set the lists to null; otherwise the initial
        // empty lists are kept.
        ConcilReportData ??= new List<ConcilReportView>();
        ReconciliationDone ??= new List<ReconciliationDone>();
        ConcilReportData.AddRange(response);
        ReconciliationDone.AddRange(CheckId);
    }

    public void GoToConcilReportUser(
                              RecordDoubleClickEventArgs<ConcilReportView> recordClickEventArgs
                              )
    {
        // The route combines the row's UserId, the current ShiftID and the row's Id; for example,
        // UserId 7, ShiftID 3 and Id 12 give ConcilReport/7/3/12.
        NavigationManager.NavigateTo($"ConcilReport/{recordClickEventArgs.RowData.UserId}/{ShiftID}/{recordClickEventArgs.RowData.Id}");
    }

    public bool Checkstatus(int? UserId,int? ShiftUserId)
    {
        if(UserId == null)
        {
            return false;
        }
        // A row counts as reconciled only when a single entry matches both UserId and ShiftUserId.
        var Check = ReconciliationDone.FindIndex(f => f.UserId == UserId && f.ShiftUserId == ShiftUserId);
        if(Check < 0)
        {
            return false;
        }
        return true;
    }
    public int pageSize { get; set; } = 50;

}
