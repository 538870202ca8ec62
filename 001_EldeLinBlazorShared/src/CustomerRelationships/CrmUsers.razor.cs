/*
 * Lists help and support agents in a paged, server-backed grid drawn in code, and lets permitted
 * users add or edit them in one modal dialog. Initialization loads level and role lookups, then a
 * localized string dictionary; no page body is drawn until that dictionary exists. The filter card
 * sets SelectedAgentFilter and SelectedAgentFilterValue, the last two GridUrl segments, and
 * Retrieve refreshes the grid so its adaptor fetches again. In the dialog, AgentsExsists picks add
 * mode, which validates Agentinfo and calls AddSupportAgent, or edit mode, which calls
 * UpdateSupportAgent; both then close the dialog, refresh the grid and show a toast.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.CRMServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;
using System.Security.Claims;
using EldeLin.Blazor.Shared.ViewModels;
using DropDownFilterType = Syncfusion.Blazor.DropDowns.FilterType;
using GridTextAlign = Syncfusion.Blazor.Grids.TextAlign;

namespace EldeLin.Blazor.Shared.CustomerRelationships;

/// <summary>
/// Requires an authenticated user. The Perm wrapper in BuildRenderTree then decides, by permission
/// key, whether the Add and Edit controls are drawn.
/// </summary>
[Authorize]
[Layout(typeof(CRLayout))]
[Route("/CRM/Agents")]
public class CrmUsers : ComponentBase
{
    [CascadingParameter] protected Task<AuthenticationState> AuthStat { get; set; } = Task.FromResult<AuthenticationState>(null);
    [Inject] public CRMAgentsService CrmAgentService { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    /// <summary>
    /// Localized strings, looked up by their English text. This is null until OnInitializedAsync
    /// loads it. RenderPage draws nothing before then, because most render helpers index it
    /// directly.
    /// </summary>
    public Dictionary<string, string> langDictionary { get; set; }
    [Inject] public IToastService toastService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public SupportTicketService supportTicketService { get; set; }
    /// <summary>
    /// Options of the top filter drop-down. AssignFilter maps Id 2 to the level picker, 3 to the
    /// role picker and 4 to the agent search; Id 1 shows no extra picker. The chosen Id is also the
    /// first filter segment of GridUrl.
    /// </summary>
    private List<AgentFilter> AgentFilterList = new List<AgentFilter>
    {
        new AgentFilter
        {
            Id = 1,
            Description = "All Agents",
        },
        new AgentFilter
        {
            Id = 2,
            Description = "Filter By Level",
        },
        new AgentFilter
        {
            Id = 3,
            Description = "Filter By Role",
        },
        new AgentFilter
        {
            Id = 4,
            Description = "Search Agent",
        }
    };
    /// <summary>
    /// Data address for the grid adaptor, rebuilt on every read from the two filter values.
    /// Example: filter 3 with role id 2 gives api/SupportTickets/GetAllSupportAgents/3/2, and the
    /// defaults give .../1/1. It is passed to CustomAdapterV2 while rendering, so a changed filter
    /// takes effect after the next render and grid refresh.
    /// </summary>
    public string GridUrl => $"api/SupportTickets/GetAllSupportAgents/{SelectedAgentFilter}/{SelectedAgentFilterValue}";
    public ClaimsPrincipal User { get; set; } = new ClaimsPrincipal();
    /// <summary>
    /// Captured by AddComponentReferenceCapture in RenderAgentsGrid. It stays null until the grid
    /// has been rendered, and the grid in turn is only drawn once langDictionary is loaded.
    /// </summary>
    public SfGrid<SupportAgentView> ReportGrid { get; set; }
    /// <summary>
    /// Shown in red at the top of the dialog body. It is cleared whenever the dialog opens, closes
    /// or a save succeeds.
    /// </summary>
    public string ErrorMessage { get; set; } = string.Empty;
    public bool ShowAddNewAgentDialogBox { get; set; } = false;
    /// <summary>
    /// Dialog mode switch: false for adding a new agent, true for editing an existing row. It
    /// selects the header and body texts, the name field, whether the deactivate checkbox appears,
    /// and which footer button calls which save method.
    /// </summary>
    public bool AgentsExsists { get; set; } = false;
    public bool ShowDeleteConfirmationdialogBox { get; set; } = false;
    public List<LevelLookUpView> AgentsLevelLookup { get; set; } = new();
    public List<LevelRoleLookUpView> AgentsLevelRoleLookup { get; set; } = new();
    /// <summary>
    /// Visibility flags for the extra filter pickers. AssignFilter derives all three together from
    /// SelectedAgentFilter, so at most one of them is true.
    /// </summary>
    public bool FilterByLevel { get; set; }
    public bool FilterByRole { get; set; }
    public bool SearchAgent { get; set; }
    /// <summary>
    /// Agent chosen in the filter's search picker. For filter 4, Retrieve is offered only once this
    /// has a value, and AssignFilter clears it on every filter change.
    /// </summary>
    public int? AgentId { get; set; }
    /// <summary>
    /// Model bound by the add/edit dialog. SetName, SetNameFilter, AssignAgentLevel and
    /// AssignAgentRole write into it, and HandleClose replaces it with a fresh object.
    /// </summary>
    public SupportAgentView Agentinfo { get; set; } = new();
    public SupportAgentView TempAgentInfo { get; set; } = new();
    /// <summary>
    /// The two values that end GridUrl. SelectedAgentFilter is an AgentFilterList Id.
    /// SelectedAgentFilterValue is a level id, role id or user id depending on that filter, and 1
    /// otherwise.
    /// </summary>
    public int SelectedAgentFilter { get; set; } = 1;
    public int SelectedAgentFilterValue { get; set; } = 1;
    /// <summary>
    /// Values bound to the filter card's level and role pickers, kept apart from
    /// SelectedAgentFilterValue. AssignFilter resets both to 1.
    /// </summary>
    public byte FilterByLevelValue { get; set; } = 1;
    public byte FilterByRoleValue { get; set; } = 1;

    /// <summary>
    /// Loads in a fixed order: the user, the level and role lookups, a grid refresh, then the
    /// dictionary. The dictionary comes last, and RenderPage waits for it, so the page body is
    /// first drawn with both lookups already filled.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        User = (await AuthStat).User;
        // The lookups feed the level and role pickers in both the filter card and the dialog.
        // SaveUserInfo also takes the Min and Max of their ids.
        AgentsLevelLookup = await CrmAgentService.GetLevelLookUp();
        AgentsLevelRoleLookup = await CrmAgentService.GetLevelRoleLookUp();

        // Any exception from the grid refresh is caught and dropped, so loading still goes on to
        // the dictionary.
        try
        {
            if (ReportGrid != null)
            {
                await ReportGrid.Refresh();
            }

            await ReportGrid.Refresh();
        }
        catch (Exception e)
        {
        }

        // Every localized label reads from the dictionary loaded here. Once it is non-null,
        // RenderPage starts drawing the page.
        langDictionary = await dictionaryService.GetDictionary(316);
    }

    /// <summary>
    /// Returns the CSS class for star position index (0 to 4), given an average rating. Positions
    /// below the whole part are full, and the position equal to it is half when the fraction is at
    /// least 0.5; the rest are empty. Example: 3.6 gives wholePart 3 and a half star, so indexes
    /// 0-2 are full, 3 is half and 4 is empty. 3.4 gives 0-2 full and 3-4 empty. The classes match
    /// the .star, .full, .half and .empty rules in PageStyle.
    /// </summary>
    private string GetStarClass(int index, double StarsGiven)
    {
        // The cast truncates toward zero. Averages from CalculateRating are never negative, so
        // this is the floor.
        int wholePart = (int)StarsGiven;
        bool hasHalfStar = (StarsGiven - wholePart) >= 0.5;

        if (index < wholePart)
        {
            return "star full"; // Full star
        }
        else if (index == wholePart && hasHalfStar)
        {
            return "star half"; // Half star
        }
        else
        {
            return "star empty"; // Empty star
        }
    }

    /// <summary>
    /// Handler of the Retrieve button. It changes no filter state itself; refreshing the grid makes
    /// it fetch again through the adaptor, which was rendered with the current GridUrl.
    /// </summary>
    public async Task Search()
    {
        try
        {
            if (ReportGrid != null)
            {
                await ReportGrid.Refresh();
            }

            await ReportGrid.Refresh();
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// ValueChange handler of the top filter drop-down. Every change resets the sub-filter values
    /// to 1 and clears the searched agent, so a value picked under one filter never reaches the URL
    /// of another. It then raises exactly one picker flag for ids 2 to 4, and none for id 1.
    /// </summary>
    public void AssignFilter(ChangeEventArgs<int, AgentFilter> args)
    {
        SelectedAgentFilter = args.Value;

        FilterByRoleValue = 1;
        FilterByLevelValue = 1;
        SelectedAgentFilterValue = 1;
        AgentId = null;

        FilterByLevel = SelectedAgentFilter == 2;
        FilterByRole = SelectedAgentFilter == 3;
        SearchAgent = SelectedAgentFilter == 4;
    }

    /// <summary>
    /// Opens the dialog in whatever mode AgentsExsists already holds. HandleClose is what puts it
    /// back to add mode after an edit.
    /// </summary>
    public void ShowAddnewDialogeBox()
    {
        ErrorMessage = string.Empty;
        ShowAddNewAgentDialogBox = true;
    }

    /// <summary>
    /// Runs on the Cancel button and on the dialog's OnClose event. It returns the dialog to add
    /// mode with an empty model, so the next Add New Agent starts clean after an edit.
    /// </summary>
    public void HandleClose()
    {
        ShowAddNewAgentDialogBox = false;
        Agentinfo = new SupportAgentView();
        AgentsExsists = false;
        ErrorMessage = string.Empty;
    }

    /// <summary>
    /// EmployeeChosen handler of the filter's search picker. The chosen user id becomes
    /// SelectedAgentFilterValue, the last GridUrl segment for filter 4. It also copies the email
    /// and name into Agentinfo, the dialog model.
    /// </summary>
    public void SetNameFilter(UserDto employeeViewModel)
    {
        SelectedAgentFilterValue = employeeViewModel.Id;
        Agentinfo.UserEmail = employeeViewModel.Email;
        Agentinfo.UserName = employeeViewModel.UserName;
    }

    /// <summary>
    /// Runs when the dialog's level picker changes. LevelId itself is written by the picker's
    /// ValueChanged binding. This method copies the matching lookup entry's names into Agentinfo,
    /// or empty strings when no entry has that id.
    /// </summary>
    public void AssignAgentLevel(ChangeEventArgs<byte, LevelLookUpView> args)
    {
        LevelLookUpView levelLookUpView = AgentsLevelLookup.Where((v) => v.Id == args.Value).FirstOrDefault();

        // The ?. guard makes a missing entry yield null, which IsNullOrEmpty turns into an empty
        // string instead of throwing.
        Agentinfo.LevelName = string.IsNullOrEmpty(levelLookUpView?.LevelName) ? string.Empty : levelLookUpView.LevelName;
        Agentinfo.LevelForignName = string.IsNullOrEmpty(levelLookUpView?.LevelForignName) ? string.Empty : levelLookUpView.LevelForignName;
    }

    /// <summary>
    /// Role counterpart of AssignAgentLevel: copies both role names for the chosen LevelRoleId,
    /// falling back to empty strings.
    /// </summary>
    public void AssignAgentRole(ChangeEventArgs<byte, LevelRoleLookUpView> args)
    {
        LevelRoleLookUpView levelRoleLookUpView = AgentsLevelRoleLookup.Where((v) => v.Id == args.Value).FirstOrDefault();

        Agentinfo.LevelRoleName = string.IsNullOrEmpty(levelRoleLookUpView?.LevelRoleName) ? string.Empty : levelRoleLookUpView.LevelRoleName;
        Agentinfo.LevelroleForeignName = string.IsNullOrEmpty(levelRoleLookUpView?.LevelroleForeignName) ? string.Empty : levelRoleLookUpView.LevelroleForeignName;
    }

    /// <summary>
    /// Filter-side level handler: the byte id widens to int and becomes the last GridUrl segment.
    /// Nothing is fetched until Retrieve is pressed.
    /// </summary>
    public void AssignAgentLevelFilter(ChangeEventArgs<byte, LevelLookUpView> args)
    {
        SelectedAgentFilterValue = args.Value;
    }

    /// <summary>
    /// Role counterpart of AssignAgentLevelFilter, active while filter 3 is selected.
    /// </summary>
    public void AssignAgentRoleFiltyer(ChangeEventArgs<byte, LevelRoleLookUpView> args)
    {
        SelectedAgentFilterValue = args.Value;
    }

    /// <summary>
    /// Save handler in add mode. Checks run in order, and each failure sets ErrorMessage and
    /// returns with the dialog still open. A user must be chosen, the level and role ids must fall
    /// within the lookup id ranges, and CheckForAgentDuplication must report no existing agent for
    /// that user. Only then is the agent added, the dialog closed and the grid refreshed.
    /// </summary>
    public async Task SaveUserInfo()
    {
        if (!Agentinfo.UserId.HasValue)
        {
            ErrorMessage = langDictionary.GetValueOrDefault("All Fields With '*' Are Required");
            return;
        }

        int EmployeeId = Agentinfo.UserId.Value;

        // Min and Max throw on an empty sequence, so both lookup lists must hold entries here.
        // Example: with level ids 1 to 4 and role ids 1 to 3, a LevelId of 0 or a LevelRoleId of 5
        // fails the check below and shows the required-fields message.
        byte minLevelValue = AgentsLevelLookup.Min(obj => obj.Id);
        byte maxLevelValue = AgentsLevelLookup.Max(obj => obj.Id);
        byte minLevelRoleValue = AgentsLevelRoleLookup.Min(obj => obj.Id);
        byte maxLevelRoleValue = AgentsLevelRoleLookup.Max(obj => obj.Id);

        if (Agentinfo.LevelId < minLevelValue || Agentinfo.LevelId > maxLevelValue || Agentinfo.LevelRoleId < minLevelRoleValue || Agentinfo.LevelRoleId > maxLevelRoleValue)
        {
            ErrorMessage = langDictionary.GetValueOrDefault("All Fields With '*' Are Required");
            return;
        }

        // The duplicate check runs on the chosen user id before anything is written.
        if (await CrmAgentService.CheckForAgentDuplication(EmployeeId))
        {
            ErrorMessage = langDictionary.GetValueOrDefault("Agent Is Already Available In Records");
            return;
        }

        // Agentinfo is sent as it stands, including the names copied in by SetName,
        // AssignAgentLevel and AssignAgentRole.
        await CrmAgentService.AddSupportAgent(Agentinfo);

        ShowAddNewAgentDialogBox = false;
        ErrorMessage = string.Empty;

        try
        {
            if (ReportGrid != null)
            {
                await ReportGrid.Refresh();
            }

            await ReportGrid.Refresh();
        }
        catch (Exception e)
        {
        }

        toastService.ShowSuccess(langDictionary[ "The new agent record has been successfully saved"]);
    }

    /// <summary>
    /// EmployeeChosen handler of the dialog's user picker. The id itself arrives through
    /// EmployeeIdValueChanged into Agentinfo.UserId; this handler only adds the name.
    /// </summary>
    public void SetName(UserDto employeeViewModel)
    {
        Agentinfo.UserName = employeeViewModel.UserName;
    }

    /// <summary>
    /// Edit button handler of a grid row. It switches to edit mode and sets Agentinfo from the
    /// row's Clone, rebuilding the ratings list from each rating's Clone. A null ratings list stays
    /// null, because ?. skips both Select and ToList.
    /// </summary>
    public void ShowEditUserInfoDialogeBox(SupportAgentView AgentInfoForUpdate)
    {
        AgentsExsists = true;
        Agentinfo = AgentInfoForUpdate.Clone();

        Agentinfo.SupportAgentRatings = AgentInfoForUpdate
       .SupportAgentRatings
       ?.Select(v => v.Clone())
       .ToList();

        ErrorMessage = string.Empty;

        ShowAddNewAgentDialogBox = true;
    }

    /// <summary>
    /// Save handler in edit mode. It sends Agentinfo straight to UpdateSupportAgent, including any
    /// IsDisabled change made through the checkbox, then closes the dialog, refreshes the grid and
    /// shows a toast.
    /// </summary>
    public async Task EditUserInfo()
    {
        await CrmAgentService.UpdateSupportAgent(Agentinfo);

        ErrorMessage = string.Empty;
        ShowAddNewAgentDialogBox = false;

        try
        {
            if (ReportGrid != null)
            {
                await ReportGrid.Refresh();
            }

            await ReportGrid.Refresh();
        }
        catch (Exception e)
        {
        }

        toastService.ShowSuccess(langDictionary.GetValueOrDefault("The agent record has been successfully saved"));
    }

    public void DeleteCancelled()
    {
        TempAgentInfo = new SupportAgentView();
    }

    /// <summary>
    /// Star-weighted average of the ratings, returned as a string. Each rating valued 1 to 5 adds
    /// its stars, while every record, including one with a null or out-of-range RatingGiven, counts
    /// in the divisor. Example: ratings 5, 4 and null give (4 + 5) / 3 = 3. The rating column calls
    /// this only after checking that the list is non-empty; with zero records the division would be
    /// 0 / 0.0.
    /// </summary>
    public string CalculateRating(List<SupportAgentRatingView> RatingRecord)
    {
        int RatarCount = RatingRecord.Count();

        int Start1 = RatingRecord.Where((v) => v.RatingGiven.GetValueOrDefault() == 1).Count();
        int Start2 = RatingRecord.Where((v) => v.RatingGiven.GetValueOrDefault() == 2).Count();
        int Start3 = RatingRecord.Where((v) => v.RatingGiven.GetValueOrDefault() == 3).Count();
        int Start4 = RatingRecord.Where((v) => v.RatingGiven.GetValueOrDefault() == 4).Count();
        int Start5 = RatingRecord.Where((v) => v.RatingGiven.GetValueOrDefault() == 5).Count();

        // Casting the divisor to double keeps the fraction, so 9 / 2 gives 4.5 rather than 4.
        double Rating = (Start1 + (Start2 * 2) + (Start3 * 3) + (Start4 * 4) + (Start5 * 5)) / (double)RatarCount;
        // Formatted with the current culture; double.Parse in the rating column reads it back
        // under that same culture.
        return $"{Rating}";
    }

    /// <summary>
    /// Root render. The page content goes to Perm as a templated ChildContent that takes a
    /// dictionary, which RenderPage reads as the set of granted permission keys. The style block is
    /// added after Perm as a sibling.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The outer lambda receives the dictionary; the inner one is the fragment that draws the
        // page with it.
        RenderFragment<Dictionary<string, string>> pageContent = perms => content => RenderPage(content, perms);

        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "ScreenCode", "CNDCN");
        builder.AddAttribute(2, "ChildContent", pageContent);
        builder.CloseComponent();
        builder.AddMarkupContent(3, PageStyle);
    }

    /// <summary>
    /// Lays out the page once langDictionary exists. The ADD and EDIT keys in the permission
    /// dictionary decide whether the Add button and the Edit column with its buttons are drawn.
    /// </summary>
    private void RenderPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        bool canAdd = perms.ContainsKey("ADD");
        bool canEdit = perms.ContainsKey("EDIT");

        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "d-flex flex-column gap-3");

        // Render helpers index langDictionary directly, so nothing inside is drawn while it is
        // still null during loading.
        if (langDictionary != null)
        {
            // Each helper runs in its own region, so it can number its sequence values from 0
            // without clashing with the caller's or another helper's numbers.
            builder.OpenRegion(2);
            RenderHeader(builder, canAdd);
            builder.CloseRegion();

            builder.OpenRegion(3);
            RenderFilterCard(builder);
            builder.CloseRegion();

            builder.OpenRegion(4);
            RenderAgentsGrid(builder, canEdit);
            builder.CloseRegion();

            builder.OpenRegion(5);
            RenderAgentDialog(builder);
            builder.CloseRegion();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Wraps a plain string as a RenderFragment for components that take ChildContent, such as
    /// MdButton.
    /// </summary>
    private RenderFragment Text(string value) => content => content.AddContent(0, value);

    /// <summary>
    /// Level and role display text follow the page direction: the foreign-name field when IsRTL,
    /// the plain name otherwise.
    /// </summary>
    private string LevelText(LevelLookUpView level) => _languageHelper.IsRTL ? level.LevelForignName : level.LevelName;

    private string RoleText(LevelRoleLookUpView role) => _languageHelper.IsRTL ? role.LevelroleForeignName : role.LevelRoleName;

    /// <summary>
    /// Title row with the Add New Agent button, drawn only when canAdd, then a subtitle row.
    /// Sequence numbers 5 to 8 stay reserved for the button even when it is skipped, so the
    /// following numbers never shift.
    /// </summary>
    private void RenderHeader(RenderTreeBuilder builder, bool canAdd)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", " d-flex justify-content-between");
        builder.OpenElement(2, "h2");
        builder.AddAttribute(3, "class", "title");
        builder.AddContent(4, langDictionary["Help and Support Agents"]);
        builder.CloseElement();
        if (canAdd)
        {
            builder.OpenComponent<MdButton>(5);
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create(this, ShowAddnewDialogeBox));
            builder.AddAttribute(7, "IconClass", "fa-solid fa-plus");
            builder.AddAttribute(8, "ChildContent", Text(langDictionary["Add New Agent"]));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", " d-flex justify-content-between");
        builder.OpenElement(11, "h3");
        builder.AddAttribute(12, "class", "title");
        builder.AddAttribute(13, "style", "font-weight: normal;");
        builder.AddContent(14, langDictionary["The following offers a convenient and efficient method for accessing and adding help and support agents."]);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Places the controls from RenderFilters inside a card. RenderFilters is passed as its own
    /// fragment, so it gets its own sequence numbering.
    /// </summary>
    private void RenderFilterCard(RenderTreeBuilder builder)
    {
        RenderFragment cardContent = content =>
        {
            content.OpenComponent<CardContent>(0);
            content.AddAttribute(1, "ChildContent", new RenderFragment(RenderFilters));
            content.CloseComponent();
        };

        builder.OpenElement(0, "div");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "d-flex justify-content-between");
        builder.AddAttribute(3, "style", "padding-top: 0.5rem;");
        builder.OpenComponent<SfCard>(4);
        builder.AddAttribute(5, "ID", "BasicCard");
        builder.AddAttribute(6, "ChildContent", cardContent);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the filter controls. The top drop-down binds SelectedAgentFilter both ways and also
    /// raises ValueChange to AssignFilter, which resets the sub-values and picks which extra picker
    /// appears below. The level and role pickers write ids through AssignAgentLevelFilter and
    /// AssignAgentRoleFiltyer. The search picker writes AgentId, and writes the user id through
    /// SetNameFilter.
    /// </summary>
    private void RenderFilters(RenderTreeBuilder builder)
    {
        // The item and value templates both show Description, while the field settings map Text
        // and Value to Id.
        RenderFragment<AgentFilter> filterTemplate = filter => text =>
        {
            text.OpenElement(0, "span");
            text.AddContent(1, filter.Description);
            text.CloseElement();
        };
        RenderFragment filterOptions = options =>
        {
            options.OpenComponent<DropDownListEvents<int, AgentFilter>>(0);
            options.AddAttribute(1, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int, AgentFilter>>(this, AssignFilter));
            options.CloseComponent();
            options.OpenComponent<DropDownListTemplates<AgentFilter>>(2);
            options.AddAttribute(3, "ItemTemplate", filterTemplate);
            options.AddAttribute(4, "ValueTemplate", filterTemplate);
            options.CloseComponent();
            options.OpenComponent<DropDownListFieldSettings>(5);
            options.AddAttribute(6, "Text", "Id");
            options.AddAttribute(7, "Value", "Id");
            options.CloseComponent();
        };
        // ValueExpression, together with Value and ValueChanged, makes up the two-way binding on
        // SelectedAgentFilter.
        Expression<Func<int>> filterExpression = () => SelectedAgentFilter;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display: flex; flex-direction: column; gap: 1rem;");
        builder.AddMarkupContent(2, "<label class=\"shift-title\"><i class=\"fa-solid fa-filter\"></i> Agent Filters</label>");
        builder.OpenComponent<SfDropDownList<int, AgentFilter>>(3);
        builder.AddAttribute(4, "DataSource", AgentFilterList);
        builder.AddAttribute(5, "AllowFiltering", true);
        builder.AddAttribute(6, "FilterType", DropDownFilterType.Contains);
        builder.AddAttribute(7, "Placeholder", "Select Ticket Filter From This List");
        builder.AddAttribute(8, "EnableRtl", _languageHelper.IsRTL);
        builder.AddAttribute(9, "Value", SelectedAgentFilter);
        builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int>(this, value => SelectedAgentFilter = value));
        builder.AddAttribute(11, "ValueExpression", filterExpression);
        builder.AddAttribute(12, "ChildContent", filterOptions);
        builder.CloseComponent();
        builder.CloseElement();

        // The conditional blocks start at 20, 30, 40 and 50, so each keeps the same sequence
        // numbers whether or not the blocks before it are drawn, which Blazor's diffing relies on.
        if (FilterByLevel)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "style", "padding-top: 8px;");
            builder.AddMarkupContent(22, "<label class=\"shift-title\">Select Level:</label>");
            builder.OpenRegion(23);
            RenderLookupDropDown<LevelLookUpView>(builder, "Please Select Level From This List.", AgentsLevelLookup,
                FilterByLevelValue, value => FilterByLevelValue = value, () => FilterByLevelValue,
                AssignAgentLevelFilter, "LevelName", LevelText);
            builder.CloseRegion();
            builder.CloseElement();
        }

        if (FilterByRole)
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "style", "padding-top: 8px;");
            builder.AddMarkupContent(32, "<label class=\"shift-title\">Select Filter:</label>");
            builder.OpenRegion(33);
            RenderLookupDropDown<LevelRoleLookUpView>(builder, "Please Select Role From This List.", AgentsLevelRoleLookup,
                FilterByRoleValue, value => FilterByRoleValue = value, () => FilterByRoleValue,
                AssignAgentRoleFiltyer, "LevelRoleName", RoleText);
            builder.CloseRegion();
            builder.CloseElement();
        }

        if (SearchAgent)
        {
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "style", "padding-top: 8px;");
            builder.AddMarkupContent(42, "<label class=\"shift-title\">Select Filter:</label>");
            builder.OpenComponent<SearchUsers>(43);
            builder.AddAttribute(44, "Placeholder", "Please Select Agent From This List.");
            builder.AddAttribute(45, "EmployeeChosen", EventCallback.Factory.Create<UserDto>(this, SetNameFilter));
            builder.AddAttribute(46, "EmployeeIdValue", AgentId);
            builder.AddAttribute(47, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => AgentId = value));
            builder.CloseComponent();
            builder.CloseElement();
        }

        // Retrieve appears at once for filters 1 to 3, but for filter 4 only after an agent has
        // been picked. Example: switching to filter 4 clears AgentId in AssignFilter, so the
        // button stays hidden until a pick is made.
        if ((SelectedAgentFilter >= 1 && SelectedAgentFilter <= 3) || (SelectedAgentFilter == 4 && AgentId.HasValue))
        {
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "style", "padding-top: 10px;");
            builder.OpenComponent<MdButton>(52);
            builder.AddAttribute(53, "OnClick", EventCallback.Factory.Create(this, Search));
            builder.AddAttribute(54, "IconClass", "fa-solid fa-search");
            builder.AddAttribute(55, "ChildContent", Text("Retrieve"));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Shared drop-down for the level and role lookups, used by both the filter card and the
    /// dialog. The caller supplies the bound byte value with its setter and expression, an extra
    /// ValueChange handler, the text field name and a display function. The item and value
    /// templates draw displayText, so the shown text follows the page direction.
    /// </summary>
    private void RenderLookupDropDown<TItem>(RenderTreeBuilder builder, string placeholder, IEnumerable<TItem> dataSource,
        byte value, Action<byte> valueChanged, Expression<Func<byte>> valueExpression,
        Action<ChangeEventArgs<byte, TItem>> onValueChange, string textField, Func<TItem, string> displayText)
    {
        RenderFragment<TItem> itemTemplate = item => text =>
        {
            text.OpenElement(0, "span");
            text.AddContent(1, displayText(item));
            text.CloseElement();
        };
        RenderFragment options = content =>
        {
            content.OpenComponent<DropDownListFieldSettings>(0);
            content.AddAttribute(1, "Value", "Id");
            content.AddAttribute(2, "Text", "LevelName");
            content.CloseComponent();
            content.OpenComponent<DropDownListEvents<byte, TItem>>(3);
            // Creates a typed EventCallback from the caller's Action with this component as
            // receiver, so the handler's changes re-render this page.
            content.AddAttribute(4, "ValueChange", EventCallback.Factory.Create(this, onValueChange));
            content.CloseComponent();
            content.OpenComponent<DropDownListTemplates<TItem>>(5);
            content.AddAttribute(6, "ItemTemplate", itemTemplate);
            content.AddAttribute(7, "ValueTemplate", itemTemplate);
            content.CloseComponent();
            content.OpenComponent<DropDownListFieldSettings>(8);
            content.AddAttribute(9, "Text", textField);
            content.AddAttribute(10, "Value", "Id");
            content.CloseComponent();
        };

        builder.OpenComponent<SfDropDownList<byte, TItem>>(0);
        builder.AddAttribute(1, "AllowFiltering", true);
        builder.AddAttribute(2, "FilterType", DropDownFilterType.Contains);
        builder.AddAttribute(3, "Placeholder", placeholder);
        builder.AddAttribute(4, "DataSource", dataSource);
        builder.AddAttribute(5, "Value", value);
        // ValueChanged writes the picked id through the caller's setter, for example into
        // Agentinfo.LevelId or FilterByLevelValue.
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<byte>(this, valueChanged));
        builder.AddAttribute(7, "ValueExpression", valueExpression);
        builder.AddAttribute(8, "ChildContent", options);
        builder.CloseComponent();
    }

    /// <summary>
    /// Grid of agents, fed through SfDataManager with a custom adaptor; CustomAdapterV2 receives
    /// GridUrl on each render. Pages hold 20 rows, and on mobile the adaptive UI shows each row
    /// vertically.
    /// </summary>
    private void RenderAgentsGrid(RenderTreeBuilder builder, bool canEdit)
    {
        RenderFragment adapterContent = content =>
        {
            content.OpenComponent<CustomAdapterV2<SupportAgentView>>(0);
            content.AddAttribute(1, "URl", GridUrl);
            content.CloseComponent();
        };
        RenderFragment columnsContent = columns => RenderAgentColumns(columns, canEdit);
        RenderFragment gridContent = content =>
        {
            content.OpenComponent<SfDataManager>(0);
            content.AddAttribute(1, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
            content.AddAttribute(2, "ChildContent", adapterContent);
            content.CloseComponent();
            content.OpenComponent<GridPageSettings>(3);
            content.AddAttribute(4, "PageSize", 20);
            content.CloseComponent();
            content.OpenComponent<GridColumns>(5);
            content.AddAttribute(6, "ChildContent", columnsContent);
            content.CloseComponent();
        };

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "margin-top: 2rem;");
        builder.OpenElement(2, "label");
        builder.AddAttribute(3, "class", "form-field-title");
        builder.AddMarkupContent(4, "<i class=\"fa-solid fa-user\" style=\"padding: 0 6px;\"></i>\n");
        builder.AddContent(5, langDictionary["Agent Records"]);
        builder.CloseElement();
        builder.OpenComponent<SfGrid<SupportAgentView>>(6);
        builder.AddAttribute(7, "AllowResizing", true);
        builder.AddAttribute(8, "EnableAdaptiveUI", true);
        builder.AddAttribute(9, "AdaptiveUIMode", AdaptiveMode.Mobile);
        builder.AddAttribute(10, "RowRenderingMode", RowDirection.Vertical);
        builder.AddAttribute(11, "AllowPaging", true);
        builder.AddAttribute(12, "Height", "100%");
        builder.AddAttribute(13, "ChildContent", gridContent);
        // The reference is assigned after the grid renders. From then on ReportGrid is no longer
        // null, and refresh calls can reach the grid.
        builder.AddComponentReferenceCapture(14, grid => ReportGrid = grid as SfGrid<SupportAgentView>);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Column definitions. Each template receives the row as object and casts it to
    /// SupportAgentView. Id is a hidden primary key, the Ratings column has no Field, and the
    /// Actions column exists only when canEdit.
    /// </summary>
    private void RenderAgentColumns(RenderTreeBuilder builder, bool canEdit)
    {
        // Name cell: the user name, the user id in parentheses, a line break, then the email.
        // Example: a user with id 12 shows as the name followed by (12), with the email below.
        RenderFragment<object> nameTemplate = context => cell =>
        {
            SupportAgentView agent = context as SupportAgentView;
            cell.OpenElement(0, "span");
            cell.AddContent(1, agent.UserName);
            cell.AddContent(2, " (");
            cell.AddContent(3, agent.UserId);
            cell.AddMarkupContent(4, ") <br> ");
            cell.AddContent(5, agent.UserEmail);
            cell.CloseElement();
        };
        // The level and role cells pick the foreign name when IsRTL, just like LevelText and
        // RoleText.
        RenderFragment<object> levelTemplate = context => cell =>
        {
            SupportAgentView agent = context as SupportAgentView;
            cell.OpenElement(0, "span");
            cell.AddContent(1, _languageHelper.IsRTL ? agent.LevelForignName : agent.LevelName);
            cell.CloseElement();
        };
        RenderFragment<object> roleTemplate = context => cell =>
        {
            SupportAgentView agent = context as SupportAgentView;
            // The two branches use different sequence numbers, so a direction change is diffed as
            // a different span rather than an update of the same one.
            if (_languageHelper.IsRTL)
            {
                cell.OpenElement(0, "span");
                cell.AddContent(1, agent?.LevelroleForeignName);
                cell.CloseElement();
            }
            else
            {
                cell.OpenElement(2, "span");
                cell.AddContent(3, agent?.LevelRoleName);
                cell.CloseElement();
            }
        };
        // Ratings cell. For a non-empty list it draws five stars, whose classes come from
        // GetStarClass with the average from CalculateRating, then the rating count in
        // parentheses; otherwise it shows the localized No Rating Available text. Example: ratings
        // 4 and 5 average 4.5, drawing four full stars, one half star and (2).
        RenderFragment<object> ratingTemplate = context => cell =>
        {
            SupportAgentView agent = context as SupportAgentView;
            if (agent.SupportAgentRatings != null && agent.SupportAgentRatings.Count > 0)
            {
                cell.OpenElement(0, "div");
                cell.AddAttribute(1, "class", "star-rating");
                for (int i = 0; i < 5; i++)
                {
                    cell.OpenElement(2, "span");
                    cell.AddAttribute(3, "class", GetStarClass(i, double.Parse(CalculateRating(agent.SupportAgentRatings))));
                    cell.CloseElement();
                }
                cell.CloseElement();
                cell.AddMarkupContent(4, "\n");
                cell.OpenElement(5, "span");
                cell.AddContent(6, "(");
                cell.AddContent(7, agent.SupportAgentRatings?.Count);
                cell.AddContent(8, ")");
                cell.CloseElement();
            }
            else
            {
                cell.OpenElement(9, "span");
                cell.AddContent(10, langDictionary["No Rating Available"]);
                cell.CloseElement();
            }
        };
        // Status cell: YES in green when IsDisabled is false, NO in red when it is true.
        RenderFragment<object> statusTemplate = context => cell =>
        {
            bool isActive = !(context as SupportAgentView).IsDisabled;
            cell.OpenElement(0, "span");
            cell.AddContent(1, langDictionary["Agent Privileges Granted"]);
            cell.AddContent(2, ": ");
            cell.CloseElement();
            cell.AddMarkupContent(3, "\n");
            cell.OpenElement(4, "span");
            cell.AddAttribute(5, "style", isActive ? "color:green; font-weight: bold;" : "color:red; font-weight: bold;");
            cell.AddContent(6, isActive ? langDictionary["YES"] : langDictionary["NO"]);
            cell.CloseElement();
        };
        // Actions cell: an Edit button, drawn only with canEdit, that opens the dialog in edit
        // mode for this row's agent.
        RenderFragment<object> actionsTemplate = context => cell =>
        {
            SupportAgentView agent = context as SupportAgentView;
            cell.OpenElement(0, "div");
            cell.AddAttribute(1, "style", "display: flex; flex-direction: row-reverse; gap: 1rem;");
            if (canEdit)
            {
                cell.OpenComponent<MdButton>(2);
                cell.AddAttribute(3, "OnClick", EventCallback.Factory.Create(this, () => ShowEditUserInfoDialogeBox(agent)));
                cell.AddAttribute(4, "Color", MdButton.Colors.Blue);
                cell.AddAttribute(5, "IconClass", "fa-solid fa-pencil");
                cell.AddAttribute(6, "ChildContent", Text(langDictionary["Edit"]));
                cell.CloseComponent();
            }
            cell.CloseElement();
        };

        builder.OpenComponent<GridColumn>(0);
        builder.AddAttribute(1, "Field", "Id");
        builder.AddAttribute(2, "IsPrimaryKey", true);
        builder.AddAttribute(3, "Visible", false);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(4);
        builder.AddAttribute(5, "Field", "UserName");
        builder.AddAttribute(6, "HeaderText", langDictionary["Name"]);
        builder.AddAttribute(7, "Template", nameTemplate);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(8);
        builder.AddAttribute(9, "Field", "LevelName");
        builder.AddAttribute(10, "HeaderText", langDictionary["Level Name"]);
        builder.AddAttribute(11, "TextAlign", GridTextAlign.Center);
        builder.AddAttribute(12, "Template", levelTemplate);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(13);
        builder.AddAttribute(14, "Field", "LevelRoleName");
        builder.AddAttribute(15, "HeaderText", langDictionary["Level Role"]);
        builder.AddAttribute(16, "TextAlign", GridTextAlign.Center);
        builder.AddAttribute(17, "Template", roleTemplate);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(18);
        builder.AddAttribute(19, "HeaderText", langDictionary["Ratings"]);
        builder.AddAttribute(20, "TextAlign", GridTextAlign.Center);
        builder.AddAttribute(21, "Template", ratingTemplate);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(22);
        builder.AddAttribute(23, "Field", "IsDisabled");
        builder.AddAttribute(24, "HeaderText", langDictionary["Status"]);
        builder.AddAttribute(25, "TextAlign", GridTextAlign.Center);
        builder.AddAttribute(26, "Template", statusTemplate);
        builder.CloseComponent();

        if (canEdit)
        {
            builder.OpenComponent<GridColumn>(27);
            builder.AddAttribute(28, "HeaderText", langDictionary["Actions"]);
            builder.AddAttribute(29, "TextAlign", GridTextAlign.Center);
            builder.AddAttribute(30, "Width", "100");
            builder.AddAttribute(31, "Template", actionsTemplate);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Modal dialog shared by add and edit. Visible is bound both ways to ShowAddNewAgentDialogBox,
    /// and OnClose runs HandleClose. The CreateTicker ID is what the CreateTicker_dialog-header and
    /// CreateTicker_title rules in PageStyle select.
    /// </summary>
    private void RenderAgentDialog(RenderTreeBuilder builder)
    {
        RenderFragment dialogContent = content =>
        {
            content.OpenComponent<DialogEvents>(0);
            content.AddAttribute(1, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.BeforeCloseEventArgs>(this, HandleClose));
            content.CloseComponent();
            content.OpenComponent<DialogTemplates>(2);
            content.AddAttribute(3, "Header", new RenderFragment(RenderDialogHeader));
            content.AddAttribute(4, "Content", new RenderFragment(RenderDialogBody));
            content.AddAttribute(5, "FooterTemplate", new RenderFragment(RenderDialogFooter));
            content.CloseComponent();
        };

        builder.OpenComponent<SfDialog>(0);
        builder.AddAttribute(1, "ID", "CreateTicker");
        builder.AddAttribute(2, "AllowDragging", true);
        builder.AddAttribute(3, "ShowCloseIcon", true);
        builder.AddAttribute(4, "IsModal", true);
        builder.AddAttribute(5, "Width", "520");
        builder.AddAttribute(6, "Height", "60%");
        builder.AddAttribute(7, "Visible", ShowAddNewAgentDialogBox);
        builder.AddAttribute(8, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowAddNewAgentDialogBox = value));
        builder.AddAttribute(9, "ChildContent", dialogContent);
        builder.CloseComponent();
    }

    /// <summary>
    /// Header text by mode: the edit title when AgentsExsists, the add title otherwise.
    /// </summary>
    private void RenderDialogHeader(RenderTreeBuilder builder)
    {
        builder.AddContent(0, AgentsExsists ? langDictionary["Edit Agent Information"] : langDictionary["Add New Agent"]);
    }

    /// <summary>
    /// Field label followed by a red asterisk, the marker that the required-fields error message
    /// refers to.
    /// </summary>
    private void RenderRequiredLabel(RenderTreeBuilder builder, string text)
    {
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "class", "form-field-title");
        builder.AddAttribute(2, "style", "padding-bottom: 0.6rem;");
        builder.AddContent(3, text);
        builder.AddContent(4, ": ");
        builder.OpenElement(5, "Span");
        builder.AddAttribute(6, "style", "Color:red;");
        builder.AddContent(7, "*");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Dialog body. Edit mode shows the agent as read-only text in the form UserName - (UserId) and
    /// adds the deactivate checkbox. Add mode shows a user search that writes Agentinfo.UserId, and
    /// the name through SetName. In both modes the level and role pickers bind to Agentinfo and
    /// copy the display names through AssignAgentLevel and AssignAgentRole.
    /// </summary>
    private void RenderDialogBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "d-flex flex-column");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", " d-flex justify-content-start");
        builder.OpenElement(4, "h3");
        builder.AddAttribute(5, "class", "title");
        builder.AddContent(6, AgentsExsists
            ? langDictionary["Please find the details below to proceed with editing the agent's information"]
            : langDictionary["Kindly complete the form below to add new agents for help and support."]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(7, "section");
        builder.AddAttribute(8, "class", "d-flex flex-column gap-3");
        builder.AddAttribute(9, "style", "margin-top: 2rem;");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "style", "text-align: center;color: red;");
        builder.OpenElement(12, "h4");
        // ErrorMessage is empty except after a failed check in SaveUserInfo.
        builder.AddContent(13, ErrorMessage);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(20, "div");
        builder.OpenRegion(21);
        RenderRequiredLabel(builder, AgentsExsists ? langDictionary["Agent's Name"] : langDictionary["Select Agent"]);
        builder.CloseRegion();
        if (AgentsExsists)
        {
            builder.OpenComponent<SfTextBox>(22);
            builder.AddAttribute(23, "Placeholder", "User Name");
            builder.AddAttribute(24, "Readonly", true);
            builder.AddAttribute(25, "Value", $"{Agentinfo.UserName} - ({Agentinfo.UserId})");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<SearchUsers>(26);
            builder.AddAttribute(27, "ShowUsersEmail", true);
            builder.AddAttribute(28, "Placeholder", langDictionary["Please Select Agent From This List."]);
            builder.AddAttribute(29, "EmployeeChosen", EventCallback.Factory.Create<UserDto>(this, SetName));
            builder.AddAttribute(30, "EmployeeIdValue", Agentinfo.UserId);
            builder.AddAttribute(31, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => Agentinfo.UserId = value));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(40, "div");
        builder.OpenRegion(41);
        RenderRequiredLabel(builder, AgentsExsists ? langDictionary["Agent's Level"] : langDictionary["Select Agent Level"]);
        builder.CloseRegion();
        builder.OpenRegion(42);
        RenderLookupDropDown<LevelLookUpView>(builder, langDictionary["Please Select Level From This List."], AgentsLevelLookup,
            Agentinfo.LevelId, value => Agentinfo.LevelId = value, () => Agentinfo.LevelId,
            AssignAgentLevel, "LevelName", LevelText);
        builder.CloseRegion();
        builder.CloseElement();

        builder.OpenElement(50, "div");
        builder.OpenRegion(51);
        RenderRequiredLabel(builder, AgentsExsists ? langDictionary["Agent's Role"] : langDictionary["Select Agent Role"]);
        builder.CloseRegion();
        builder.OpenRegion(52);
        RenderLookupDropDown<LevelRoleLookUpView>(builder, langDictionary["Please Select Role From This List."], AgentsLevelRoleLookup,
            Agentinfo.LevelRoleId, value => Agentinfo.LevelRoleId = value, () => Agentinfo.LevelRoleId,
            AssignAgentRole, "LevelRoleName", RoleText);
        builder.CloseRegion();
        builder.CloseElement();

        if (AgentsExsists)
        {
            builder.OpenElement(60, "div");
            builder.OpenElement(61, "label");
            builder.AddAttribute(62, "class", "form-field-title");
            builder.AddAttribute(63, "style", "padding-bottom: 0.6rem;");
            builder.AddContent(64, langDictionary["Do you want to deactivate the user?"]);
            builder.CloseElement();
            builder.OpenElement(65, "div");
            builder.AddAttribute(66, "class", "form-group");
            // Checkbox binding wired by hand: checked is formatted from IsDisabled, the onchange
            // binder writes the new state back, and SetUpdatesAttributeName marks checked as
            // changed by the browser so the diff stays in step. PageStyle hides the input and
            // draws the box and tick on its label, which toggles the input through for="html".
            builder.OpenElement(67, "input");
            builder.AddAttribute(68, "type", "checkbox");
            builder.AddAttribute(69, "id", "html");
            builder.AddAttribute(70, "checked", BindConverter.FormatValue(Agentinfo.IsDisabled));
            builder.AddAttribute(71, "onchange", EventCallback.Factory.CreateBinder(this, value => Agentinfo.IsDisabled = value, Agentinfo.IsDisabled));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.OpenElement(72, "label");
            builder.AddAttribute(73, "for", "html");
            builder.AddContent(74, langDictionary["Deactivate"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Footer: Save calls SaveUserInfo in add mode, Keep Changes calls EditUserInfo in edit mode,
    /// and Cancel calls HandleClose. With row-reverse the buttons are laid out from the end of the
    /// row, so the save button sits last and Cancel just before it.
    /// </summary>
    private void RenderDialogFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex gap-3");
        builder.AddAttribute(2, "style", "flex-direction: row-reverse;");
        if (!AgentsExsists)
        {
            builder.OpenComponent<MdButton>(3);
            builder.AddAttribute(4, "OnClick", EventCallback.Factory.Create(this, SaveUserInfo));
            builder.AddAttribute(5, "IconClass", "fa-solid fa-save");
            builder.AddAttribute(6, "ChildContent", Text(langDictionary["Save"]));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MdButton>(7);
            builder.AddAttribute(8, "OnClick", EventCallback.Factory.Create(this, EditUserInfo));
            builder.AddAttribute(9, "IconClass", "fa-solid fa-pencil");
            builder.AddAttribute(10, "ChildContent", Text(langDictionary["Keep Changes"]));
            builder.CloseComponent();
        }
        builder.OpenComponent<MdButton>(11);
        builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create(this, HandleClose));
        builder.AddAttribute(13, "IconClass", "fa-solid fa-times");
        builder.AddAttribute(14, "IsWhite", true);
        builder.AddAttribute(15, "ChildContent", Text(langDictionary["Cancel"]));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Styles added after the Perm component as raw markup. Each doubled quote in the verbatim
    /// string yields one quote character in the CSS. The universal-selector rule resets margin and
    /// padding for every element on the page while this style is present. The .form-group rules
    /// hide the real checkbox and draw a styled box and tick on its label. The .full, .half and
    /// .empty rules draw the rating stars, with .half clipped to its left half by clip-path.
    /// </summary>
    private const string PageStyle = @"<style>
    .e-card .e-card-content {
        color: rgb(0 0 0) !important;
    }

    .form-field-title {
        font-weight: normal;
        font-size: 1.6rem;
    }

    div#ReferenceNumber_dialog-header {
        background: #653751 !important;
        margin-bottom: 12px;
    }

    div#ReferenceNumber_title {
        color: white;
    }

    div#ReferenceNumber_dialog-content {
        font-size: 1.6rem;
    }

    div#CreateTicker_dialog-header {
        background: #653751 !important;
        margin-bottom: 12px;
    }

    div#CreateTicker_title {
        color: white !important;
    }

    .e-ddl.e-input-group .e-input-value, .e-ddl.e-input-group .e-input-value:focus {
        padding: 4px !important;
    }

    span.e-icon-dlg-close.e-icons.e-btn-icon {
        color: white !important;
    }

    .e-dialog .e-btn .e-btn-icon.e-icon-dlg-close {
        font-size: 2rem !important;
    }

    *, *:before, *:after {
        -webkit-box-sizing: border-box;
        -moz-box-sizing: border-box;
        box-sizing: border-box;
        margin: 0;
        padding: 0;
    }

    .form-group {
        display: block;
        margin-bottom: 15px;
    }

        .form-group input {
            padding: 0;
            height: initial;
            width: initial;
            margin-bottom: 0;
            display: none;
            cursor: pointer;
        }

        .form-group label {
            position: relative;
            cursor: pointer;
        }

            .form-group label:before {
                content: '';
                -webkit-appearance: none;
                background-color: transparent;
                border: 2px solid #653751;
                box-shadow: 0 1px 2px rgba(0, 0, 0, 0.05), inset 0px -15px 10px -12px rgba(0, 0, 0, 0.05);
                padding: 10px;
                display: inline-block;
                position: relative;
                vertical-align: middle;
                cursor: pointer;
                margin: 0 9px;
            }

        .form-group input:checked + label:after {
            content: '';
            display: block;
            position: absolute;
            top: 2px;
            left: 17.5px;
            width: 7px;
            height: 15px;
            border: solid darkred;
            border-width: 0 3.5px 3.5px 0;
            transform: rotate(45deg);
        }

    .star-rating {
        display: inline-block;
    }

    .star {
        display: inline-block;
        width: 18px;
        height: 20px;
        font-size: 20px;
    }

    .full::before {
        content: ""\2605"";
        color: #f5bd02;
    }

    .half::before {
        content: ""\2605"";
        color: #f5bd02;
        position: relative;
        display: inline-block;
        clip-path: inset(0% 50% 0% 0%);
    }

    .empty::before {
        content: ""\2606"";
        color: gray;
    }
</style>";

    /// <summary>
    /// Entry of AgentFilterList. Id is the value the drop-down binds and sends as the first filter
    /// segment of GridUrl, and Description is what its templates display.
    /// </summary>
    public class AgentFilter
    {
        public int Id { get; set; }
        public string Description { get; set; } = string.Empty;
    }
}
