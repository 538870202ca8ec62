/*
 * Shows one support ticket as a page of three cards (conversation, ticket info and contact info)
 * plus five modal dialogs, and lets agents or the ticket's owner reply, forward, close, assign,
 * re-prioritise and rate it. OnInitializedAsync loads the current agent, the ticket and the lookup
 * lists. IntializeTicketStatuses then derives the flags that the render methods read to decide
 * which buttons and fields appear. Each action posts a new timeline record through
 * SupportTicketService and rebuilds the state, either by refetching the ticket in RefreshTicket or
 * by taking the updated ticket that AddSupportTicketTimeline returns. The markup is built by hand
 * in BuildRenderTree, with small helpers that each open their own sequence region. Replies and
 * forwards run in two steps: the text is saved first, then UrlSave is pointed at the new comment
 * so an uploader can attach an image to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.CRMServices;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.CustomerRelationships.Components
{
    /// <summary>
    /// Requires an authenticated user. All page state lives in the properties below, and the Render
    /// methods read them directly on every render, so changing a flag is how a dialog or button is
    /// shown or hidden.
    /// </summary>
    [Authorize]
    public class SupportTicketConversation: ComponentBase
    {
        /// <summary>
        /// Ticket id passed to GetSupportTicket on first load and on every RefreshTicket.
        /// </summary>
        [Parameter]
        public int RefernceNumberId { get; set; }

        [Parameter]
        public string RefernceNumberString { get; set; } = string.Empty;

        /// <summary>
        /// Only the exact value "CRM" turns on agent behaviour (EnableAgentOperation) and the CRM
        /// redirect route. Any other value is handled as the ticket owner's side and redirects
        /// under /Supt.
        /// </summary>
        [Parameter]
        public string Module { get; set; } = "CRM";

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// The default resolves to null, so OnInitializedAsync depends on a cascading
        /// AuthenticationState being supplied in order to read User.
        /// </summary>
        [CascadingParameter]
        protected Task<AuthenticationState> AuthStat { get; set; } = Task.FromResult<AuthenticationState>(null);

        /// <summary>
        /// Signed-in principal. Its "id" claim is parsed as an int wherever the code compares the
        /// current user with the ticket's agent or owner.
        /// </summary>
        public ClaimsPrincipal User { get; set; } = new();

        [Inject]
        public SharedAuthService authService { get; set; }

        [Inject]
        public CRMAgentsService CrmAgentService { get; set; }

        /// <summary>
        /// Replaced wholesale by GetSupportTicket and by AddSupportTicketTimeline. The render code
        /// reads its TimeLine, CommentsTimeLine, Attachments and AgentInfo directly.
        /// </summary>
        public SupportTicketView SupportTicketInfo { get; set; } = new();

        public List<SupportTicketTypeView> TypeStatuses { get; set; } = new();

        public List<SupportTicketCategoryStatusView> CategoryStatuses { get; set; } = new();

        public List<SupportTicketPriorityStatusView> PriorityStatuses { get; set; } = new();

        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Inject]
        public IToastService toastService { get; set; }

        [Inject]
        public EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; }

        public Dictionary<string, string> langDictionary { get; set; }

        [Inject]
        public SupportTicketService supportTicketService { get; set; }

        /// <summary>
        /// Display copy of the timeline built by CheckTicketTimeline. It is sorted by Id, has a
        /// localised Note per entry and keeps only the first comment entry.
        /// </summary>
        public List<SupportTicketTimelineV2> supportTicketTimelineOrdered { get; set; } = new();

        /// <summary>
        /// Holds the Color and Status from CheckTicketStatus. Status is used as a dictionary key
        /// for the localised label in the header and in the timeline dialog.
        /// </summary>
        public TicketStatusView TicketStatus { get; set; } = new();

        /// <summary>
        /// TicketComment backs the reply dialog and TicketActionComment backs the forward/close
        /// dialog. Each is swapped for a fresh object when its dialog is closed through HandleClose
        /// or HandleActionClose.
        /// </summary>
        public SupportTicketCommentView TicketComment { get; set; } = new();

        /// <summary>
        /// Rating being entered in the rating dialog. It is prefilled in OnInitializedAsync and
        /// replaced by the saved copy in SaveRating.
        /// </summary>
        public SupportAgentRatingView SupportAgentRating { get; set; } = new();

        /// <summary>
        /// Agent picked in the assign dialog. UserId arrives through EmployeeIdValueChanged and
        /// UserName through SetName.
        /// </summary>
        public SupportAgentView SelectedAgentinfo { get; set; } = new();

        public SupportTicketCommentView TicketActionComment { get; set; } = new();

        /// <summary>
        /// Upload endpoint for the SfUploader. It is rebuilt with the ticket, company and new
        /// comment ids after each saved comment, and read when the uploader renders.
        /// </summary>
        public string UrlSave { get; set; } = string.Empty;

        public bool ShowEnlargedImage { get; set; }

        /// <summary>
        /// Priority currently chosen in the dropdown. It equals TempPriorityId until the user picks
        /// another value.
        /// </summary>
        public byte OrginalPriorityId { get; set; }

        /// <summary>
        /// Priority as last loaded from the server. It is the baseline for AssignPriority and
        /// DiscardTicketPriority, and is sent as OldPriorityId by SaveTicketPriority.
        /// </summary>
        public byte TempPriorityId { get; set; }

        public string ErrorMessage { get; set; } = string.Empty;

        public string ImageUrl { get; set; } = string.Empty;

        /// <summary>
        /// Joins the two reference parameters with a slash. For example, "TK" and 42 give "TK/42".
        /// </summary>
        public string ReferenceNumber => $"{RefernceNumberString}/{RefernceNumberId}";

        /// <summary>
        /// ShowAttachmentStep and ShowActionAttachmentStep switch the reply and action dialogs from
        /// the text form to the uploader once the text has been saved.
        /// </summary>
        public bool ShowAttachmentStep { get; set; } = false;

        public bool ShowActionAttachmentStep { get; set; } = false;

        /// <summary>
        /// IsLastStatusTransfer, IsAgentAssigned, IsSameAgent, IsTicketClose and AlreadyInLevel2
        /// are set from the timeline in IntializeTicketStatuses. They gate which buttons
        /// RenderHeaderActions and RenderTicketActions draw.
        /// </summary>
        public bool IsLastStatusTransfer { get; set; } = false;

        public bool IsAgentAssigned { get; set; } = false;

        /// <summary>
        /// Set when the priority dropdown moves off the stored value. It shows the Discard and
        /// Update buttons in the info card; DiscardTicketPriority and SaveTicketPriority clear it.
        /// </summary>
        public bool ChangeHasOccured { get; set; } = false;

        public bool AlreadyInLevel2 { get; set; } = false;

        public bool IsTicketClose { get; set; } = false;

        /// <summary>
        /// Base address prefixed to the upload URL. It is concatenated directly with "api/...", so
        /// it needs its own trailing slash.
        /// </summary>
        [CascadingParameter]
        public string ApiAddress { get; set; }

        /// <summary>
        /// Visibility flags for the modal dialogs. Each one is also written back by its dialog's
        /// VisibleChanged callback, so closing a dialog with its close icon clears the flag.
        /// </summary>
        public bool ShowCreateCommentDialogeBox { get; set; } = false;

        public bool ShowTimelineDialogBox { get; set; } = false;

        public bool ShowRatingsDialogBox { get; set; } = false;

        /// <summary>
        /// Becomes false once the ticket has no agent, was last forwarded or is closed. That makes
        /// the priority dropdown read-only and hides its buttons.
        /// </summary>
        public bool AlowingEditing { get; set; } = true;

        /// <summary>
        /// True only when Module is "CRM". IntializeTicketStatuses overwrites the initial true
        /// before OnInitializedAsync reads it.
        /// </summary>
        public bool EnableAgentOperation { get; set; } = true;

        /// <summary>
        /// isAgentLevelLvl2 and isAgentAdmin come from the current agent's LevelId == 2 and
        /// LevelRoleId == 2. Both stay false when no agent record came back.
        /// </summary>
        public bool isAgentLevelLvl2 { get; set; } = false;

        public bool isAgentAdmin { get; set; } = false;

        public bool ShowAssignDialogBox { get; set; } = false;

        /// <summary>
        /// Set true at the end of OnInitializedAsync. It stays false when the method redirects
        /// early.
        /// </summary>
        public bool IsRender { get; set; } = false;

        public bool IsSameAgent { get; set; } = false;

        public bool ShowActionCommentDialogeBox { get; set; } = false;

        /// <summary>
        /// Timeline status the action dialog submits: 5 for forward, 7 for close. It also selects
        /// the dialog's header word and whether an upload step follows.
        /// </summary>
        public int ActionId { get; set; } = 0;

        /// <summary>
        /// Loads everything in the order later steps depend on. The user, agent and ticket come
        /// first, then the language dictionary and lookup lists that CheckTicketTimeline reads, and
        /// then the derived flags.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            User = (await AuthStat).User;

            SupportAgentView SupportAgentResponse = await CrmAgentService.GetSupportAgentInfo();
            // The agent lookup runs in both modules, but only the CRM module treats a null result
            // as fatal.
            SupportTicketInfo = await supportTicketService.GetSupportTicket(RefernceNumberId);


            // In the CRM module a missing agent record sends the user back to the list, and so
            // does a missing ticket in either module. Returning here leaves langDictionary null,
            // so BuildRenderTree draws no page content.
            if ((Module == "CRM" && SupportAgentResponse == null) || SupportTicketInfo == null)
            {
                NavigationManager.NavigateTo($"/{(Module == "CRM" ? "CRM" : "Supt")}/AllSupportTicket", false, false);
                return;
            }

            // These lists must be loaded before CheckTicketTimeline runs, because it indexes
            // langDictionary and looks up priority names in PriorityStatuses.
            langDictionary = await dictionaryService.GetDictionary(318);
            CategoryStatuses = await supportTicketService.GetCategoryStatuses();
            PriorityStatuses = await supportTicketService.GetPriorityStatus();
            TypeStatuses = await supportTicketService.GetSupportTicketTypes();

            // Status colour and label are derived by the service from the fetched ticket and are
            // recomputed after every change.
            TicketStatus = supportTicketService.CheckTicketStatus(SupportTicketInfo);
            supportTicketTimelineOrdered = CheckTicketTimeline(SupportTicketInfo.TimeLine);
            // Both flags stay false for a non-CRM user, whose agent lookup may return null.
            isAgentAdmin = SupportAgentResponse != null && SupportAgentResponse.LevelRoleId == 2;
            isAgentLevelLvl2 = SupportAgentResponse != null && SupportAgentResponse.LevelId == 2;

            // Must run before the close check below, because IsTicketClose and
            // EnableAgentOperation are only set inside it.
            IntializeTicketStatuses();

            // A closed ticket with no rating gets a rating draft for the ticket's assigned agent.
            // The draft defaults to 5 out of 5 with empty feedback and is sent with Id 0.
            if (IsTicketClose && SupportTicketInfo.AgentsRating == null)
            {
                SupportAgentRating.Id = 0;
                SupportAgentRating.SupportTicketId = SupportTicketInfo.Id;
                SupportAgentRating.Agentid = SupportTicketInfo.AgentId;
                // Falls back to an empty name when the ticket carries no agent details.
                SupportAgentRating.AgentName = SupportTicketInfo.AgentInfo == null ? string.Empty : SupportTicketInfo.AgentInfo.UserName;
                SupportAgentRating.RatingGiven = 5;
                SupportAgentRating.TotalPossibleRating = 5;
                SupportAgentRating.Feedback = string.Empty;

                // Only the ticket owner's side (non-CRM) gets the rating dialog opened
                // automatically. In the CRM module the draft is prepared but the dialog stays
                // closed.
                if (!EnableAgentOperation)
                {
                    ShowRatingsDialogBox = true;
                }
            }
            else if(IsTicketClose && SupportTicketInfo.AgentsRating != null)
            {
                // An existing rating is appended to the agent's rating list because the feedback
                // section and the read-only stars read the first entry of that list. Nothing is
                // added when AgentInfo is null.
                SupportTicketInfo.AgentInfo?.SupportAgentRatings.Add(SupportTicketInfo.AgentsRating);
            }

            IsRender = true;
        }

        /// <summary>
        /// Derives every permission flag from the current SupportTicketInfo and timeline. It is
        /// called on load, after each refresh and after AddNewTimelineRecord, so callers must have
        /// set SupportTicketInfo first.
        /// </summary>
        public void IntializeTicketStatuses()
        {
            EnableAgentOperation = Module == "CRM";

            // Placeholder upload URL with zero ticket and comment ids. SaveComment and
            // AddTicketTimeline overwrite it with real ids before any uploader is shown.
            UrlSave = $"{ApiAddress}api/SupportTickets/AddSupportAttachment/0/{authService.ActiveCompany.Id}/0";
            // Status 5 as the last row means the ticket was forwarded, and status 3 anywhere means
            // an agent was assigned. Both flags read supportTicketTimelineOrdered as it stood
            // before this call; the list is rebuilt from SupportTicketInfo only at the end of this
            // method.
            IsLastStatusTransfer = supportTicketTimelineOrdered?.LastOrDefault()?.TimelineStatusId == 5;
            IsAgentAssigned = supportTicketTimelineOrdered?.Any(v => v.TimelineStatusId == 3) ?? false;

            if (IsAgentAssigned)
            {
                // Assumes the principal carries an "id" claim holding an integer.
                var agentId = int.Parse(User.Claims.FirstOrDefault(C => C.Type == "id")?.Value);
                var agentId2 = SupportTicketInfo.TimeLine?.Where(v => v.TimelineStatusId == 3).ToList();
                // True when any assignment entry, not only the latest, names this user. For
                // example, assignments to agents 7 and then 9 make both 7 and 9 count as the same
                // agent.
                IsSameAgent = agentId2 != null && agentId2.Any(v => v.AssignmentRecord?.AgentId == agentId);
            }

            // Closed is judged from the last entry of TimeLine in the order the service returned
            // it, whereas the flags above use the Id-sorted copy.
            IsTicketClose = SupportTicketInfo.TimeLine?.LastOrDefault()?.TimelineStatusId == 7;
            // For example, AgentId 12 with last status 4 allows editing. AgentId 0, a last status
            // of 5, or a closed ticket each blocks it.
            AlowingEditing = SupportTicketInfo.AgentId != 0 && SupportTicketInfo.TimeLine?.LastOrDefault()?.TimelineStatusId != 5 && !IsTicketClose;
            AlreadyInLevel2 = supportTicketTimelineOrdered?.Any(v => v.TimelineStatusId == 5) ?? false;
            // Both priority fields are reset to the stored priority, so any unsaved dropdown
            // choice is dropped on every refresh.
            OrginalPriorityId = SupportTicketInfo.SupportpriorityId;
            TempPriorityId = SupportTicketInfo.SupportpriorityId;
            supportTicketTimelineOrdered = CheckTicketTimeline(SupportTicketInfo.TimeLine);
        }

        /// <summary>
        /// ValueChange handler of the priority dropdown. Picking the stored priority again returns
        /// early and leaves ChangeHasOccured as it was; any other value marks a pending change. For
        /// example, with stored priority 2, picking 3 sets OrginalPriorityId to 3 and shows Update
        /// and Discard.
        /// </summary>
        public void AssignPriority(Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, SupportTicketPriorityStatusView> args)
        {
            if (TempPriorityId == args.Value)
            {
                return;
            }

            OrginalPriorityId = args.Value;
            ChangeHasOccured = true;
        }

        /// <summary>
        /// Turns raw timeline entries into display rows with a localised Note. Entries are walked
        /// in Id order and only the first comment entry (status 4) is kept, so the timeline shows
        /// one comment row however many comments exist. For example, ids 10 (status 1), 11 (3), 12
        /// (4), 13 (4) and 14 (8) give rows 10, 11, 12 and 14.
        /// </summary>
        public List<SupportTicketTimelineV2> CheckTicketTimeline(List<SupportTicketTimelineView> timeline)
        {
            var supportTicketTimeline = new List<SupportTicketTimelineV2>();
            var addedOnce = false;
            // timeline must not be null here, because OrderBy throws ArgumentNullException
            // otherwise.
            foreach (SupportTicketTimelineView Records in timeline.OrderBy(x => x.Id).Select(Records => Records))
            {
                // Note starts empty and is filled by the switch below according to the status.
                var timelineRecord = new SupportTicketTimelineV2()
                {
                    Id = Records.Id,
                    TimelineStatusId = Records.TimelineStatusId,
                    TimelineStatusName = Records.TimelineStatusName,
                    TimelineStatusForeignName = Records.TimelineStatusForeignName,
                    CreationDate = Records.CreationDate,
                    Note = string.Empty,
                };

                // Assignment rows (3) read "<status name> To <agent name> (<agent id>)". In RTL
                // mode they use the foreign status name and an Arabic connecting word instead.
                switch (Records.TimelineStatusId)
                {
                    case 3:
                        timelineRecord.Note = _languageHelper.IsRTL
                             ? $"{Records?.TimelineStatusForeignName} إلى {Records?.AssignmentRecord?.AgentName} ({Records?.AssignmentRecord?.AgentId})"
                             : $"{Records?.TimelineStatusName} To {Records?.AssignmentRecord?.AgentName} ({Records?.AssignmentRecord?.AgentId})";
                        break;

                    case 4:
                        // Comment rows use a fixed dictionary phrase, not the comment's own text.
                        timelineRecord.Note = langDictionary["Beginning of Initial Response to Support Ticket"];
                        break;
                    case 8:
                        // Looks up the new priority in PriorityStatuses, in both languages; an
                        // unknown id leaves an empty name in the note. The RTL text also uses an
                        // Arabic word in place of "By".
                        var currentPriority = PriorityStatuses.FirstOrDefault(v => v.Id == Records?.PriorityRecord?.NewPriorityId)?.PriorityName;
                        var currentPriority2 = PriorityStatuses.FirstOrDefault(v => v.Id == Records?.PriorityRecord?.NewPriorityId)?.ForeignPriorityName;

                        timelineRecord.Note = _languageHelper.IsRTL
                            ? $"{Records?.TimelineStatusForeignName} إلى {currentPriority2} بواسطة {Records?.PriorityRecord?.AgentName} ({Records?.PriorityRecord?.AgentId})"
                            : $"{Records?.TimelineStatusName} To {currentPriority} By {Records?.PriorityRecord?.AgentName} ({Records?.PriorityRecord?.AgentId})";

                        break;
                    default:
                        // Every other status shows just the status name in the current language.
                        timelineRecord.Note = _languageHelper.IsRTL ? Records?.TimelineStatusForeignName : Records?.TimelineStatusName;
                        break;
                }

                // addedOnce limits status-4 rows to one, the lowest-Id comment. All other statuses
                // are added unconditionally.
                if (Records.TimelineStatusId == 4 && !addedOnce)
                {
                    supportTicketTimeline.Add(timelineRecord);
                    addedOnce = true;
                }
                else if (Records.TimelineStatusId != 4)
                {
                    supportTicketTimeline.Add(timelineRecord);
                }
            }

            // Rows come out ascending by Id, so the last row is the newest; RenderTimeline and the
            // contact card rely on that.
            return supportTicketTimeline.OrderBy(v => v.Id).ThenByDescending(v => v.Id).ToList();
        }

        /// <summary>
        /// onchange handler of the editable stars. The radio value is the star number, "1" to "5",
        /// parsed to an int.
        /// </summary>
        public void SetRating(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            SupportAgentRating.RatingGiven = int.Parse(e.Value.ToString());
        }

        /// <summary>
        /// Keeps the editable stars in step with the draft rating on each render.
        /// </summary>
        private bool IsChecked(int value)
        {
            return SupportAgentRating.RatingGiven == value;
        }

        /// <summary>
        /// Compares against the first rating in the agent's list. A null anywhere in the chain
        /// leaves every star unchecked.
        /// </summary>
        private bool IsRatingChecked(int value)
        {
            return SupportTicketInfo?.AgentInfo?.SupportAgentRatings?.FirstOrDefault()?.RatingGiven == value;
        }

        /// <summary>
        /// EmployeeChosen handler. It copies only UserName, because the id arrives separately
        /// through EmployeeIdValueChanged.
        /// </summary>
        public void SetName(SupportAgentView employeeViewModel)
        {
            SelectedAgentinfo.UserName = employeeViewModel.UserName;
        }

        /// <summary>
        /// Puts the dropdown back on the stored priority and hides Update and Discard.
        /// </summary>
        public void DiscardTicketPriority()
        {
            OrginalPriorityId = TempPriorityId;
            ChangeHasOccured = false;
            StateHasChanged();
        }

        /// <summary>
        /// Refetches the ticket by RefernceNumberId and rebuilds TicketStatus, the ordered timeline
        /// and all flags from it, then asks for a render.
        /// </summary>
        public async Task RefreshTicket()
        {
            SupportTicketInfo = await supportTicketService.GetSupportTicket(RefernceNumberId);
            TicketStatus = supportTicketService.CheckTicketStatus(SupportTicketInfo);
            supportTicketTimelineOrdered = CheckTicketTimeline(SupportTicketInfo.TimeLine);
            OrginalPriorityId = SupportTicketInfo.SupportpriorityId;
            TempPriorityId = SupportTicketInfo.SupportpriorityId;
            IntializeTicketStatuses();
            StateHasChanged();
        }

        /// <summary>
        /// Opens the reply dialog on its text step with any earlier error cleared.
        /// </summary>
        public void ShowAddnewDialogeBox()
        {
            ShowAttachmentStep = false;
            ErrorMessage = string.Empty;
            ShowCreateCommentDialogeBox = true;
        }

        /// <summary>
        /// Runs on Cancel and on the dialog's OnClose. The draft comment is discarded. When the
        /// attachment step was active the comment is already saved, so the ticket is refetched to
        /// show it.
        /// </summary>
        public async Task HandleClose()
        {
            ShowCreateCommentDialogeBox = false;
            TicketComment = new SupportTicketCommentView();

            if (ShowAttachmentStep)
            {
                await RefreshTicket();
            }

            ShowAttachmentStep = false;
        }

        /// <summary>
        /// Counterpart of HandleClose for the action dialog, also used as its Skip Attachment
        /// button in the forward flow.
        /// </summary>
        public async Task HandleActionClose()
        {
            ShowActionCommentDialogeBox = false;
            TicketActionComment = new SupportTicketCommentView();

            if (ShowActionAttachmentStep)
            {
                await RefreshTicket();
            }

            ShowActionAttachmentStep = false;
        }

        /// <summary>
        /// Closes the reply dialog and refetches so the saved comment appears. ShowAttachmentStep
        /// is reset the next time ShowAddnewDialogeBox opens the dialog.
        /// </summary>
        public async Task SkipAttachment()
        {
            ShowCreateCommentDialogeBox = false;
            await RefreshTicket();
        }

        /// <summary>
        /// Sends the ticket id as extra form data with each selected file, alongside the ids
        /// already in UrlSave.
        /// </summary>
        private void OnFileSelect(SelectedEventArgs args)
        {
            args.CustomFormData = new List<dynamic> { new { ticketid = SupportTicketInfo.Id } };
        }

        /// <summary>
        /// Upload success for a reply. HandleClose refetches because the attachment step is still
        /// active, and then RefreshTicket runs once more.
        /// </summary>
        private async Task SuccessHandler(SuccessEventArgs args)
        {
            await HandleClose();
            await RefreshTicket();
        }

        /// <summary>
        /// Posts the draft rating and keeps the returned copy. It then appends that copy to the
        /// agent's list so the feedback section renders without a refetch; nothing is appended when
        /// AgentInfo is null.
        /// </summary>
        public async Task SaveRating()
        {
            SupportAgentRating = await supportTicketService.AddAgentRating(SupportAgentRating);

            SupportTicketInfo.AgentInfo?.SupportAgentRatings.Add(SupportAgentRating);

            ShowRatingsDialogBox = false;
        }

        /// <summary>
        /// Prepares the forward dialog. The comment title is a fixed localised sentence and the
        /// description is left for the user. CommentByAgent and AgentId follow the module, so a
        /// non-CRM submission carries no agent id.
        /// </summary>
        public async Task ForwardTicket()
        {
            TicketActionComment = new SupportTicketCommentView
            {
                Id = 0,
                Title = langDictionary["The Support Ticket has been Forwarded."],
                CommentByAgent = EnableAgentOperation,
                AgentId = !EnableAgentOperation ? null : SupportTicketInfo.AgentId,
                SupportTicketTimelineId = 0,
                HasAttachment = false,
                Attachments = null
            };
            // 5 makes PerformAction submit a forward and makes the dialog offer an upload
            // afterwards.
            ActionId = 5;
            ShowActionAttachmentStep = false;
            ShowActionCommentDialogeBox = true;
        }

        /// <summary>
        /// Same as ForwardTicket but for closing (7). There is no upload step for closing, so
        /// ShowActionAttachmentStep is left untouched.
        /// </summary>
        public async Task CloseTicket()
        {
            TicketActionComment = new SupportTicketCommentView
            {
                Id = 0,
                Title = langDictionary["The Support Ticket has been Closed."],
                CommentByAgent = EnableAgentOperation,
                AgentId = !EnableAgentOperation ? null : SupportTicketInfo.AgentId,
                SupportTicketTimelineId = 0,
                HasAttachment = false,
                Attachments = null
            };
            ActionId = 7;
            ShowActionCommentDialogeBox = true;
        }

        /// <summary>
        /// Submits the prepared action comment directly as a forward (5), without going through
        /// ActionId.
        /// </summary>
        public async Task ConfirmForwardTicket()
        {
            await AddTicketTimeline(5, TicketActionComment);
        }

        /// <summary>
        /// Submits the prepared action comment directly as a close (7).
        /// </summary>
        public async Task ConfirmCloseTicket()
        {
            await AddTicketTimeline(7, TicketActionComment);
        }

        /// <summary>
        /// Submit button of the action dialog. For a forward the dialog stays open, because
        /// AddTicketTimeline has switched it to the upload step. For a close it shuts after the
        /// refresh.
        /// </summary>
        public async Task PerformAction()
        {
            await AddTicketTimeline(ActionId,TicketActionComment);

            if (ActionId != 5)
            {
                ShowActionCommentDialogeBox = false;
            }
        }

        /// <summary>
        /// Upload success in the forward flow: closes the action dialog and refetches.
        /// </summary>
        private async Task ActionSuccessHandler(SuccessEventArgs args)
        {
            await HandleActionClose();
            await RefreshTicket();
        }

        /// <summary>
        /// Submit handler of the assign dialog. It records a status-3 assignment for the picked
        /// agent, closes the dialog and refetches.
        /// </summary>
        public async Task AssignTickettoAnotherAgent()
        {
            // Nothing is submitted until an agent has been picked.
            if (!SelectedAgentinfo.UserId.HasValue)
            {
                return;
            }

            // A missing name or email is sent as "N/A". The timeline and record ids are 0 for the
            // new entry.
            var assignmentRecord = new AssignmentRecordView
            {
                AgentId = SelectedAgentinfo.UserId.Value,
                AgentName = SelectedAgentinfo.UserName ?? "N/A",
                AgentEmail = SelectedAgentinfo.UserEmail ?? "N/A",
                IsTransferred = false,
                SupportTicketTimelineId = 0,
                SupportTicketid = SupportTicketInfo.Id,
                TimelineStatusId = 3,
                CreationDate = DateTime.UtcNow
            };

            // AddNewTimelineRecord already replaces SupportTicketInfo with the returned ticket.
            // RefreshTicket then fetches it again and rebuilds the timeline.
            await AddNewTimelineRecord(3, assignmentRecord);
            ShowAssignDialogBox = false;

            await RefreshTicket();
        }

        /// <summary>
        /// Assign Yourself button. It sends an assignment with AgentId 0 and the ticket's current
        /// agent name and email (or "N/A"), then refetches.
        /// </summary>
        public async Task AssignTicketAgent()
        {
            var assignmentRecord = new AssignmentRecordView
            {
                AgentId = 0,
                AgentName = SupportTicketInfo.AgentInfo?.UserName ?? "N/A",
                AgentEmail = SupportTicketInfo.AgentInfo?.UserEmail ?? "N/A",
                IsTransferred = false,
                SupportTicketTimelineId = 0,
                SupportTicketid = SupportTicketInfo.Id,
                TimelineStatusId = 3,
                CreationDate = DateTime.UtcNow
            };

            await AddNewTimelineRecord(3, assignmentRecord);
            await RefreshTicket();
        }

        /// <summary>
        /// First step of a reply. An empty or null description only sets the error message and
        /// keeps the dialog on the text step.
        /// </summary>
        public async Task SaveComment()
        {
            if (string.IsNullOrEmpty(TicketComment.Description))
            {
                ErrorMessage = langDictionary["All Fields With (*) Are Required"];
                return;
            }

            // Comment entries are status 4 with a CommentRecord. On the CRM side the ticket's
            // assigned agent is recorded as the author; otherwise AgentId is null.
            var TimeLineRecord = new SupportTicketTimelineView()
            {
                Id = 0,
                SupportTicketid = SupportTicketInfo.Id,
                TimelineStatusId = 4,
                CreationDate = DateTime.UtcNow,
                PriorityRecord = null,
                AssignmentRecord = null,
                CommentRecord = new SupportTicketCommentView()
                {
                    Id = 0,
                    Title = string.Empty,
                    Description = TicketComment.Description,
                    CommentByAgent = EnableAgentOperation,
                    AgentId = !EnableAgentOperation ? null : SupportTicketInfo.AgentId,
                    SupportTicketTimelineId = 0,
                    HasAttachment = false,
                    Attachments = null
                },
            };

            // The V2 call returns the created timeline entry, whose CommentRecord.Id is needed for
            // the upload URL.
            SupportTicketTimelineView NewTimelineRecord = await supportTicketService.AddSupportTicketTimelineV2(TimeLineRecord);
            // For example, ticket 42, company 3 and comment 99 give
            // api/SupportTickets/AddSupportAttachment/42/3/99 after ApiAddress.
            UrlSave = $"{ApiAddress}api/SupportTickets/AddSupportAttachment/{SupportTicketInfo.Id}/{authService.ActiveCompany.Id}/{NewTimelineRecord.CommentRecord.Id}";
            // Switches the open dialog to the uploader. The ticket is refetched only when the
            // dialog closes or an upload succeeds.
            ShowAttachmentStep = true;
        }

        /// <summary>
        /// Posts a status-only entry that may carry a comment; it is used for forward (5) and close
        /// (7). A forward keeps the page as it is and prepares the upload step from the new
        /// comment's id. Any other status refetches the ticket.
        /// </summary>
        public async Task AddTicketTimeline(int timelineStatusId, SupportTicketCommentView commentRecord = null)
        {
            var TimeLineRecord = new SupportTicketTimelineView()
            {
                Id = 0,
                SupportTicketid = SupportTicketInfo.Id,
                TimelineStatusId = (byte)timelineStatusId,
                CreationDate = DateTime.Now,
                AssignmentRecord = null,
                CommentRecord = commentRecord,
                PriorityRecord = null,
            };

            SupportTicketTimelineView NewTimelineRecord = await supportTicketService.AddSupportTicketTimelineV2(TimeLineRecord);

            // A forward needs commentRecord to have been sent, because
            // NewTimelineRecord.CommentRecord.Id feeds the upload URL.
            if (timelineStatusId != 5)
            {
                await RefreshTicket();
            }
            else
            {
                // Same URL shape as in SaveComment, now pointing at the forward comment.
                UrlSave = $"{ApiAddress}api/SupportTickets/AddSupportAttachment/{SupportTicketInfo.Id}/{authService.ActiveCompany.Id}/{NewTimelineRecord.CommentRecord.Id}";
                ShowActionAttachmentStep = true;
            }
        }

        /// <summary>
        /// Posts an assignment (3) or priority (8) entry. Unlike AddTicketTimeline it uses the
        /// non-V2 service call, which returns the whole updated ticket, so state is rebuilt from
        /// that reply without a separate fetch.
        /// </summary>
        private async Task AddNewTimelineRecord(int timelineStatusId, AssignmentRecordView assignmentRecord = null, PriorityRecordView priorityRecord = null)
        {
            var TimeLineRecord = new SupportTicketTimelineView()
            {
                Id = 0,
                SupportTicketid = SupportTicketInfo.Id,
                TimelineStatusId = (byte)timelineStatusId,
                CreationDate = DateTime.Now,
                AssignmentRecord = assignmentRecord,
                CommentRecord = null,
                PriorityRecord = priorityRecord
            };

            SupportTicketInfo = await supportTicketService.AddSupportTicketTimeline(TimeLineRecord);
            TicketStatus = supportTicketService.CheckTicketStatus(SupportTicketInfo);
            // Must follow the new SupportTicketInfo so that the flags and the timeline reflect the
            // added entry.
            IntializeTicketStatuses();
            StateHasChanged();
        }

        /// <summary>
        /// Update button in the info card. It records the change from TempPriorityId (old) to
        /// OrginalPriorityId (new) as a status-8 entry attributed to the ticket's agent.
        /// </summary>
        public async Task SaveTicketPriority()
        {
            var TimeLineRecord = new PriorityRecordView()
            {
                AgentId = SupportTicketInfo.AgentId,
                AgentName = SupportTicketInfo.AgentInfo?.UserName ?? string.Empty,
                SupportTicketTimelineId = 0,
                SupportTicketid = SupportTicketInfo.Id,
                OldPriorityId = TempPriorityId,
                NewPriorityId = OrginalPriorityId,
                TimelineStatusId = 8,
                Id = 0,
            };

            // The entry carries only a PriorityRecord; AddNewTimelineRecord resets both priority
            // fields from the returned ticket.
            await AddNewTimelineRecord(8, null, TimeLineRecord);

            // Copies the new priority names onto the ticket for display. When the id is not in
            // PriorityStatuses, the names are left as they were.
            var newPriorityName = PriorityStatuses.FirstOrDefault(v => v.Id == OrginalPriorityId);

            if (newPriorityName != null)
            {
                SupportTicketInfo.SupportpriorityName = newPriorityName.PriorityName;
                SupportTicketInfo.SupportpriorityForeignName = newPriorityName.ForeignPriorityName;
            }

            ChangeHasOccured = false;
            StateHasChanged();
        }

        /// <summary>
        /// Everything is wrapped in the Perm component with screen code CSUPTKT. Nothing renders
        /// until langDictionary is loaded, because every render helper indexes it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", true);
            builder.AddAttribute(2, "RedirectRoute", "/");
            builder.AddAttribute(3, "ScreenCode", "CSUPTKT");
            // The dialogs are emitted after the page on every render, and their Visible attributes
            // decide which one appears.
            builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content =>
            {
                if (langDictionary != null)
                {
                    RenderPage(content);
                    RenderTimelineDialog(content);
                    RenderCommentDialog(content);
                    RenderActionDialog(content);
                    RenderRatingDialog(content);
                    RenderAssignDialog(content);
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Fills PageTemplate's four slots: title top-left, status and assign buttons top-right,
        /// ticket actions bottom-left, and the cards as the body.
        /// </summary>
        private void RenderPage(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTemplate>(10);
            builder.AddAttribute(11, "BodyPadding", "12px");
            builder.AddAttribute(12, "TopLeft", (RenderFragment)RenderTitle);
            builder.AddAttribute(13, "TopRight", (RenderFragment)RenderHeaderActions);
            builder.AddAttribute(14, "BottomLeft", (RenderFragment)RenderTicketActions);
            builder.AddAttribute(15, "ChildContent", (RenderFragment)RenderTicketCards);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows the localised "Support Ticket" label, then "# " and the ticket's ReferenceId.
        /// </summary>
        private void RenderTitle(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h2");
            builder.AddAttribute(1, "class", "title");
            builder.AddContent(2, langDictionary["Support Ticket"]);
            builder.AddContent(3, "# ");
            builder.AddContent(4, SupportTicketInfo.ReferenceId);
            builder.CloseElement();
        }

        private void RenderHeaderActions(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex gap-3 assign-button");
            builder.AddAttribute(2, "style", "align-items: center;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "statusbar");
            builder.OpenElement(5, "span");
            // TicketStatus.Color is placed as the span's whole style attribute.
            builder.AddAttribute(6, "style", TicketStatus.Color);
            builder.AddContent(7, langDictionary["Status"]);
            builder.AddMarkupContent(8, "<span>-</span> ");
            builder.AddContent(9, langDictionary[TicketStatus.Status]);
            builder.CloseElement();
            builder.CloseElement();

            // && binds tighter than ||, so an agent may take an open ticket when nobody is
            // assigned yet, or when it was last forwarded and the agent is level 2. For example,
            // an assigned ticket with last status 5 gives true for LevelId 2 and false for a
            // level-1 agent.
            var canTakeTicket = EnableAgentOperation && !IsTicketClose && (!IsAgentAssigned || IsLastStatusTransfer && isAgentLevelLvl2);

            // Admins (LevelRoleId 2) also get Assign Agent, which only opens the assign dialog.
            if (canTakeTicket && isAgentAdmin)
            {
                AddButton(builder, 10, EventCallback.Factory.Create(this, () => { ShowAssignDialogBox = true; }), "fa-solid fa-users", "Assign Agent", isWhite: true);
            }

            if (canTakeTicket)
            {
                // Assign Yourself goes straight to AssignTicketAgent with no confirmation.
                AddButton(builder, 11, EventCallback.Factory.Create(this, AssignTicketAgent), "fa-solid fa-user", "Assign Yourself");
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Closed tickets get no action buttons at all.
        /// </summary>
        private void RenderTicketActions(RenderTreeBuilder builder)
        {
            if (IsTicketClose)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " d-flex justify-content-start gap-3");

            // CRM side: the ticket's assigned agent may reply while the ticket is not sitting in a
            // forward. Here the "id" claim must be present, whereas the owner branch below falls
            // back to "0" when it is missing.
            if (EnableAgentOperation && SupportTicketInfo.AgentId == int.Parse(User.Claims.FirstOrDefault(C => C.Type == "id").Value) && !IsLastStatusTransfer)
            {
                AddButton(builder, 2, EventCallback.Factory.Create(this, () => { ShowAddnewDialogeBox(); }), "fa-solid fa-reply", "Reply", MdButton.Colors.Green);
            }
            else if (!EnableAgentOperation && SupportTicketInfo.Userid == int.Parse(User.Claims.FirstOrDefault(C => C.Type == "id")?.Value ?? "0"))
            {
                // Owner side: the reply button shows when the ticket's comment list has entries or
                // its first comment is by an agent.
                var firstCommentByAgent = SupportTicketInfo.CommentsTimeLine?.FirstOrDefault()?.CommentRecord?.CommentByAgent ?? false;

                if (firstCommentByAgent || SupportTicketInfo.CommentsTimeLine?.Count != 0)
                {
                    AddButton(builder, 3, EventCallback.Factory.Create(this, () => { ShowAddnewDialogeBox(); }), "fa-solid fa-reply", "Reply", MdButton.Colors.Green);
                }
            }

            // Forward is offered to an agent named in any assignment entry, on a ticket that has
            // an assignment and is not yet escalated.
            if (EnableAgentOperation && IsSameAgent && !SupportTicketInfo.IsEsculated && IsAgentAssigned)
            {
                AddButton(builder, 4, EventCallback.Factory.Create(this, ForwardTicket), "fa-solid fa-share", "Forward", MdButton.Colors.Blue);
            }

            // Close needs an assignment, no pending forward and at least one comment. It is
            // offered only to the ticket's agent or its owner.
            if (IsAgentAssigned && !IsLastStatusTransfer && SupportTicketInfo.CommentsTimeLine.Count() >= 1)
            {
                var currentUserId = int.Parse(User.Claims.FirstOrDefault(C => C.Type == "id").Value);

                if (SupportTicketInfo.AgentId == currentUserId || SupportTicketInfo.Userid == currentUserId)
                {
                    AddButton(builder, 5, EventCallback.Factory.Create(this, CloseTicket), "fa-solid fa-check-circle", "Close", MdButton.Colors.White);
                }
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Three cards inside a ticket-reply-form-grid div: conversation, ticket info and contact
        /// info.
        /// </summary>
        private void RenderTicketCards(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-3");
            builder.AddAttribute(2, "style", "height: 100%");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "ticket-reply-form-grid");
            AddCard(builder, 5, "TicketCommentDetails", "fa fa-ticket", "Ticket Conversation", RenderConversation);
            AddCard(builder, 6, "TicketDetails", "fa fa-ticket", "Ticket Info", RenderTicketInfo);
            AddCard(builder, 7, "ContactDetails", "fa fa-info-circle", "Contact Info", RenderContactInfo);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Conversation card. It shows the subject with browser and OS chips, then the ticket's own
        /// description, every comment in service order, and finally the feedback block.
        /// </summary>
        private void RenderConversation(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-3");
            builder.AddAttribute(2, "style", "height: 100%");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex gap-3");
            builder.AddMarkupContent(5, "<i class=\"fa-solid fa-globe\" style=\"font-size: 2.3rem;\"></i>");
            builder.OpenElement(6, "div");
            builder.OpenElement(7, "h3");
            builder.AddAttribute(8, "class", "Subject");
            builder.AddContent(9, SupportTicketInfo.Subject);
            builder.CloseElement();
            builder.OpenElement(10, "div");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "md-chips");

            // Chips only appear for values the ticket actually carries; empty or null names are
            // skipped.
            if (!string.IsNullOrEmpty(SupportTicketInfo.BrowserName))
            {
                AddChip(builder, 13, "<i class=\"fa-solid fa-chain\" style=\"font-size: 1.2rem;\"></i>", SupportTicketInfo.BrowserName);
            }

            if (!string.IsNullOrEmpty(SupportTicketInfo.OsName))
            {
                AddChip(builder, 14, "<i class=\"fa-solid fa-desktop computer-icon\"></i>", SupportTicketInfo.OsName);
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Attachments with a CommentId of null or 0 belong to the ticket itself rather than to
            // a comment. Either such an attachment or a description makes the description block
            // appear.
            if (!string.IsNullOrEmpty(SupportTicketInfo.Description) || SupportTicketInfo.Attachments.Any(IsTicketAttachment))
            {
                builder.OpenElement(15, "section");
                builder.AddAttribute(16, "class", "d-flex flex-column comment");
                builder.OpenElement(17, "h4");
                builder.OpenElement(18, "span");
                builder.AddAttribute(19, "style", "font-weight:normal;");
                builder.AddContent(20, langDictionary["Description Provided By:"]);
                builder.CloseElement();
                builder.AddContent(21, " ");
                builder.AddContent(22, SupportTicketInfo.UserName);
                builder.CloseElement();
                builder.OpenElement(23, "h6");
                // Dated by the first timeline entry with status 1, which must exist here because
                // CreationDate is read from it directly.
                builder.AddContent(24, string.Format("{0:dd/MM/yyyy, hh:mm tt}", SupportTicketInfo.TimeLine.Where(v => v.TimelineStatusId == 1).FirstOrDefault().CreationDate));
                builder.CloseElement();
                builder.OpenElement(25, "p");
                builder.AddAttribute(26, "style", "padding: 10px 0 0 0; margin: 0;");
                builder.AddContent(27, SupportTicketInfo.Description);
                builder.CloseElement();

                if (SupportTicketInfo.Attachments.Any(IsTicketAttachment))
                {
                    // Only the first ticket-level attachment is shown, through TicketImage.
                    var link = SupportTicketInfo.Attachments.FirstOrDefault(IsTicketAttachment).AttachmentPath ?? "";
                    builder.OpenComponent<TicketImage>(28);
                    builder.AddAttribute(29, "link", link);
                    builder.CloseComponent();
                }

                builder.CloseElement();
            }

            // Every comment gets the same sequence numbers, as Blazor expects inside a loop, so
            // their order within the body must stay fixed.
            foreach (var comment in SupportTicketInfo.CommentsTimeLine)
            {
                builder.OpenElement(30, "section");
                // Entries with a title (the forward and close notes) get the action class, and
                // plain replies get the comment class.
                builder.AddAttribute(31, "class", $"d-flex flex-column {(!string.IsNullOrEmpty(comment.CommentRecord.Title) ? "action" : "comment")} ");
                builder.OpenElement(32, "h3");
                builder.AddContent(33, comment.CommentRecord.Title);
                builder.CloseElement();
                builder.OpenElement(34, "h5");
                builder.OpenElement(35, "span");
                builder.AddAttribute(36, "style", "font-weight:normal;");
                builder.AddContent(37, langDictionary["Comment Provided By"]);
                builder.CloseElement();
                builder.AddContent(38, " ");
                // Agent comments show "Agent: name (id)", and others show the ticket owner's name.
                // A null CommentByAgent counts as false.
                builder.AddContent(39, comment.CommentRecord.CommentByAgent.GetValueOrDefault()
                    ? $"{langDictionary["Agent: "]}{comment.CommentRecord.AgentName} ({comment.CommentRecord.AgentId})"
                    : SupportTicketInfo.UserName);
                builder.CloseElement();
                builder.OpenElement(40, "h6");
                builder.AddContent(41, string.Format("{0:dd/MM/yyyy, hh:mm tt}", comment.CreationDate));
                builder.CloseElement();
                builder.OpenElement(42, "p");
                builder.AddAttribute(43, "style", "padding: 10px 0 0 0; margin: 0;");
                builder.AddContent(44, comment.CommentRecord.Description);
                builder.CloseElement();

                // Attachments must be non-null here, and only the first one is displayed.
                if (comment.CommentRecord.Attachments.Count > 0)
                {
                    var link = comment.CommentRecord.Attachments.FirstOrDefault()?.AttachmentPath ?? "";
                    builder.OpenComponent<TicketImage>(45);
                    builder.AddAttribute(46, "link", link);
                    builder.CloseComponent();
                }

                builder.CloseElement();
            }

            // The feedback block appears once the agent's rating list has any entry, and it shows
            // the first one with read-only stars.
            if (SupportTicketInfo.AgentInfo?.SupportAgentRatings != null && SupportTicketInfo.AgentInfo.SupportAgentRatings.Count() >= 1)
            {
                builder.OpenElement(47, "section");
                builder.AddAttribute(48, "class", "d-flex flex-column feedback");
                builder.OpenElement(49, "h4");
                builder.AddContent(50, langDictionary["Support Ticket Feedback"]);
                builder.CloseElement();
                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "style", "display: flex; align-items: center;");
                builder.OpenElement(53, "h3");
                builder.AddContent(54, langDictionary["Rating"] + ":");
                builder.CloseElement();
                AddRatingStars(builder, 55, true);
                builder.CloseElement();

                var rating = SupportTicketInfo.AgentInfo.SupportAgentRatings.FirstOrDefault();

                if (!string.IsNullOrEmpty(rating.Feedback))
                {
                    builder.OpenElement(56, "h4");
                    builder.AddContent(57, langDictionary["Feedback"] + ":");
                    builder.CloseElement();
                    builder.OpenElement(58, "p");
                    builder.AddContent(59, rating.Feedback);
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Ticket info card. Category and type are always read-only, and priority is editable only
        /// while AlowingEditing holds.
        /// </summary>
        private void RenderTicketInfo(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-3");
            builder.OpenElement(2, "h3");
            builder.AddContent(3, SupportTicketInfo.ReferenceId);
            builder.CloseElement();

            builder.OpenElement(4, "div");
            AddLabel(builder, 5, langDictionary["Support Category"] + ":");
            // setValue and the expression bind the dropdown to the ticket's fields. The last
            // lambda picks the foreign or the normal name according to the RTL setting.
            AddDropDown(builder, 6, true, langDictionary["Please Select Category From This List."], CategoryStatuses, SupportTicketInfo.SupportCategoryId,
                value => { SupportTicketInfo.SupportCategoryId = value; }, () => SupportTicketInfo.SupportCategoryId, "SupportCategoryName",
                item => _languageHelper.IsRTL ? item.ForeignSupportCategoryName : item.SupportCategoryName);
            builder.CloseElement();

            builder.OpenElement(7, "div");
            AddLabel(builder, 8, langDictionary["Type"] + ": ");
            AddDropDown(builder, 9, true, null, TypeStatuses, SupportTicketInfo.SupportTypeId,
                value => { SupportTicketInfo.SupportTypeId = value; }, () => SupportTicketInfo.SupportTypeId, "TicketTypeName",
                item => _languageHelper.IsRTL ? item.ForeignTicketTypeName : item.TicketTypeName);
            builder.CloseElement();

            builder.OpenElement(10, "div");
            AddRequiredLabel(builder, 11, "Priority", "padding-bottom: 0.6rem;");
            // The priority dropdown binds OrginalPriorityId, leaving TempPriorityId as the stored
            // value, and reports changes to AssignPriority.
            AddDropDown(builder, 12, !AlowingEditing, langDictionary["Please Select Priority From This List."], PriorityStatuses, OrginalPriorityId,
                value => { OrginalPriorityId = value; }, () => OrginalPriorityId, "TicketTypeName",
                item => _languageHelper.IsRTL ? item.ForeignPriorityName : item.PriorityName, AssignPriority);
            builder.CloseElement();

            builder.OpenElement(13, "div");
            AddLabel(builder, 14, langDictionary["Agent Name"] + ":", null);
            builder.OpenComponent<SfTextBox>(15);
            builder.AddAttribute(16, "Readonly", true);
            // Agent name is display-only; it changes only through the assign actions.
            builder.AddAttribute(17, "Value", SupportTicketInfo?.AgentInfo?.UserName);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // The Discard and Update pair shows only for an agent with a pending change on an
            // editable ticket.
            if (AlowingEditing && EnableAgentOperation && ChangeHasOccured)
            {
                builder.OpenElement(18, "section");
                builder.AddAttribute(19, "class", "d-flex flex-column gap-3");
                AddButton(builder, 20, EventCallback.Factory.Create(this, () => { DiscardTicketPriority(); }), "fa-solid fa-times", "Discard", MdButton.Colors.Red);
                AddButton(builder, 21, EventCallback.Factory.Create(this, SaveTicketPriority), "fa-solid fa-pencil", "Update");
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Contact card. It shows the owner's name, id, email and company, plus a clickable card
        /// with the newest timeline row.
        /// </summary>
        private void RenderContactInfo(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex justify-content-center");
            builder.OpenElement(4, "h3");
            builder.AddContent(5, SupportTicketInfo.UserName);
            builder.CloseElement();
            builder.CloseElement();

            // Label and placeholder are looked up separately, so both keys must exist in the
            // dictionary.
            AddReadOnlyField(builder, 6, langDictionary["User Id"], langDictionary["User Id"], SupportTicketInfo.Userid.ToString());
            AddReadOnlyField(builder, 7, langDictionary["Email Address"] + ":", langDictionary["User Email"], SupportTicketInfo.UserEmail);
            AddReadOnlyField(builder, 8, langDictionary["Company Name"] + ":", langDictionary["Company Name"], SupportTicketInfo.CompanyName);

            builder.OpenElement(9, "div");
            AddLabel(builder, 10, langDictionary["Timeline"] + ":");
            builder.OpenComponent<SfCard>(11);
            builder.AddAttribute(12, "ID", "ContactDetails");
            // Clicking the timeline card opens the full timeline dialog.
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { ShowTimelineDialogBox = true; }));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<CardContent>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
                {
                    // The last row of the Id-sorted list is the newest entry. With an empty list
                    // the date and note render empty.
                    var latest = supportTicketTimelineOrdered.LastOrDefault();
                    content.OpenElement(0, "div");
                    content.AddAttribute(1, "class", "d-flex justify-content-center");
                    content.AddMarkupContent(2, "<div><i class=\"fa fa-clock\" aria-hidden=\"true\"></i></div>");
                    content.OpenElement(3, "div");
                    content.OpenElement(4, "h5");
                    content.AddAttribute(5, "class", "timeline__title");
                    content.AddContent(6, string.Format("{0:dd/MM/yyyy, hh:mm tt}", latest?.CreationDate));
                    content.CloseElement();
                    content.OpenElement(7, "h5");
                    content.AddAttribute(8, "class", "timeline__title");
                    content.AddContent(9, latest?.Note);
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Timeline dialog: fixed size, not draggable, and closed by a single Close button instead
        /// of a footer template.
        /// </summary>
        private void RenderTimelineDialog(RenderTreeBuilder builder)
        {
            AddDialog(builder, 20, "ReferenceNumber", "30%", "40%", false, ShowTimelineDialogBox, value => { ShowTimelineDialogBox = value; }, dialog =>
            {
                AddDialogTemplates(dialog, 0, Text("Support Ticket Timeline"), RenderTimeline, null);
                dialog.OpenComponent<DialogButtons>(1);
                dialog.AddAttribute(2, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(0);
                    buttons.AddAttribute(1, "IsPrimary", true);
                    buttons.AddAttribute(2, "Content", "Close");
                    buttons.AddAttribute(3, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { ShowTimelineDialogBox = false; }));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            });
        }

        /// <summary>
        /// The header shows the current status and the newest row, and the list then runs from the
        /// second-newest back to the oldest. For example, with 4 rows, row 3 is in the header and
        /// the list shows rows 2, 1 and 0.
        /// </summary>
        private void RenderTimeline(RenderTreeBuilder builder)
        {
            var latest = supportTicketTimelineOrdered.LastOrDefault();

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "timeline");
            builder.OpenElement(2, "div");
            // RTL mode swaps in the _AR class variants for header, title and list.
            builder.AddAttribute(3, "class", _languageHelper.IsRTL ? "timeline__header_AR" : "timeline__header");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "timeline__live");
            builder.AddMarkupContent(6, "<div class=\"timeline__marker timeline__marker--live\"></div>");
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "style", TicketStatus.Color);
            builder.AddContent(9, langDictionary["Status"]);
            builder.AddMarkupContent(10, "<span>:</span> ");
            builder.AddContent(11, langDictionary[TicketStatus.Status]);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(12, "h3");
            builder.AddAttribute(13, "class", " " + (_languageHelper.IsRTL ? "timeline__title_AR" : "timeline__title"));
            builder.AddContent(14, string.Format("{0:dd/MM/yyyy, hh:mm tt}", latest?.CreationDate));
            builder.AddContent(15, " - ");
            builder.AddContent(16, latest?.Note);
            builder.CloseElement();
            builder.CloseElement();

            // With a single row there is nothing to list below the header.
            if (supportTicketTimelineOrdered.Count >= 2)
            {
                builder.OpenElement(17, "ol");
                builder.AddAttribute(18, "class", _languageHelper.IsRTL ? "timeline__list_AR" : "timeline__list");

                for (var index = supportTicketTimelineOrdered.Count - 2; index >= 0; index--)
                {
                    var record = supportTicketTimelineOrdered[index];
                    builder.OpenElement(19, "li");
                    builder.AddMarkupContent(20, "<div class=\"timeline__marker\"></div>");
                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "timeline__timestamp");
                    builder.AddContent(23, $"{record.CreationDate:dd/MM/yyyy, hh:mm tt}");
                    builder.CloseElement();
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "timeline__body");
                    builder.AddContent(26, record.Note);
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Reply dialog with two steps driven by ShowAttachmentStep. The first is the description
        /// form with Submit and Cancel; the second is the uploader with Skip Attachment.
        /// </summary>
        private void RenderCommentDialog(RenderTreeBuilder builder)
        {
            AddDialog(builder, 21, "CreateComment", "500", "45%", true, ShowCreateCommentDialogeBox, value => { ShowCreateCommentDialogeBox = value; }, dialog =>
            {
                // OnClose also routes to HandleClose, so closing with the icon cleans up and
                // refetches the same way as Cancel.
                dialog.OpenComponent<DialogEvents>(0);
                dialog.AddAttribute(1, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, HandleClose));
                dialog.CloseComponent();
                AddDialogTemplates(dialog, 2, Text("Add New Ticket Comment"), content =>
                {
                    content.OpenElement(0, "section");
                    content.AddAttribute(1, "class", "d-flex flex-column");
                    AddTitle(content, 2, "h3", "Our integrated team is here to support you all day.");
                    AddTitle(content, 3, "h5", "Please enter you comment through medium of this form.");
                    content.CloseElement();

                    content.OpenElement(4, "section");
                    content.AddAttribute(5, "class", "d-flex flex-column gap-3");
                    content.AddAttribute(6, "style", "margin-top: 2rem;");
                    AddErrorMessage(content, 7);

                    // The uploader is shown only after SaveComment, by which point UrlSave already
                    // names the new comment.
                    if (!ShowAttachmentStep)
                    {
                        AddDescriptionField(content, 8, TicketComment);
                        AddAttachmentNote(content, 9);
                    }
                    else
                    {
                        AddAttachmentUploader(content, 10, SuccessHandler);
                    }

                    content.CloseElement();
                }, Footer(footer =>
                {
                    // The footer uses row-reverse, so the first button added (Submit) ends up
                    // rightmost.
                    if (!ShowAttachmentStep)
                    {
                        AddButton(footer, 3, EventCallback.Factory.Create(this, SaveComment), "fa-solid fa-save", "Submit");
                        AddButton(footer, 4, EventCallback.Factory.Create(this, HandleClose), "fa-solid fa-times", "Cancel", isWhite: true);
                    }
                    else
                    {
                        AddButton(footer, 5, EventCallback.Factory.Create(this, SkipAttachment), "fa-solid fa-fast-forward", "Skip Attachment", isWhite: true);
                    }
                }));
            });
        }

        /// <summary>
        /// Action dialog shared by forward and close. ActionId picks the header word and whether an
        /// upload step exists.
        /// </summary>
        private void RenderActionDialog(RenderTreeBuilder builder)
        {
            AddDialog(builder, 22, "CreateActionComment", "500", "36%", true, ShowActionCommentDialogeBox, value => { ShowActionCommentDialogeBox = value; }, dialog =>
            {
                dialog.OpenComponent<DialogEvents>(0);
                // Closing here only hides the dialog. The draft TicketActionComment is kept until
                // HandleActionClose, ForwardTicket or CloseTicket replaces it.
                dialog.AddAttribute(1, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, () => { ShowActionCommentDialogeBox = false; }));
                dialog.CloseComponent();
                AddDialogTemplates(dialog, 2, header =>
                {
                    header.AddContent(0, langDictionary["Confirm Ticket Action"]);
                    header.AddContent(1, " - ");
                    header.AddContent(2, ActionId == 5 ? langDictionary["Forward"] : langDictionary["Close"]);
                }, content =>
                {
                    content.OpenElement(0, "section");
                    content.AddAttribute(1, "class", "d-flex flex-column");
                    AddTitle(content, 2, "h3", "Our integrated team is here to support you all day.");
                    content.CloseElement();

                    content.OpenElement(3, "section");
                    content.AddAttribute(4, "class", "d-flex flex-column gap-3");
                    AddErrorMessage(content, 5);

                    // Only a forward moves to the uploader, once AddTicketTimeline has set
                    // ShowActionAttachmentStep.
                    if (ActionId == 5 && ShowActionAttachmentStep)
                    {
                        AddAttachmentUploader(content, 6, ActionSuccessHandler);
                    }
                    else
                    {
                        // Description edits go straight into TicketActionComment, whose title was
                        // already set by ForwardTicket or CloseTicket.
                        AddDescriptionField(content, 7, TicketActionComment);

                        if (ActionId == 5)
                        {
                            AddAttachmentNote(content, 8);
                        }
                    }

                    content.CloseElement();
                }, Footer(footer =>
                {
                    if (ActionId == 5 && ShowActionAttachmentStep)
                    {
                        // Skip Attachment here calls HandleActionClose, which refetches because
                        // the attachment step is active.
                        AddButton(footer, 3, EventCallback.Factory.Create(this, HandleActionClose), "fa-solid fa-fast-forward", "Skip Attachment", isWhite: true);
                    }
                    else
                    {
                        AddButton(footer, 4, EventCallback.Factory.Create(this, PerformAction), "fa-solid fa-save", "Submit");
                        AddButton(footer, 5, EventCallback.Factory.Create(this, () => { ShowActionCommentDialogeBox = false; }), "fa-solid fa-times", "Cancel", isWhite: true);
                    }
                }));
            });
        }

        /// <summary>
        /// Rating dialog: editable stars bound to SupportAgentRating, a feedback box capped at 200
        /// characters, and Submit wired to SaveRating.
        /// </summary>
        private void RenderRatingDialog(RenderTreeBuilder builder)
        {
            AddDialog(builder, 23, "EnlargedImage", "300px", "300px", false, ShowRatingsDialogBox, value => { ShowRatingsDialogBox = value; }, dialog =>
            {
                AddDialogTemplates(dialog, 0, Text("Agent Rating"), content =>
                {
                    content.OpenElement(0, "section");
                    content.AddAttribute(1, "class", "d-flex flex-column");
                    AddTitle(content, 2, "h4", "We kindly request you to share your overall experience with us.");
                    content.CloseElement();

                    content.OpenElement(3, "div");
                    content.AddAttribute(4, "style", "display: flex; justify-content: space-between; align-items: center;");
                    content.OpenElement(5, "h3");
                    content.AddContent(6, langDictionary["Rating"]);
                    content.AddContent(7, ": ");
                    content.OpenElement(8, "Span");
                    content.AddAttribute(9, "style", "Color:red;");
                    content.AddContent(10, "*");
                    content.CloseElement();
                    content.CloseElement();
                    AddRatingStars(content, 11, false);
                    content.CloseElement();

                    content.OpenElement(12, "h4");
                    content.AddContent(13, langDictionary["Feedback"] + ":");
                    content.CloseElement();
                    content.OpenComponent<MdTextBox>(14);
                    content.AddAttribute(15, "Multiline", true);
                    content.AddAttribute(16, "MaxLength", 200);
                    content.AddAttribute(17, "Value", SupportAgentRating.Feedback);
                    // Feedback is written straight into the draft rating, so Cancel keeps the text
                    // for the next opening.
                    content.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { SupportAgentRating.Feedback = value; }));
                    content.CloseComponent();
                }, Footer(footer =>
                {
                    AddButton(footer, 3, EventCallback.Factory.Create(this, SaveRating), "fa-solid fa-save", "Submit");
                    AddButton(footer, 4, EventCallback.Factory.Create(this, () => { ShowRatingsDialogBox = false; }), "fa-solid fa-times", "Cancel", isWhite: true);
                }));
            });
        }

        /// <summary>
        /// Assign dialog. SearchAgents fills SelectedAgentinfo, and Submit calls
        /// AssignTickettoAnotherAgent, which ignores the click until an agent id is set.
        /// </summary>
        private void RenderAssignDialog(RenderTreeBuilder builder)
        {
            AddDialog(builder, 24, "AssignAgent", "500px", "300px", false, ShowAssignDialogBox, value => { ShowAssignDialogBox = value; }, dialog =>
            {
                AddDialogTemplates(dialog, 0, Text("Assign Agent"), content =>
                {
                    content.OpenElement(0, "section");
                    content.AddAttribute(1, "class", "d-flex flex-column");
                    content.AddAttribute(2, "style", "margin-bottom: 1rem;");
                    AddTitle(content, 3, "h4", "Through this portal, you have the capability to assign this ticket to your team.");
                    content.CloseElement();

                    content.OpenElement(4, "h4");
                    content.AddContent(5, langDictionary["Agent List"] + ":");
                    content.CloseElement();
                    content.OpenComponent<SearchAgents>(6);
                    content.AddAttribute(7, "Placeholder", langDictionary["Please Select Agent From This List."]);
                    content.AddAttribute(8, "EmployeeChosen", EventCallback.Factory.Create<SupportAgentView>(this, SetName));
                    // Feeding the current UserId back keeps the picker's selection across
                    // re-renders.
                    content.AddAttribute(9, "EmployeeIdValue", SelectedAgentinfo.UserId);
                    content.AddAttribute(10, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => { SelectedAgentinfo.UserId = value; }));
                    content.CloseComponent();
                }, Footer(footer =>
                {
                    AddButton(footer, 3, EventCallback.Factory.Create(this, AssignTickettoAnotherAgent), "fa-solid fa-save", "Submit");
                    AddButton(footer, 4, EventCallback.Factory.Create(this, () => { ShowAssignDialogBox = false; }), "fa-solid fa-times", "Cancel", isWhite: true);
                }));
            });
        }

        /// <summary>
        /// Ticket-level attachment test used by the description block: the attachment has no
        /// comment id, or comment id 0.
        /// </summary>
        private static bool IsTicketAttachment(AttachmentView attachment)
        {
            return attachment.CommentId == null || attachment.CommentId == 0;
        }

        /// <summary>
        /// Looks up the key in langDictionary when the fragment renders, not when it is created.
        /// The key must exist, because the Dictionary indexer throws KeyNotFoundException for a
        /// missing key.
        /// </summary>
        private RenderFragment Text(string key) => builder => builder.AddContent(0, langDictionary[key]);

        /// <summary>
        /// Wraps footer buttons in a row-reverse flex div, so buttons appear right to left in the
        /// order they are added.
        /// </summary>
        private RenderFragment Footer(Action<RenderTreeBuilder> buttons) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex gap-3");
            builder.AddAttribute(2, "style", "flex-direction: row-reverse;");
            buttons(builder);
            builder.CloseElement();
        };

        /// <summary>
        /// Button label is a dictionary key rendered through Text. Optional attributes are skipped
        /// but keep their fixed sequence numbers.
        /// </summary>
        private void AddButton(RenderTreeBuilder builder, int sequence, EventCallback onClick, string iconClass, string textKey, MdButton.Colors? color = null, bool isWhite = false)
        {
            // Each helper opens a region at the caller's sequence number, so the numbers inside
            // start again at 0 and cannot clash with the caller's.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MdButton>(0);
            builder.AddAttribute(1, "OnClick", onClick);

            if (color.HasValue)
            {
                builder.AddAttribute(2, "Color", color.Value);
            }

            if (isWhite)
            {
                builder.AddAttribute(3, "IsWhite", true);
            }

            builder.AddAttribute(4, "IconClass", iconClass);
            builder.AddAttribute(5, "ChildContent", Text(textKey));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Card with an icon and a localised title in its header and the given fragment as its
        /// body. id becomes the SfCard ID.
        /// </summary>
        private void AddCard(RenderTreeBuilder builder, int sequence, string id, string iconClass, string titleKey, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "grid-item");
            builder.OpenComponent<SfCard>(2);
            builder.AddAttribute(3, "ID", id);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<CardHeader>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(header =>
                {
                    // iconClass is inserted into raw markup, so only fixed class strings from this
                    // component are passed in.
                    header.AddMarkupContent(0, $"<i class=\"{iconClass}\" aria-hidden=\"true\" style=\"padding: 0 5px;\"></i> ");
                    header.OpenElement(1, "h5");
                    header.AddContent(2, langDictionary[titleKey]);
                    header.CloseElement();
                }));
                card.CloseComponent();
                card.OpenComponent<CardContent>(2);
                card.AddAttribute(3, "ChildContent", content);
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// iconMarkup is inserted as raw markup, while text goes through AddContent and is rendered
        /// as plain text.
        /// </summary>
        private void AddChip(RenderTreeBuilder builder, int sequence, string iconMarkup, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "md-chip md-chip-raised");
            builder.AddMarkupContent(2, $"<div class=\"md-chip-icon\">{iconMarkup}</div>");
            builder.AddContent(3, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Text is used as given, so callers localise it first. The default style adds bottom
        /// padding, and passing null leaves the style attribute off.
        /// </summary>
        private void AddLabel(RenderTreeBuilder builder, int sequence, string text, string style = "padding-bottom: 0.6rem;")
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", "form-field-title");

            if (style != null)
            {
                builder.AddAttribute(2, "style", style);
            }

            builder.AddContent(3, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Unlike AddLabel, it takes a dictionary key and appends ": " and a red asterisk.
        /// </summary>
        private void AddRequiredLabel(RenderTreeBuilder builder, int sequence, string labelKey, string style = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", "form-field-title");

            if (style != null)
            {
                builder.AddAttribute(2, "style", style);
            }

            builder.AddContent(3, langDictionary[labelKey]);
            builder.AddContent(4, ": ");
            builder.OpenElement(5, "Span");
            builder.AddAttribute(6, "style", "Color:red;");
            builder.AddContent(7, "*");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Labelled read-only SfTextBox. The label and placeholder are already localised by the
        /// caller.
        /// </summary>
        private void AddReadOnlyField(RenderTreeBuilder builder, int sequence, string label, string placeholder, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            AddLabel(builder, 1, label);
            builder.OpenComponent<SfTextBox>(2);
            builder.AddAttribute(3, "Placeholder", placeholder);
            builder.AddAttribute(4, "Readonly", true);
            builder.AddAttribute(5, "Value", value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Generic byte-valued SfDropDownList. Value, ValueChanged and ValueExpression form a
        /// two-way binding through setValue, and onValueChange, when given, is also hooked up as a
        /// ValueChange event. Both the list items and the selected value are drawn by itemText, so
        /// the display text follows the caller's language choice.
        /// </summary>
        private void AddDropDown<TItem>(RenderTreeBuilder builder, int sequence, bool readOnly, string placeholder, IEnumerable<TItem> dataSource, byte value,
            Action<byte> setValue, Expression<Func<byte>> valueExpression, string textField, Func<TItem, string> itemText,
            Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, TItem>> onValueChange = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDownList<byte, TItem>>(0);
            builder.AddAttribute(1, "Readonly", readOnly);
            builder.AddAttribute(2, "AllowFiltering", true);
            builder.AddAttribute(3, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);

            if (placeholder != null)
            {
                builder.AddAttribute(4, "Placeholder", placeholder);
            }

            builder.AddAttribute(5, "DataSource", dataSource);
            builder.AddAttribute(6, "Value", value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<byte>(this, setValue));
            builder.AddAttribute(8, "ValueExpression", valueExpression);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<DropDownListFieldSettings>(0);
                settings.AddAttribute(1, "Value", "Id");
                settings.AddAttribute(2, "Text", textField);
                settings.CloseComponent();

                // Without onValueChange, no DropDownListEvents component is emitted at all.
                if (onValueChange != null)
                {
                    settings.OpenComponent<DropDownListEvents<byte, TItem>>(3);
                    settings.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, TItem>>(this, onValueChange));
                    settings.CloseComponent();
                }

                settings.OpenComponent<DropDownListTemplates<TItem>>(5);
                settings.AddAttribute(6, "ItemTemplate", (RenderFragment<TItem>)(item => text => text.AddContent(0, itemText(item))));
                settings.AddAttribute(7, "ValueTemplate", (RenderFragment<TItem>)(item => text => text.AddContent(0, itemText(item))));
                settings.CloseComponent();
                settings.OpenComponent<DropDownListFieldSettings>(8);
                settings.AddAttribute(9, "Text", "Id");
                settings.AddAttribute(10, "Value", "Id");
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Modal SfDialog whose VisibleChanged writes back through setVisible, keeping the caller's
        /// Show flag in step when the dialog closes itself.
        /// </summary>
        private void AddDialog(RenderTreeBuilder builder, int sequence, string id, string width, string height, bool allowDragging, bool visible, Action<bool> setVisible, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "ID", id);
            builder.AddAttribute(2, "IsModal", true);

            if (allowDragging)
            {
                builder.AddAttribute(3, "AllowDragging", true);
            }

            builder.AddAttribute(4, "ShowCloseIcon", true);
            builder.AddAttribute(5, "Width", width);
            builder.AddAttribute(6, "Height", height);
            builder.AddAttribute(7, "Visible", visible);
            builder.AddAttribute(8, "VisibleChanged", EventCallback.Factory.Create<bool>(this, setVisible));
            builder.AddAttribute(9, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// footer may be null, as the timeline dialog passes it, in which case no FooterTemplate is
        /// set.
        /// </summary>
        private void AddDialogTemplates(RenderTreeBuilder builder, int sequence, RenderFragment header, RenderFragment content, RenderFragment footer)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DialogTemplates>(0);
            builder.AddAttribute(1, "Header", header);
            builder.AddAttribute(2, "Content", content);

            if (footer != null)
            {
                builder.AddAttribute(3, "FooterTemplate", footer);
            }

            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Heading of the given tag holding the localised text for textKey.
        /// </summary>
        private void AddTitle(RenderTreeBuilder builder, int sequence, string tag, string textKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " d-flex justify-content-start");
            builder.OpenElement(2, tag);
            builder.AddAttribute(3, "class", "title");
            builder.AddContent(4, langDictionary[textKey]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows ErrorMessage in red. An empty message renders an empty heading.
        /// </summary>
        private void AddErrorMessage(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "text-align: center;color: red;");
            builder.OpenElement(2, "h4");
            builder.AddContent(3, ErrorMessage);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Binds to whichever comment object is passed, so the same field edits TicketComment in
        /// the reply dialog and TicketActionComment in the action dialog.
        /// </summary>
        private void AddDescriptionField(RenderTreeBuilder builder, int sequence, SupportTicketCommentView comment)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            AddRequiredLabel(builder, 1, "Description");
            builder.OpenComponent<SfTextBox>(2);
            builder.AddAttribute(3, "Placeholder", langDictionary["Please Write Description Here"]);
            builder.AddAttribute(4, "Readonly", false);
            builder.AddAttribute(5, "Multiline", true);
            builder.AddAttribute(6, "Value", comment.Description);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { comment.Description = value; }));
            builder.AddAttribute(8, "ValueExpression", (Expression<Func<string>>)(() => comment.Description));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void AddAttachmentNote(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", "form-field-title");
            builder.AddContent(2, langDictionary["Please attach any necessary attachments after submitting this form, if applicable."]);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Image-only, single-file uploader that starts uploading as soon as a file is picked.
        /// </summary>
        private void AddAttachmentUploader(RenderTreeBuilder builder, int sequence, Func<SuccessEventArgs, Task> onSuccess)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "label");
            builder.AddAttribute(2, "class", "form-field-title");
            builder.AddContent(3, langDictionary["Please Upload Attachment (If Any)"]);
            builder.AddContent(4, ":");
            builder.CloseElement();
            builder.OpenComponent<SfUploader>(5);
            builder.AddAttribute(6, "ID", "image");
            builder.AddAttribute(7, "AutoUpload", true);
            builder.AddAttribute(8, "AllowedExtensions", ".gif, gif, .jpg, jpg, .jpeg, jpeg, .png, png");
            builder.AddAttribute(9, "AllowMultiple", false);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(uploader =>
            {
                uploader.OpenComponent<UploaderAsyncSettings>(0);
                // SaveUrl is read from UrlSave on each render, so UrlSave must hold the saved
                // comment's ids before the uploader renders.
                uploader.AddAttribute(1, "SaveUrl", UrlSave);
                uploader.AddAttribute(2, "ChunkSize", 500000d);
                uploader.CloseComponent();
                uploader.OpenComponent<UploaderEvents>(3);
                // onSuccess decides the follow-up: SuccessHandler for replies and
                // ActionSuccessHandler for forwards.
                uploader.AddAttribute(4, "Success", EventCallback.Factory.Create<SuccessEventArgs>(this, onSuccess));
                uploader.AddAttribute(5, "FileSelected", EventCallback.Factory.Create<SelectedEventArgs>(this, OnFileSelect));
                uploader.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Five radio inputs sharing the name "rate", written from 5 down to 1, each followed by
        /// its label.
        /// </summary>
        private void AddRatingStars(RenderTreeBuilder builder, int sequence, bool readOnly)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "rate");

            for (var star = 5; star >= 1; star--)
            {
                builder.OpenElement(2, "input");
                builder.AddAttribute(3, "type", "radio");
                builder.AddAttribute(4, "id", $"star{star}");
                builder.AddAttribute(5, "name", "rate");
                builder.AddAttribute(6, "value", star.ToString());

                // Read-only stars are disabled and checked from the saved rating. Editable stars
                // call SetRating and reflect the draft.
                if (readOnly)
                {
                    builder.AddAttribute(7, "disabled");
                    builder.AddAttribute(8, "checked", IsRatingChecked(star));
                }
                else
                {
                    builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, SetRating));
                    builder.AddAttribute(10, "checked", IsChecked(star));
                }

                builder.CloseElement();
                builder.AddMarkupContent(11, $"<label for=\"star{star}\" title=\"text\"></label>");
            }

            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
