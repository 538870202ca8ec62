/*
 * Backs a Blazor support-ticket page. Initialization loads lookup lists, dashboard counts and a
 * localized dictionary, turns the closed-ticket share into a percentage label and a CSS conic
 * gradient, and points a Syncfusion grid at a paged API URL. That URL's path carries the filter
 * id, the escaped date and a reference string. Filter changes through AssignFilter only set flags;
 * Search rebuilds GridUrl and refreshes the grid. Creating a ticket takes two steps: SaveTicket
 * posts it and switches the dialog to an attachment step whose upload URL carries the new ticket
 * id. Skipping, closing or a successful upload then shows the reference dialog and refreshes the
 * grid.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System.Security.Claims;

namespace EldeLin.Blazor.Shared.HelpandSupport
{
    [Authorize]
    [Layout(typeof(HelpandSupportLayout))]
    [Route("/Supt/SupportTicket")]
    [Route("/Supt/AllSupportTicket")]
    public partial class SuptTickets : ComponentBase
    {
        /// <summary>
        /// The cascaded authentication state is awaited once in OnInitializedAsync to fill User,
        /// whose email and unique_name claims prefill new tickets.
        /// </summary>
        [CascadingParameter] protected Task<AuthenticationState>? AuthStat { get; set; } = Task.FromResult<AuthenticationState>(null);
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public SharedAuthService authService { get; set; }
        [Inject] public PosLiveSalesService posLiveSalesService { get; set; }
        [Inject] public Services.Contracts.IDictionaryService dictionaryService { get; set; }
        [Inject] public helper.LanguageHelper _languageHelper { get; set; }
        [Inject] public Services.CRMServices.SupportTicketService supportTicketService { get; set; }
        [Inject] private IJSRuntime jsRuntime { get; set; }
        [Inject] public SharedAuthService sharedAuthService { get; set; }
        /// <summary>
        /// Concatenated straight onto "api/..." with no separator, so it must already end with a
        /// slash for the upload URL to be valid.
        /// </summary>
        [CascadingParameter] public string ApiAddress { get; set; }
        /// <summary>
        /// Set by the markup's component reference, so it is null until the first render.
        /// `ReportGrid?.Refresh()` then yields null, and awaiting that throws, which each
        /// surrounding empty catch absorbs.
        /// </summary>
        public SfGrid<SupportTicketView> ReportGrid { get; set; }
        public List<SupportTicketCategoryStatusView> CategoryStatuses { get; set; } = new List<SupportTicketCategoryStatusView>();
        public List<SupportTicketPriorityStatusView> PriorityStatuses { get; set; } = new List<SupportTicketPriorityStatusView>();
        public List<SupportTicketTypeView> TypeStatuses { get; set; } = new List<SupportTicketTypeView>();
        public List<TimeLineStatusView> TimeLineStatuses { get; set; } = new List<TimeLineStatusView>();
        public Dictionary<string, string> langDictionary { get; set; }
        public SupportTicketView SupportTicket { get; set; } = new SupportTicketView();
        public ClaimsPrincipal User { get; set; }
        public PSC.Blazor.Components.BrowserDetect.BrowserInfo BrowserDetectInfo { get; set; } = new();
        public CrmDashBoardCountView CardData { get; set; } = new CrmDashBoardCountView();
        /// <summary>
        /// Example: 3 closed of 8 total gives 37.5, shown as "37.5%" and drawn as 135 degrees in
        /// Conic.
        /// </summary>
        public double ClosedPercentage { get; set; }
        public string ClosedPercentageString { get; set; } = "0%";
        public string Conic { get; set; } = string.Empty;
        public string UserEmail { get; set; } = string.Empty;
        private string browserName { get; set; } = string.Empty;
        private string osName { get; set; } = string.Empty;
        public bool ShowCreateTicketDialogeBox { get; set; } = false;
        public bool ShowCalender { get; set; } = false;
        public bool ShowFromDateCalender { get; set; } = false;
        public bool ShowRefernceDialogBox { get; set; } = false;
        public bool ShowTicketRefString { get; set; } = false;
        public bool ShowAttachmentStep { get; set; } = false;
        public string UrlSave { get; set; } = string.Empty;
        public int TicketId { get; set; } = 0;
        public string ReferenceNumber { get; set; } = string.Empty;
        public string ErrorMessage { get; set; } = string.Empty;
        public string NameAndEmail { get; set; } = string.Empty;
        public string TicketRefString { get; set; } = string.Empty;
        public string GridUrl { get; set; } = string.Empty;
        public string CompanyName { get; set; } = string.Empty;
        /// <summary>
        /// Holds an Id from SupportFiltersList; it is sent as the first path segment of GridUrl.
        /// </summary>
        public int SelectedSupportTicketFilter { get; set; } = 1;
        public DateTime DateSelectionValue { get; set; } = DateTime.Now;

        /// <summary>
        /// AssignFilter keys its UI flags on these Ids: 5 and 6 show a calendar, 6 also shows the
        /// from-date calendar, and 7 shows the reference-number box.
        /// </summary>
        List<SupportFilters> SupportFiltersList = new()
        {
            new() { Id = 1, Description = "All Tickets" },
            new() { Id = 2, Description = "Unassigned Tickets" },
            new() { Id = 3, Description = "Assigned Tickets" },
            new() { Id = 4, Description = "Closed Tickets" },
            new() { Id = 5, Description = "Tickets - Date Created" },
            new() { Id = 6, Description = "Tickets From Specfic Date Till Today" },
            new() { Id = 7, Description = "Search By Ticket Reference Number" }
        };
        public class SupportFilters
        {
            public int Id { get; set; }
            public string Description { get; set; } = string.Empty;
        }
        protected override async Task OnInitializedAsync()
        {
            User = (await AuthStat).User;
            CategoryStatuses = await supportTicketService.GetCategoryStatuses();
            PriorityStatuses = await supportTicketService.GetPriorityStatus();
            TypeStatuses = await supportTicketService.GetSupportTicketTypes();
            TimeLineStatuses = await supportTicketService.GetTimelineStatuses();
            CompanyName = (await sharedAuthService.GetActiveUserCompany()).CompanyName;
            CardData = await supportTicketService.GetCardsData();
            // This dictionary is replaced by the later fetch at the end of the method, so
            // SaveTicket's message lookup uses that later one.
            langDictionary = await dictionaryService.GetDictionary(315);
            // The zero check avoids dividing by zero when no tickets exist; the result is rounded
            // to one decimal.
            ClosedPercentage = CardData.TotalLevelTicket == 0 ? 0 : Math.Round(((double)CardData.ClosedTickets * 100) / CardData.TotalLevelTicket, 1);
            ClosedPercentageString = $"{ClosedPercentage}%";
            double ClosedPercentageInDegree = ClosedPercentage != 0 ? Math.Round(ClosedPercentage / 100 * 360, 1) : 0;
            // Two color stops sit at the same angle, so the gradient blends up to the closed share
            // and then switches sharply to the third color for the rest of the circle.
            Conic = $"conic-gradient(#58b5d8 0deg, #58d8b6 {ClosedPercentageInDegree}deg, #a17f90 {ClosedPercentageInDegree}deg)";
            // Ticket id 0 is a placeholder until SaveTicket returns a real id and rebuilds this
            // URL.
            UrlSave = $"{ApiAddress}api/SupportTickets/AddSupportAttachment/0/{authService.ActiveCompany.Id}/0";
            // DateTime.ToString uses the current culture and usually contains separators, colons
            // or spaces, so it is escaped to fit in one path segment.
            string encoded = Uri.EscapeDataString(DateSelectionValue.ToString());
            // "TKT" fills the reference segment, the same default Search uses when no reference
            // string is entered.
            GridUrl = $"api/SupportTickets/GetAllUserTicketsPaged/{SelectedSupportTicketFilter}/{encoded}/TKT";
            try
            {
                await ReportGrid?.Refresh();
            }
            catch (Exception)
            {
            }
            langDictionary = await dictionaryService.GetDictionary(312);
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Both calls need a `browserInterop` object on the page. They run only on the
                // first render, and StateHasChanged re-renders with the values.
                string x = await jsRuntime.InvokeAsync<string>("browserInterop.getBrowserName");
                browserName = x;

                x = await jsRuntime.InvokeAsync<string>("browserInterop.getOSName");
                osName = x;

                StateHasChanged();

            }
        }
        /// <summary>
        /// Search is started but not awaited, so this returns before the grid refresh finishes.
        /// </summary>
        public void RefreshGrid(int selection)
        {
            SelectedSupportTicketFilter = selection;
            StateHasChanged();
            Search();
        }
        public void ShowAddnewDialogeBox()
        {
            // Starts a fresh ticket with priority and category 1. The category names come from the
            // entry with Id 1 and stay null if CategoryStatuses has no such entry.
            SupportTicket = new SupportTicketView
            {
                SupportpriorityId = 1,
                BrowserName = BrowserDetectInfo.BrowserName + " " + BrowserDetectInfo.BrowserVersion,
                OsName = BrowserDetectInfo.OSName + " " + BrowserDetectInfo.OSVersion,
                UserEmail = User?.Claims?.FirstOrDefault(C => C.Type == "email")?.Value,
                UserName = User?.Claims?.FirstOrDefault(C => C.Type == "unique_name")?.Value,
                SupportCategoryId = 1,
                SupportCategoryName = CategoryStatuses.FirstOrDefault(v => v.Id == 1)?.SupportCategoryName,
                SupportCategoryForeignName = CategoryStatuses.FirstOrDefault(v => v.Id == 1)?.ForeignSupportCategoryName,
                CompanyName = CompanyName
            };
            NameAndEmail = SupportTicket.UserName + " - " + SupportTicket.UserEmail;
            ShowAttachmentStep = false;
            ErrorMessage = string.Empty;
            ShowCreateTicketDialogeBox = true;

        }

        /// <summary>
        /// Reports the operating system of the process running this code, not the client browser's.
        /// </summary>
        private string GetOperatingSystemName()
        {
            return System.Runtime.InteropServices.RuntimeInformation.OSDescription;
        }
        /// <summary>
        /// ShowAttachmentStep is true only after SaveTicket succeeded. Only then does closing show
        /// the reference dialog and refresh the grid; cancelling before a save just closes.
        /// </summary>
        public async Task HandleClose()
        {
            ShowCreateTicketDialogeBox = false;
            SupportTicket = new SupportTicketView();
            if (ShowAttachmentStep)
            {
                ShowRefernceDialogBox = true;
                try
                {
                    await ReportGrid?.Refresh();
                }
                catch (Exception)
                {
                }
            }

            ShowAttachmentStep = false;

        }
        /// <summary>
        /// Copies the display names matching the chosen id; with no match, the previous names stay
        /// in place.
        /// </summary>
        public void AssignCategory(Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, SupportTicketCategoryStatusView> args)
        {
            var selectedValue = CategoryStatuses.Where(v => v.Id == args.Value).FirstOrDefault();
            if (selectedValue != null)
            {
                SupportTicket.SupportCategoryName = selectedValue.SupportCategoryName;
                SupportTicket.SupportCategoryForeignName = selectedValue.ForeignSupportCategoryName;
            }
        }
        public void AssignType(Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, SupportTicketTypeView> args)
        {
            var selectedValue = TypeStatuses.Where(v => v.Id == args.Value).FirstOrDefault();
            if (selectedValue != null)
            {
                SupportTicket.SupportTypeName = selectedValue.TicketTypeName;
                SupportTicket.SupportTypeForeignName = selectedValue.ForeignTicketTypeName;
            }
        }
        public void AssignPriority(Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, SupportTicketPriorityStatusView> args)
        {
            var selectedValue = PriorityStatuses.Where(v => v.Id == args.Value).FirstOrDefault();
            if (selectedValue != null)
            {
                SupportTicket.SupportpriorityName = selectedValue.PriorityName;
                SupportTicket.SupportpriorityForeignName = selectedValue.ForeignPriorityName;
            }
        }
        public void AssignFilter(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SupportFilters> args)
        {
            SelectedSupportTicketFilter = args.Value;
            // Date-based filters 5 and 6 need the calendar; only 6 needs a start date.
            ShowCalender = SelectedSupportTicketFilter == 5 || SelectedSupportTicketFilter == 6;
            ShowFromDateCalender = SelectedSupportTicketFilter == 6;
            ShowTicketRefString = SelectedSupportTicketFilter == 7;
            // Clearing the reference string makes Search fall back to "TKT" for every filter
            // except 7.
            if (SelectedSupportTicketFilter != 7)
            {
                TicketRefString = string.Empty;
            }
        }
        public async Task Search()
        {
            string encoded = Uri.EscapeDataString(DateSelectionValue.ToString());
            // Example: an empty TicketRefString sends "TKT"; otherwise the typed reference is
            // escaped into the last segment.
            string encoded2 = Uri.EscapeDataString(string.IsNullOrEmpty(TicketRefString) ? "TKT" : TicketRefString);
            GridUrl = $"api/SupportTickets/GetAllUserTicketsPaged/{SelectedSupportTicketFilter}/{encoded}/{encoded2}";
            try
            {
                await ReportGrid?.Refresh();
            }
            catch (Exception)
            {
            }
        }
        public async Task SaveTicket()
        {
            // Only type and subject are checked. The message key is read from the dictionary
            // loaded last during initialization.
            if (SupportTicket.SupportTypeId < 1 || string.IsNullOrEmpty(SupportTicket.Subject))
            {
                ErrorMessage = langDictionary["All Fields Are Required"] + " (*)";
                return;
            }
            SupportTicket.IsEsculated = false;
            SupportTicket.EsculationLevel = 1;
            // Falls back to "localhost" when GetSubdomain returns null.
            SupportTicket.TenantName = NavigationManager.GetSubdomain() ?? "localhost";
            // Every new ticket starts with one timeline entry at status 1, named from the
            // TimeLineStatuses entry with Id 1 if present.
            SupportTicket.TimeLine.Add(new SupportTicketTimelineView()
            {
                Id = 0,
                TimelineStatusId = 1,
                TimelineStatusName = TimeLineStatuses.FirstOrDefault(v => v.Id == 1)?.TimeLineName,
                TimelineStatusForeignName = TimeLineStatuses.FirstOrDefault(v => v.Id == 1)?.ForeignTimelineName,
                CreationDate = DateTime.Now
            });
            // The returned Id and ReferenceId drive the attachment step and the reference dialog
            // shown afterward.
            var result = await supportTicketService.AddSupportTicket(SupportTicket);
            ShowAttachmentStep = true;
            ReferenceNumber = result.ReferenceId;
            TicketId = result.Id;
            // Rebuilt so uploads from the attachment step attach to the ticket just created.
            UrlSave = $"{ApiAddress}api/SupportTickets/AddSupportAttachment/{TicketId}/{authService.ActiveCompany.Id}/0";
            // Only CardData is reloaded; ClosedPercentage and Conic keep their values from
            // initialization.
            CardData = await supportTicketService.GetCardsData();

        }
        /// <summary>
        /// Ends the flow after a save without uploading: closes the dialog, shows the reference
        /// dialog and refreshes the grid.
        /// </summary>
        public async Task SkipAttachment()
        {
            ShowCreateTicketDialogeBox = false;
            ShowRefernceDialogBox = true;
            try
            {
                await ReportGrid?.Refresh();
            }
            catch (Exception)
            {
            }
        }
        private void OnFileSelect(Syncfusion.Blazor.Inputs.SelectedEventArgs args)
        {
            // Sends the new ticket id with each upload, with CommentId 0.
            args.CustomFormData = new List<object> { new { Id = TicketId, CommentId = 0 } };
        }
        private async Task SuccessHandler(Syncfusion.Blazor.Inputs.SuccessEventArgs args)
        {
            // HandleClose already refreshes the grid while the attachment step is on, so a
            // successful upload can refresh it twice.
            await HandleClose();
            try
            {
                await ReportGrid?.Refresh();
            }
            catch (Exception)
            {
            }
        }
        public void GoToSuptSupportTicket(Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<SupportTicketView> recordClickEventArgs)
        {
            // Opens the detail route for the double-clicked row, keyed by its reference id rather
            // than its numeric id.
            var URN = recordClickEventArgs.RowData.ReferenceId;
            NavigationManager.NavigateTo($"/Supt/SupportTicket/{URN}");
        }
    }
}
