/*
 * Renders a modal Syncfusion confirmation dialog whose header, icon, message and buttons come from
 * parameters, with English or right-to-left wording chosen through the injected language helper.
 * Visibility is two-way bound: the IsVisible setter reports each change through IsVisibleChanged
 * and, on hiding, puts the look parameters back to their defaults so a later showing does not
 * inherit them. BuildRenderTree places the dialog and its style block, BuildDialogContent fills
 * the header and body, and BuildDialogButtons picks a single Ok button, Cancel plus Yes, or no
 * buttons. The Yes handler and a parent-supplied Cancel handler run the parent's callback first
 * and then report false through IsVisibleChanged.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.PointofSales.Components;

[Authorize]
public class PosDialogBox : ComponentBase
{
    /// <summary>
    /// The selectors are built on the "PosDialogeBox" ID given to the dialog in BuildRenderTree, so
    /// renaming one means renaming the other.
    /// </summary>
    private const string DialogStyle = "<style>\n    div#PosDialogeBox_dialog-header {\n        background-color: #e63611;\n        background-image: linear-gradient(to bottom right, #e63611, #fa6e00);\n        padding: 1rem 2rem;\n        margin-bottom: 2rem;\n    }\n\n    div#PosDialogeBox_title {\n        font-size: 2rem;\n        color: white;\n    }\n\n    div#PosDialogeBox span.e-icon-dlg-close.e-icons.e-btn-icon {\n        font-size: 2rem !important;\n        color: white !important;\n    }\n\n    div#PosDialogeBox_dialog-content {\n        padding-bottom: 0.6rem;\n    }\n\n    .DialogMessage {\n        font-size: 1.8rem;\n        font-weight: bold;\n        color: #606060;\n    }\n\n    h6 {\n        font-weight: bold !important;\n        font-size: 2rem !important;\n        color: white !important;\n    }\n\n    .e-dialog .e-dlg-content {\n        padding: 12px;\n    }\n\n    button.e-control.e-btn.e-lib.e-flat.Confirm-button.e-primary {\n        background: green !important;\n        color: white !important;\n        border-radius: 6px;\n        font-size: 1.5rem;\n        width: 80px;\n    }\n\n    button.e-control.e-btn.e-lib.e-flat.Cancel-button {\n        background: #808080 !important;\n        color: white !important;\n        border-radius: 6px;\n        font-size: 1.5rem;\n        width: 100px !important;\n    }\n</style>";

    [Inject]
    public helper.LanguageHelper _languageHelper { get; set; }
    /// <summary>
    /// When true, one Ok button replaces Cancel and Yes; it is set back to false whenever the
    /// dialog hides.
    /// </summary>
    [Parameter]
    public bool ShowOkButton { get; set; } = false;

    [Parameter]
    public string HeaderText { get; set; } = string.Empty;

    /// <summary>
    /// Non-empty text here wins over ChildContent; when empty, the localized Content question is
    /// shown unless ChildContent is given.
    /// </summary>
    [Parameter]
    public string Message { get; set; } = string.Empty;

    /// <summary>Markup shown in place of the default question when no Message is given.</summary>
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string IconClass { get; set; } = "fa-solid fa-check-circle";

    [Parameter]
    public string IconColor { get; set; } = "green";

    /// <summary>
    /// Also drives ShowCloseIcon, so false removes both the buttons and the close icon.
    /// </summary>
    [Parameter]
    public bool ShowButtons { get; set; } = true;

    [Parameter]
    public EventCallback OnClickAction { get; set; } = EventCallback.Empty;

    /// <summary>
    /// Left as EventCallback.Empty, Cancel only hides the dialog; once set, Cancel runs it through
    /// PerformCancelAction.
    /// </summary>
    [Parameter]
    public EventCallback OnCancelAction { get; set; } = EventCallback.Empty;

    [Parameter]
    public bool IsVisible
    {
        get
        {
            return _IsVisible;
        }
        set
        {
            // Blazor assigns parameters on every parent render, so this guard keeps the callback
            // and the reset from firing when the value has not changed.
            if (_IsVisible == value)
                return;

            _IsVisible = value;
            // The setter cannot await, so the parent is notified without waiting, and this happens
            // before the reset below.
            IsVisibleChanged.InvokeAsync(value);

            // Only hiding resets; showing keeps whatever the parent passed in.
            if (!value)
            {
                ResetComponent();
            }
        }
    }
    private bool _IsVisible = false;

    [Parameter]
    public EventCallback<bool> IsVisibleChanged { get; set; }

    public string Header
    {
        get
        {

            if (!_languageHelper.IsRTL)
            {
                return "Confirmation";
            }
            else
            {
                return "تأكيد";
            }
        }
    }
    /// <summary>
    /// Default question used when Message is empty; the wording follows IsRTL.
    /// </summary>
    public string Content
    {
        get
        {

            if (!_languageHelper.IsRTL)
            {
                return "Are You Sure About The Action?";
            }
            else
            {
                return "هل أنت متأكد أنك تريد الاستمرار";
            }
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers stay fixed per source position so the renderer can match frames between
        // renders; a new frame needs an unused number, as 54 was given to the ChildContent branch.
        builder.OpenComponent<SfDialog>(0);
        builder.AddAttribute(1, "ID", "PosDialogeBox");
        builder.AddAttribute(2, "Width", "500px");
        builder.AddAttribute(3, "IsModal", true);
        builder.AddAttribute(4, "ShowCloseIcon", ShowButtons);
        builder.AddAttribute(5, "Visible", IsVisible);
        // A visibility change reported by SfDialog, such as from its close icon, goes through the
        // IsVisible setter, so the parent is told and the fields are reset.
        builder.AddAttribute(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsVisible = value; }));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildDialogContent);
        builder.CloseComponent();
        builder.AddMarkupContent(52, "\n\n\n");
        // The style block is emitted after the dialog on every render.
        builder.AddMarkupContent(53, DialogStyle);
    }

    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogTemplates>(8);
        builder.AddAttribute(9, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(10, "h6");
            header.AddContent(11, HeaderText);
            header.CloseElement();
        }));
        builder.AddAttribute(12, "Content", (RenderFragment)(content =>
        {
            content.OpenElement(13, "div");
            content.AddAttribute(14, "class", "d-flex justify-content-start");
            content.AddAttribute(15, "style", "align-items: center;");
            content.OpenElement(16, "i");
            content.AddAttribute(17, "class", IconClass);
            content.AddAttribute(18, "aria-hidden", "true");
            // For example, IconColor "green" yields "font-size: 4rem; color: green;".
            content.AddAttribute(19, "style", "font-size: 4rem; color: " + IconColor + ";");
            content.CloseElement();
            content.AddMarkupContent(20, "\n                ");
            // ChildContent is used only when Message is empty; a Message of "Delete?" shows that
            // text even if ChildContent is set.
            if (ChildContent != null && string.IsNullOrEmpty(Message))
            {
                // Content given between the tags takes the place of the default question.
                content.AddContent(54, ChildContent);
            }
            else
            {
                content.OpenElement(21, "h2");
                content.AddAttribute(22, "class", "DialogMessage");
                content.AddAttribute(23, "style", "padding: 0 1.5rem; display: inline-block; font-weight: normal;");
                content.AddContent(24, string.IsNullOrEmpty(Message) ? Content : Message);
                content.CloseElement();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(25, "\n    ");
        builder.OpenComponent<DialogButtons>(26);
        builder.AddAttribute(27, "ChildContent", (RenderFragment)BuildDialogButtons);
        builder.CloseComponent();
    }

    private void BuildDialogButtons(RenderTreeBuilder builder)
    {
        if (!ShowButtons)
            return;

        // The early return keeps Cancel and Yes from being added after the Ok button.
        if (ShowOkButton)
        {
            builder.OpenComponent<DialogButton>(28);
            builder.AddAttribute(29, "IsPrimary", true);
            builder.AddAttribute(30, "IconCss", "fa-solid fa-check");
            builder.AddAttribute(31, "CssClass", "Confirm-button");
            builder.AddAttribute(32, "Content", _languageHelper.IsRTL ? "حسنا" : "Ok");
            // Going through the IsVisible setter both notifies the parent and resets the fields.
            builder.AddAttribute(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsVisible = false; }));
            builder.CloseComponent();
            return;
        }

        // With no cancel callback supplied, Cancel closes the dialog through the setter like Ok
        // does.
        if (OnCancelAction.Equals(EventCallback.Empty))
        {
            builder.OpenComponent<DialogButton>(34);
            builder.AddAttribute(35, "IsPrimary", false);
            builder.AddAttribute(36, "IconCss", "fa-solid fa-times");
            builder.AddAttribute(37, "CssClass", "Cancel-button");
            builder.AddAttribute(38, "Content", _languageHelper.IsRTL ? "إلغاء" : "Cancel");
            builder.AddAttribute(39, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsVisible = false; }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<DialogButton>(40);
            builder.AddAttribute(41, "IsPrimary", false);
            builder.AddAttribute(42, "IconCss", "fa-solid fa-times");
            builder.AddAttribute(43, "CssClass", "Cancel-button");
            builder.AddAttribute(44, "Content", _languageHelper.IsRTL ? "إلغاء" : "Cancel");
            builder.AddAttribute(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PerformCancelAction));
            builder.CloseComponent();
        }

        builder.OpenComponent<DialogButton>(46);
        builder.AddAttribute(47, "IsPrimary", true);
        builder.AddAttribute(48, "IconCss", "fa-solid fa-check");
        builder.AddAttribute(49, "CssClass", "Confirm-button");
        builder.AddAttribute(50, "Content", _languageHelper.IsRTL ? "نعم" : "Yes");
        builder.AddAttribute(51, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PerformAction));
        builder.CloseComponent();
    }

    /// <summary>
    /// Yes comes here; the parent's action finishes before the dialog reports itself hidden.
    /// </summary>
    public async Task PerformAction()
    {
        await OnClickAction.InvokeAsync();
        // _IsVisible is not changed here, so the reset runs once the parent passes false back in
        // through IsVisible.
        await IsVisibleChanged.InvokeAsync(false);
    }

    public async Task PerformCancelAction()
    {
        await OnCancelAction.InvokeAsync();
        await IsVisibleChanged.InvokeAsync(false);
    }

    /// <summary>
    /// Values the parent supplies again on its next render replace these; ShowButtons and the
    /// callbacks are left as they are.
    /// </summary>
    private void ResetComponent()
    {
        HeaderText = string.Empty;
        Message = string.Empty;
        IconClass = "fa-solid fa-check-circle";
        IconColor = "green";
        ShowOkButton = false;
    }
}
