/*
 * Renders an authorized admin page for editing messaging-service credentials and company messaging
 * policies. On initialization it loads a translation dictionary, the credential types, the stored
 * credentials and the policies, then keeps deep-cloned snapshots of both lists. The render tree
 * builds a policy grid card and one card per credential type, and binds switches and text boxes
 * straight onto the live view objects. Any edit calls Changehappend, which reveals the Save and
 * Discard buttons. Save writes every credential and the policy list through
 * EComCredentialsService, then reloads and re-snapshots. Discard restores the live lists from the
 * snapshots.
 */
using System.Linq.Expressions;
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Pages.Reports;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using SwitchChangeEventArgs = Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>;

namespace EldeLin.Blazor.Shared.Administration;



/// <summary>
/// Routed page under UserMLayout that requires an authenticated user. Edit permission is read per
/// render from the dictionary that Perm hands to its ChildContent, not from these attributes.
/// </summary>
[Authorize]
[Layout(typeof(UserMLayout))]
[Route("/EcomMessagingCredentials")]
public class MessageCredentials : ComponentBase
{
    [Inject] public EComCredentialsService _EComCredentialsService { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public IToastService toastService { get; set; }



    /// <summary>
    /// Translated labels, looked up by their English text; GetValueOrDefault yields null for a
    /// missing key, so an absent entry renders as empty content.
    /// </summary>
    public Dictionary<string, string> langDictionary { get; set; } = new();
    /// <summary>
    /// Stays false until OnInitializedAsync has loaded all data, so the page body is skipped on any
    /// render that happens earlier.
    /// </summary>
    public bool IsRender { get; set; }

    public List<MessageCredentialTypeView> MessageCredentialTypes { get; set; } = new List<MessageCredentialTypeView>();
    public List<MessageCredentialView> MessageCredentialsList { get; set; } = new List<MessageCredentialView>();
    /// <summary>
    /// Deep-cloned snapshot of MessageCredentialsList taken after loading or saving; Discard copies
    /// it back.
    /// </summary>
    public List<MessageCredentialView> TemoMessageCredentialsList { get; set; } = new List<MessageCredentialView>();

    public List<MessageCompanyPolicyView> CompanyPolicies { get; set; } = new List<MessageCompanyPolicyView>();
    /// <summary>
    /// Deep-cloned snapshot of CompanyPolicies with the same role as TemoMessageCredentialsList.
    /// </summary>
    public List<MessageCompanyPolicyView> TempCompanyPolicies { get; set; } = new List<MessageCompanyPolicyView>();

    /// <summary>
    /// Replaced by the rendered grid through the component reference capture in RenderPolicyCard,
    /// so GetData refreshes the grid that is on screen.
    /// </summary>
    public SfGrid<MessageCompanyPolicyView> PolicyGrid { get; set; } = new SfGrid<MessageCompanyPolicyView>();
    /// <summary>
    /// Controls whether RenderActionButtons emits anything; set by Changehappend and cleared by
    /// Save and Discard.
    /// </summary>
    public bool ChangehasOccured { get; set; }
    /// <summary>
    /// The order matters: labels load first, then the credential data, then the policies. The
    /// snapshot is taken only after both lists exist, and IsRender is set last so the body appears
    /// with complete data.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            langDictionary = await dictionaryService.GetDictionary(3397);

            await GetData();
            CompanyPolicies = await _EComCredentialsService.GetMessageCompanyPolicies();
            CopyMessageCredentialsList();
            IsRender = true;
        }
        catch (Exception)
        {
            throw;
        }

    }

    /// <summary>
    /// Replaces both credential lists with fresh server copies, then refreshes the policy grid. It
    /// does not reload CompanyPolicies; OnInitializedAsync loads that list itself.
    /// </summary>
    public async Task GetData()
    {

        MessageCredentialTypes = (await _EComCredentialsService.GetMessageCredentialTypes()).ToList();
        MessageCredentialsList = (await _EComCredentialsService.GetMessagingCredentials()).ToList();

        try
        {
            if (PolicyGrid is null)
                PolicyGrid = new SfGrid<MessageCompanyPolicyView>();
            await PolicyGrid.Refresh();

            await PolicyGrid.Refresh();

        }
        catch (Exception ex)
        {

        }
    }


    /// <summary>
    /// Clones each item instead of copying the references. Without that, bound edits would mutate
    /// the snapshot too, and Discard would have nothing to restore.
    /// </summary>
    private void CopyMessageCredentialsList()
    {
        TemoMessageCredentialsList = MessageCredentialsList.Select(v => v.Clone()).ToList();
        TempCompanyPolicies = CompanyPolicies.Select(v => v.Clone()).ToList();
    }
    /// <summary>
    /// Clones again instead of assigning the snapshot lists directly. This keeps the snapshot
    /// separate from the live objects, so later edits and a second Discard still work. A credential
    /// created for a type with no stored record is not in the snapshot, so it is dropped here.
    /// </summary>
    public void Discard()
    {
        MessageCredentialsList = TemoMessageCredentialsList.Select(v => v.Clone()).ToList();
        CompanyPolicies = TempCompanyPolicies.Select(v => v.Clone()).ToList();
        ChangehasOccured = false;
        StateHasChanged();
    }

    /// <summary>
    /// Wired to the switches' ValueChange and the text boxes' OnInput. Because the EventCallback
    /// targets this component, it re-renders afterwards and the action buttons appear.
    /// </summary>
    public void Changehappend()
    {
        ChangehasOccured = true;
    }


    /// <summary>
    /// Sends each credential separately, then all policies in one call. If any call throws, the
    /// remaining steps are skipped, the exception message is shown as an error toast, and
    /// ChangehasOccured stays true, so the buttons remain for another try.
    /// </summary>
    public async Task Save()
    {
        try
        {
            foreach (var cred in MessageCredentialsList)
            {
                // A credential missing either required value is saved as disabled. For example,
                // ApiKey "abc" with an empty SenderId is stored with IsEnabled false, whatever its
                // switch showed.
                if (string.IsNullOrWhiteSpace(cred.ApiKey) || string.IsNullOrWhiteSpace(cred.SenderId))
                {
                    cred.IsEnabled = false;
                }
                var response = await _EComCredentialsService.UpdateMessageCredential(cred);
            }
            await _EComCredentialsService.UpdateMessageCompaniesPolicies(CompanyPolicies);
            // Cleared only after both updates succeed. The reload and re-snapshot that follow make
            // the saved state the new baseline for Discard.
            ChangehasOccured = false;
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Has Benn saved Successfully"));
            await GetData();
            CopyMessageCredentialsList();
            await InvokeAsync(StateHasChanged);

        }
        catch (Exception ex)
        {
            toastService.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// Sequence numbers are fixed literals for each code position, as Blazor's diffing expects. The
    /// helper methods use their own number ranges (12–29, 35–78, 79–149), so the ranges do not
    /// collide within the tree.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "Redirect", true);
        builder.AddAttribute(2, "RedirectRoute", "/");
        builder.AddAttribute(3, "ScreenCode", "ECMC");
        // Perm passes a permission dictionary into this fragment. Holding the "EDIT" key is what
        // lets the user change the policy grid, the credential switches and the text boxes.
        builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => page =>
        {
            bool canEdit = perms.ContainsKey("EDIT");
            // Returns inside Perm's content, so nothing but the trailing style block is drawn
            // until the data is loaded.
            if (!IsRender)
                return;

            page.OpenComponent<PageTemplate>(5);
            page.AddAttribute(6, "BodyPadding", "1rem");
            page.AddAttribute(7, "TopLeft", (RenderFragment)(top =>
            {
                top.OpenElement(8, "h1");
                top.AddAttribute(9, "class", "fw-bold");
                top.AddContent(10, langDictionary.GetValueOrDefault("Messaging Credentials"));
                top.CloseElement();
            }));
            // The top-right slot is always passed, but it stays empty while ChangehasOccured is
            // false.
            page.AddAttribute(11, "TopRight", (RenderFragment)RenderActionButtons);
            page.AddAttribute(30, "BottomLeft", (RenderFragment)(bottom =>
            {
                bottom.OpenElement(31, "h2");
                bottom.AddAttribute(32, "style", "font-weight: normal;");
                bottom.AddContent(33, langDictionary.GetValueOrDefault("This page facilitates managing the credentials of your messaging services"));
                bottom.CloseElement();
            }));
            page.AddAttribute(34, "ChildContent", (RenderFragment)(body =>
            {
                // The policy card comes first, then one credential card for each credential type,
                // in the order the service returned them.
                RenderPolicyCard(body, canEdit);
                foreach (var credentialType in MessageCredentialTypes)
                {
                    RenderCredentialCard(body, credentialType, canEdit);
                }
            }));
            page.CloseComponent();
        }));
        builder.CloseComponent();
        // Added outside Perm, so this header styling is emitted for every card header regardless
        // of permission or load state.
        builder.AddMarkupContent(151, "<style>\n    .e-card-header {\n        justify-content: flex-start !important;\n        font-weight: bold;\n        background-image: linear-gradient(to bottom right, #000428, #cbb4d4);\n        color: white;\n        min-height: 5rem !important;\n    }\n</style>");
    }

    /// <summary>
    /// Both buttons pass Confirm as true. Save is bound as an async handler, so the component
    /// re-renders once the save task completes.
    /// </summary>
    private void RenderActionButtons(RenderTreeBuilder builder)
    {
        if (!ChangehasOccured)
            return;

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "d-flex gap-3");

        builder.OpenComponent<MdButton>(14);
        builder.AddAttribute(15, "OnClick", EventCallback.Factory.Create(this, Save));
        builder.AddAttribute(16, "Confirm", true);
        builder.AddAttribute(17, "FontSize", 2d);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(button =>
        {
            button.AddMarkupContent(19, "<i class=\"fa-solid fa-save \" aria-hidden=\"true\"></i> ");
            button.AddContent(20, langDictionary.GetValueOrDefault("Save"));
        }));
        builder.CloseComponent();

        builder.OpenComponent<MdButton>(22);
        builder.AddAttribute(23, "OnClick", EventCallback.Factory.Create(this, Discard));
        builder.AddAttribute(24, "FontSize", 2d);
        builder.AddAttribute(25, "Confirm", true);
        builder.AddAttribute(26, "IsWhite", true);
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(button =>
        {
            button.AddMarkupContent(28, "<i class=\"fa-solid fa-times \" aria-hidden=\"true\"></i> ");
            button.AddContent(29, langDictionary.GetValueOrDefault("Discard"));
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Builds a batch-edit grid over CompanyPolicies. Its only editable cell is a template switch
    /// that writes IsActive straight onto the live policy object.
    /// </summary>
    private void RenderPolicyCard(RenderTreeBuilder builder, bool canEdit)
    {
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "style", "margin: 1.5rem");
        builder.OpenComponent<SfCard>(37);
        builder.AddAttribute(38, "ID", "Card");
        builder.AddAttribute(39, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<CardHeader>(40);
            card.AddAttribute(41, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenElement(42, "h2");
                header.AddAttribute(43, "style", "font-weight: bold; padding: 0; margin: 0;");
                header.AddContent(44, langDictionary.GetValueOrDefault("Credential Policies"));
                header.CloseElement();
            }));
            card.CloseComponent();

            card.OpenComponent<CardContent>(46);
            card.AddAttribute(47, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SfGrid<MessageCompanyPolicyView>>(48);
                content.AddAttribute(49, "AllowTextWrap", true);
                // The grid is bound to the live list, so Discard's new list instance reaches the
                // grid on the next render.
                content.AddAttribute(50, "DataSource", CompanyPolicies);
                content.AddAttribute(51, "EnableRtl", _languageHelper.IsRTL);
                content.AddAttribute(52, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<GridEditSettings>(53);
                    grid.AddAttribute(54, "ShowConfirmDialog", false);
                    grid.AddAttribute(55, "AllowEditing", canEdit);
                    grid.AddAttribute(56, "Mode", EditMode.Batch);
                    grid.CloseComponent();

                    grid.OpenComponent<GridColumns>(58);
                    grid.AddAttribute(59, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<GridColumn>(60);
                        columns.AddAttribute(61, "HeaderText", langDictionary.GetValueOrDefault("Polices"));
                        // In RTL mode the name column shows ForeignPolicyName instead of
                        // PolicyName.
                        columns.AddAttribute(62, "Field", _languageHelper.IsRTL ? "ForeignPolicyName" : "PolicyName");
                        columns.AddAttribute(63, "AllowEditing", false);
                        columns.CloseComponent();

                        columns.OpenComponent<GridColumn>(65);
                        // The switch column is aligned to the side opposite the name column: right
                        // for left-to-right, left for RTL.
                        columns.AddAttribute(66, "TextAlign", _languageHelper.IsRTL ? Syncfusion.Blazor.Grids.TextAlign.Left : Syncfusion.Blazor.Grids.TextAlign.Right);
                        columns.AddAttribute(67, "HeaderText", string.Empty);
                        columns.AddAttribute(68, "Field", "IsActive");
                        columns.AddAttribute(69, "Template", (RenderFragment<object>)(context => cell =>
                        {
                            // The template context is the row object. The cast exposes that row's
                            // policy so the switch can bind to its IsActive.
                            var policy = context as MessageCompanyPolicyView;
                            cell.OpenComponent<SfSwitch<bool>>(70);
                            cell.AddAttribute(71, "id", "toggle");
                            cell.AddAttribute(72, "OffLabel", langDictionary.GetValueOrDefault("NO"));
                            cell.AddAttribute(73, "OnLabel", langDictionary.GetValueOrDefault("YES"));
                            cell.AddAttribute(74, "ValueChange", EventCallback.Factory.Create<SwitchChangeEventArgs>(this, Changehappend));
                            cell.AddAttribute(75, "Checked", policy.IsActive);
                            // Writes the new value onto the row object in CompanyPolicies, which
                            // Save sends as a whole.
                            cell.AddAttribute(76, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => policy.IsActive = value));
                            cell.AddAttribute(77, "CheckedExpression", (Expression<Func<bool>>)(() => policy.IsActive));
                            cell.CloseComponent();
                        }));
                        columns.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                // Stores the rendered grid instance in PolicyGrid so later refreshes target it.
                content.AddComponentReferenceCapture(78, reference => PolicyGrid = (SfGrid<MessageCompanyPolicyView>)reference);
                content.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// The credential card shows its fields only while the credential is enabled. Turning the
    /// switch off hides them, but the typed values stay on the view object.
    /// </summary>
    private void RenderCredentialCard(RenderTreeBuilder builder, MessageCredentialTypeView credentialType, bool canEdit)
    {
        builder.OpenElement(79, "div");
        builder.AddAttribute(80, "style", "margin: 1.5rem;");
        // A type with no stored credential gets a fresh view for its type. That view joins
        // MessageCredentialsList once its switch changes, so Save then iterates it.
        var credential = MessageCredentialsList.FirstOrDefault(l => l.CredentialTypeId == credentialType.Id) ?? new MessageCredentialView { CredentialTypeId = credentialType.Id };

        builder.OpenComponent<SfCard>(81);
        builder.AddAttribute(82, "ID", "Card");
        builder.AddAttribute(83, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<CardHeader>(84);
            card.AddAttribute(85, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenElement(86, "div");
                header.AddAttribute(87, "class", "d-flex");
                header.AddAttribute(88, "style", "flex-grow: 1; justify-content: space-between;");

                header.OpenElement(89, "div");
                header.OpenElement(90, "h2");
                header.AddAttribute(91, "style", "font-weight: bold; padding: 0; margin: 0;");
                header.AddContent(92, langDictionary.GetValueOrDefault(credentialType.TypeName));
                header.AddContent(93, "   ");
                header.AddContent(94, langDictionary.GetValueOrDefault("Credentials"));
                header.CloseElement();
                header.CloseElement();

                header.OpenElement(96, "div");
                header.OpenComponent<SfSwitch<bool>>(97);
                header.AddAttribute(98, "id", "toggle");
                header.AddAttribute(99, "OffLabel", langDictionary.GetValueOrDefault("NO"));
                header.AddAttribute(100, "OnLabel", langDictionary.GetValueOrDefault("YES"));
                header.AddAttribute(101, "ValueChange", EventCallback.Factory.Create<SwitchChangeEventArgs>(this, Changehappend));
                // Like the other controls on the card, this switch is gated by canEdit.
                header.AddAttribute(102, "Checked", credential.IsEnabled);
                // Example: a type with Id 2 has no stored credential. Switching it on sets
                // IsEnabled on the fresh view and adds the view to the list. On the next render
                // FirstOrDefault finds that same object, so later edits land on it.
                header.AddAttribute(103, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value =>
                {
                    credential.IsEnabled = value;
                    // The Contains check keeps repeated toggles from adding the same object twice.
                    if (!MessageCredentialsList.Contains(credential))
                        MessageCredentialsList.Add(credential);
                }));
                header.AddAttribute(104, "CheckedExpression", (Expression<Func<bool>>)(() => credential.IsEnabled));
                header.AddAttribute(105, "Disabled", !canEdit);
                header.CloseComponent();
                header.CloseElement();

                header.CloseElement();
            }));
            card.CloseComponent();

            card.OpenComponent<CardContent>(106);
            card.AddAttribute(107, "ChildContent", (RenderFragment)(content =>
            {
                // Fields are rendered only for an enabled credential, so a newly added or
                // switched-off type shows a header alone.
                if (!(credential?.IsEnabled ?? false))
                    return;

                content.OpenElement(108, "div");
                content.AddAttribute(109, "class", "d-flex flex-wrap gap-4 w-100");
                content.AddAttribute(110, "style", "margin-bottom: 1.5rem;");

                content.OpenElement(111, "div");
                content.AddAttribute(112, "class", "d-flex flex-column gap-4 flex-grow-1");
                content.OpenComponent<SfTextBox>(113);
                content.AddAttribute(114, "Enabled", canEdit);
                content.AddAttribute(115, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Changehappend));
                content.AddAttribute(116, "CssClass", "e-outline");
                content.AddAttribute(117, "maxlength", "100");
                content.AddAttribute(118, "Placeholder", langDictionary.GetValueOrDefault("Profile ID"));
                content.AddAttribute(119, "FloatLabelType", FloatLabelType.Auto);
                content.AddAttribute(120, "Value", credential.ProfileId);
                content.AddAttribute(121, "ValueChanged", EventCallback.Factory.Create<string>(this, value => credential.ProfileId = value));
                content.AddAttribute(122, "ValueExpression", (Expression<Func<string>>)(() => credential.ProfileId));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(124, "div");
                content.AddAttribute(125, "class", "d-flex flex-column gap-4 flex-grow-1");
                content.OpenComponent<SfTextBox>(126);
                content.AddAttribute(127, "Enabled", canEdit);
                content.AddAttribute(128, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Changehappend));
                content.AddAttribute(129, "CssClass", "e-outline");
                content.AddAttribute(130, "maxlength", "300");
                content.AddAttribute(131, "Placeholder", "API Key (*)");
                // Password input type masks the key on screen. Its required-mark label, like
                // Sender ID's, is a literal and is not translated.
                content.AddAttribute(132, "Type", InputType.Password);
                content.AddAttribute(133, "FloatLabelType", FloatLabelType.Auto);
                content.AddAttribute(134, "Value", credential.ApiKey);
                content.AddAttribute(135, "ValueChanged", EventCallback.Factory.Create<string>(this, value => credential.ApiKey = value));
                content.AddAttribute(136, "ValueExpression", (Expression<Func<string>>)(() => credential.ApiKey));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(138, "div");
                content.AddAttribute(139, "class", "d-flex flex-column gap-4 flex-grow-1");
                content.OpenComponent<SfTextBox>(140);
                content.AddAttribute(141, "Enabled", canEdit);
                content.AddAttribute(142, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Changehappend));
                content.AddAttribute(143, "CssClass", "e-outline");
                content.AddAttribute(144, "maxlength", "100");
                content.AddAttribute(145, "Placeholder", "Sender ID (*)");
                content.AddAttribute(146, "FloatLabelType", FloatLabelType.Auto);
                // Sender ID, like the API key, must be non-blank, or Save stores the credential as
                // disabled.
                content.AddAttribute(147, "Value", credential.SenderId);
                content.AddAttribute(148, "ValueChanged", EventCallback.Factory.Create<string>(this, value => credential.SenderId = value));
                content.AddAttribute(149, "ValueExpression", (Expression<Func<string>>)(() => credential.SenderId));
                content.CloseComponent();
                content.CloseElement();

                content.CloseElement();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }


}
