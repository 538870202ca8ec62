/*
 * Code-behind for a point-of-sale sales report page. The user picks a filter type from a dropdown,
 * which switches between a shift text box and a date-range calendar. The user then retrieves the
 * shift users that match the chosen parameters. Translated text is loaded once at initialization,
 * and boolean visibility flags carry the page state between these steps.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using ChangeEventArgs = Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EldeLin.Blazor.Shared.PointofSales.PosSalesReport.PosReportFilter>;

namespace EldeLin.Blazor.Shared.PointofSales;

public partial class PosSalesReport : ComponentBase
{
    /// <summary>
    /// Ids 1 and 2 match the cases in CheckReportFilter; an entry with any other Id would leave
    /// both inputs hidden.
    /// </summary>
    private List<PosReportFilter> PosReportFilterList = new List<PosReportFilter>()
    {
        new PosReportFilter { Id = 1, Description = "Report Of Specific Shift" },
        new PosReportFilter { Id = 2, Description = "Report via Data Range" },
    };

    [Inject]
    public IDictionaryService dictionaryService { get; set; }

    [Inject]
    public LanguageHelper _languageHelper { get; set; }

    [Inject]
    public PosSalesReportService posSalesReportService { get; set; }
    
    [Inject]
    public IToastService toastService { get; set; }

    public List<ShiftUsersInSalesResportRangeView> ShiftUsers { get; set; } = new List<ShiftUsersInSalesResportRangeView>();

    public PosSalesReportParameters ReportParameters { get; set; } = new PosSalesReportParameters();
    public ReportSelectionFilterView ReportSelectionParameters { get; set; } = new ReportSelectionFilterView();
    public string DateFormat { get; set; } = "yyyy-MM-dd";
    public bool ShowFilters { get; set; } = true;
    public bool ShowTextBox { get; set; } = true;
    public bool ShowCalender { get; set; } = false;
    public bool ShowResults { get; set; } = false;
    public bool IsRender { get; set; } = false;

    public Dictionary<string, string> langDictionary { get; set; } = new();

    protected override async Task OnInitializedAsync()
    {
        langDictionary = await dictionaryService.GetDictionary(3387);
        // IsRender becomes true only after the dictionary await completes, so it stays false while
        // the text is loading.
        IsRender = true;
    }

    public void CheckReportFilter(ChangeEventArgs args)
    {
        ReportParameters.SelectedFilterValue = args.Value;
        // Clearing all three flags first means at most one input is visible, and earlier results
        // are hidden whenever the filter changes.
        ShowTextBox = false; ShowCalender = false; ShowResults = false;
        switch (ReportParameters.SelectedFilterValue)
        {
            case 1:
                ShowTextBox = true;
                break;
            case 2:
                ShowCalender = true;
                break;
        }
        // Requests a re-render so the toggled flags take effect.
        StateHasChanged();
    }

    public async Task RetrieveRecords()
    {
        var ShiftUserList = await posSalesReportService.GetShiftUsers(ReportParameters);

        // A null response becomes an empty list, so ShiftUsers is never null after retrieval.
        if (ShiftUserList is null)
        {
            ShiftUsers = new List<ShiftUsersInSalesResportRangeView>();
        }
        else
        {
            ShiftUsers = ShiftUserList;
        }
        
        // Results are shown even when the list is empty.
        ShowResults = true;
    }

    public class PosReportFilter
    {
        public int Id { get; set; }
        public string Description { get; set; } = string.Empty;
    }
}
