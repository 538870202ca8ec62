/*
 * Loads agent info, lookup lists and a language dictionary when the page starts, and reads the
 * starting ticket filter from the URL query. The selected filter, an escaped date and a search
 * string are combined into GridUrl, the address of the paged ticket endpoint. AssignFilter changes
 * the filter and which inputs are visible, but only Search re-escapes the inputs and refreshes
 * ReportGrid, so a new filter takes effect after Search runs. Double-clicking a row opens that
 * ticket in a dialog, HandleClose clears it, and GoToCrmSupportTicket navigates to a ticket page
 * by its reference number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.CRMServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.CustomerRelationships;

[Authorize]
[Layout(typeof(CRLayout))]
[Route("/CRM/AllSupportTicket")]
public partial class CRAllSuptTickets
{
    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    public CRMAgentsService cRMAgentsService { get; set; }

    [Inject]
    public IDictionaryService dictionaryService { get; set; }
    [Inject]
    public LanguageHelper _languageHelper { get; set; }

    [Inject]
    public SupportTicketService supportTicketService { get; set; }

    [Inject]
    private IJSRuntime jsRuntime { get; set; }

    protected override async Task OnInitializedAsync()
    {
        AuthenticationState authState = await AuthStat;
        User = authState.User;

        SupportAgent = await cRMAgentsService.GetSupportAgentInfo();
        CategoryStatuses = await supportTicketService.GetCategoryStatuses();
        PriorityStatuses = await supportTicketService.GetPriorityStatus();
        TypeStatuses = await supportTicketService.GetSupportTicketTypes();
        TimeLineStatuses = await supportTicketService.GetTimelineStatuses();
        // Only a query that begins with "?filter=" is read, because splitting on '&' leaves the
        // leading "?" on the first pair only, and Substring(8) drops that prefix. For
        // "?filter=3&x=1" the value is 3. A missing, non-numeric or out-of-range value, such as
        // "?filter=6", falls back to 1.
        SelectedSupportTicketFilter = NavigationManager.ToAbsoluteUri(NavigationManager.Uri).Query?.Split('&').FirstOrDefault(x => x.StartsWith("?filter="))?.Substring(8) is string filterString && int.TryParse(filterString, out var filterVal) && filterVal >= 1 && filterVal <= 4 ? filterVal : 1;
        // "TKT" is the search segment used when no reference text is entered, which is the same
        // default that Search picks.
        SelectedSearchString = "TKT";
        // The date is escaped because its ToString output can contain characters such as '/', ':'
        // or spaces, which would otherwise split or break the route segment.
        SelectedDateUrlForm = System.Uri.EscapeDataString(DateSelectionValue.ToString());
        try
        {
            await ReportGrid.Refresh();
        }
        catch (Exception e)
        {

        }

        langDictionary = await dictionaryService.GetDictionary(317);
    }

    /// <summary>
    /// Ids 1 to 7 match the cases handled in AssignFilter, while the query string read at startup
    /// accepts only 1 to 4.
    /// </summary>
    private List<SupportFilters> SupportFiltersList = new List<SupportFilters>()
    {
      new SupportFilters{Id = 1, Description = "All Tickets"},
      new SupportFilters{Id = 2, Description = "Unassigned Tickets"},
      new SupportFilters{Id = 3, Description = "Assigned Tickets"},
      new SupportFilters{Id = 4, Description = "Closed Tickets"},
      new SupportFilters{Id = 5, Description = "Tickets - Date Created"},
      new SupportFilters{Id = 6, Description = "Tickets From Specfic Date Till Today"},
      new SupportFilters{Id = 7, Description = "Search By Ticket Reference Number"},
    };
    public class SupportFilters
    {
        public int Id { get; set; }
        public string Description { get; set; } = string.Empty;
    }

    [CascadingParameter]
    protected Task<AuthenticationState> AuthStat { get; set; } = Task.FromResult<AuthenticationState>(null);
    [CascadingParameter]
    public string ApiAddress { get; set; }
    public Dictionary<string, string> langDictionary { get; set; }
    public List<SupportTicketCategoryStatusView> CategoryStatuses { get; set; } = new List<SupportTicketCategoryStatusView>();
    public List<SupportTicketPriorityStatusView> PriorityStatuses { get; set; } = new List<SupportTicketPriorityStatusView>();
    public List<SupportTicketTypeView> TypeStatuses { get; set; } = new List<SupportTicketTypeView>();
    public List<TimeLineStatusView> TimeLineStatuses { get; set; } = new List<TimeLineStatusView>();
    public bool ShowCalender { get; set; } = false;
    public bool ShowFromDateCalender { get; set; } = false;
    public bool ShowRefernceDialogBox { get; set; } = false;
    public SupportTicketView SupportTicket { get; set; } = new SupportTicketView();
    public SupportAgentView SupportAgent { get; set; }
    public ClaimsPrincipal User { get; set; } = new ClaimsPrincipal();
    public int SelectedSupportTicketFilter { get; set; } = 1;
    public DateTime DateSelectionValue { get; set; } = DateTime.Now;
    public string ReferenceNumber { get; set; } = string.Empty;
    public string ErrorMessage { get; set; } = string.Empty;
    public string NameAndEmail { get; set; } = string.Empty;
    public string TicketRefString { get; set; } = string.Empty;
    public bool ShowTicketRefString { get; set; } = false;
    public string SelectedDateUrlForm { get; set; } = String.Empty;
    public string SelectedSearchString { get; set; } = String.Empty;
    /// <summary>
    /// The address is rebuilt on each read, so it reflects the latest SelectedDateUrlForm and
    /// SelectedSearchString. With filter 1 and no reference text, it ends in "/1/&lt;escaped
    /// date&gt;/TKT".
    /// </summary>
    public string GridUrl => $"api/SupportTickets/GetAgentTicketsPaged/{SelectedSupportTicketFilter}/{SelectedDateUrlForm}/{SelectedSearchString}";
    public SupportTicketView SelectedTicket { get; set; } = new SupportTicketView();
    public SfGrid<SupportTicketView> ReportGrid { get; set; }
    public bool ShowTicketDialogBox { get; set; } = false;


    /// <summary>
    /// Filters 5 and 6 show a calendar, filter 6 also shows the from-date calendar, and filter 7
    /// shows the reference text box.
    /// </summary>
    public void AssignFilter(ChangeEventArgs<int, SupportFilters> args)
    {
        SelectedSupportTicketFilter = args.Value;

        ShowCalender = SelectedSupportTicketFilter == 5 || SelectedSupportTicketFilter == 6;
        ShowFromDateCalender = SelectedSupportTicketFilter == 6;

        ShowTicketRefString = SelectedSupportTicketFilter == 7;

        // Clearing the reference when leaving filter 7 makes the next Search send "TKT" instead of
        // leftover text.
        if (SelectedSupportTicketFilter != 7)
            TicketRefString = string.Empty;
    }

    public async Task Search()
    {
        this.SelectedDateUrlForm = System.Uri.EscapeDataString(DateSelectionValue.ToString());
        // An empty reference is replaced by "TKT", so the last route segment is never empty.
        this.SelectedSearchString = System.Uri.EscapeDataString(string.IsNullOrEmpty(TicketRefString) ? "TKT" : TicketRefString);

        try
        {
            if (ReportGrid != null)
                await ReportGrid.Refresh();

            await ReportGrid.Refresh();
        }
        catch (Exception e)
        {

        }

    }
    public void ShowTicketDetails(RecordDoubleClickEventArgs<SupportTicketView> recordClickEventArgs)
    {
        // The clicked row's data becomes the ticket shown in the dialog that ShowTicketDialogBox
        // opens.
        this.SelectedTicket = recordClickEventArgs.RowData;
        ShowTicketDialogBox = true;
    }
    public void HandleClose()
    {
        // A new empty view is used instead of null, so SelectedTicket is never null after the
        // dialog closes.
        SelectedTicket = new SupportTicketView();
        ShowTicketDialogBox = false;
    }
    public void GoToCrmSupportTicket(string RefernceNumber)
    {
        // The reference number is appended without escaping, so it must already be valid as a path
        // segment.
        NavigationManager.NavigateTo("/CRM/SupportTicket/" + RefernceNumber);
    }
}
