/*
 * Renders a modal Syncfusion dialog that works either as a notice with a single Ok button or as a
 * Yes/Cancel confirmation, building its render tree by hand. Visibility is two-way bound through
 * IsVisible and IsVisibleChanged. The dialog's own VisibleChanged and the Ok and default Cancel
 * buttons all write IsVisible, whose setter notifies the parent and, on hiding, restores the
 * texts, icon and button mode to their defaults. Yes runs PerformAction, and Cancel runs
 * PerformCancelAction only when an OnCancelAction is bound; both await the caller's callback and
 * then report false to the parent. An empty header or message falls back to a language-dependent
 * default.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.ECommerce.Component
{
    [Authorize]
    public class ECommerceDialogBox : ComponentBase
    {
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Parameter] public bool ShowOkButton { get; set; }
        /// <summary>
        /// Backing field for IsVisible, starting hidden; the setter compares against it so that
        /// assigning the current value again does nothing.
        /// </summary>
        private bool _IsVisible = false;
        [Parameter]
        public bool IsVisible
        {
            get => _IsVisible;
            set
            {
                // Returning early on an unchanged value stops a re-render that passes the same
                // parameter from notifying the parent again or wiping the texts a second time.
                if (_IsVisible == value)
                    return;

                _IsVisible = value;
                // A property setter cannot await, so the callback is started and not waited on;
                // the reset below does not depend on it finishing.
                IsVisibleChanged.InvokeAsync(value);
                // Only hiding resets. For example, showing with HeaderText "Saved" and then hiding
                // leaves HeaderText empty, so the next show uses the default header unless the
                // parent supplies the text again.
                if (!value)
                    ResetComponent();
            }
        }
        [Parameter] public EventCallback<bool> IsVisibleChanged { get; set; }
        [Parameter] public string HeaderText { get; set; } = string.Empty;
        [Parameter] public string Message { get; set; } = string.Empty;
        [Parameter] public string IconClass { get; set; } = "fa-solid fa-check-circle";
        [Parameter] public string IconColor { get; set; } = "green";
        [Parameter] public bool ShowButtons { get; set; } = true;
        [Parameter] public EventCallback OnClickAction { get; set; } = EventCallback.Empty;
        [Parameter] public EventCallback OnCancelAction { get; set; } = EventCallback.Empty;
        /// <summary>
        /// Sequence numbers are fixed literals per position so Blazor's diffing can match frames
        /// between renders; any added frame needs its own unique number. The fixed ID
        /// "EcoDialogeBox" is what the style block at the end targets through the derived ids such
        /// as EcoDialogeBox_dialog-header.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(0);
            builder.AddAttribute(1, "ID", "EcoDialogeBox");
            builder.AddAttribute(2, "Width", "500px");
            builder.AddAttribute(3, "IsModal", true);
            // The close icon is tied to ShowButtons, so with ShowButtons false the dialog has
            // neither footer buttons nor a header close icon.
            builder.AddAttribute(4, "ShowCloseIcon", ShowButtons);
            builder.AddAttribute(5, "Visible", IsVisible);
            // Closing from the dialog itself goes through the IsVisible setter, so the parent is
            // notified and the component resets, just as with the Ok button.
            builder.AddAttribute(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, __value => IsVisible = __value));
            builder.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(8);
                __builder2.AddAttribute(9, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(10, "h6");
                    // A null or empty HeaderText falls back to the Header property, which picks
                    // the text by IsRTL.
                    __builder3.AddContent(11, string.IsNullOrEmpty(HeaderText) ? Header : HeaderText);
                    __builder3.CloseElement();
                }
                ));
                __builder2.AddAttribute(12, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(13, "div");
                    __builder3.AddAttribute(14, "class", "d-flex justify-content-start mt-4");
                    __builder3.AddAttribute(15, "style", "align-items: center;");
                    __builder3.OpenElement(16, "i");
                    __builder3.AddAttribute(17, "class", this.IconClass);
                    __builder3.AddAttribute(18, "aria-hidden", "true");
                    // IconColor is placed straight into the inline style; with "red" the result is
                    // "font-size: 5rem; color: red;".
                    __builder3.AddAttribute(19, "style", "font-size: 5rem; color: " + this.IconColor + ";");
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(20, "\n                ");
                    __builder3.OpenElement(21, "h2");
                    __builder3.AddAttribute(22, "class", "DialogMessage");
                    __builder3.AddAttribute(23, "style", "padding: 0 1.5rem; display: inline-block; font-weight: normal;");
                    // A null or empty Message falls back to the Content property, the default
                    // confirmation question.
                    __builder3.AddContent(24, string.IsNullOrEmpty(Message) ? Content : Message);
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(25, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogButtons>(26);
                __builder2.AddAttribute(27, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Three layouts: ShowButtons false renders no buttons, ShowOkButton true
                    // renders only Ok, and otherwise Cancel followed by Yes.
                    if (ShowButtons)
                    {
                        if (ShowOkButton)
                        {
                            __builder3.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(28);
                            __builder3.AddAttribute(29, "IsPrimary", true);
                            __builder3.AddAttribute(30, "IconCss", "fa-solid fa-check");
                            __builder3.AddAttribute(31, "CssClass", "Confirm-button");
                            __builder3.AddAttribute(32, "Content", _languageHelper.IsRTL ? "حسنا" : "Ok");
                            // Ok only hides the dialog through the setter; OnClickAction is not
                            // invoked in this layout.
                            __builder3.AddAttribute(33, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => IsVisible = false));
                            __builder3.CloseComponent();
                        }
                        else
                        {
							// OnCancelAction defaults to EventCallback.Empty, so equality with
							// Empty means the parent bound no cancel handler. Then Cancel just
							// hides locally; otherwise it goes through PerformCancelAction so the
							// handler runs first.
							if (this.OnCancelAction.Equals(EventCallback.Empty))
							{
								__builder3.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(34);
								__builder3.AddAttribute(35, "IsPrimary", false);
								__builder3.AddAttribute(36, "IconCss", "fa-solid fa-times");
								__builder3.AddAttribute(37, "CssClass", "Cancel-button");
								__builder3.AddAttribute(38, "Content", _languageHelper.IsRTL ? "إلغاء" : "Cancel");
								__builder3.AddAttribute(39, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => IsVisible = false));
								__builder3.CloseComponent();
							}
							else
							{
								__builder3.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(40);
								__builder3.AddAttribute(41, "IsPrimary", false);
								__builder3.AddAttribute(42, "IconCss", "fa-solid fa-times");
								__builder3.AddAttribute(43, "CssClass", "Cancel-button");
								__builder3.AddAttribute(44, "Content", _languageHelper.IsRTL ? "إلغاء" : "Cancel");
								__builder3.AddAttribute(45, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, PerformCancelAction));
								__builder3.CloseComponent();
							}
                            // In confirmation mode Yes is always rendered after Cancel and runs
                            // PerformAction.
                            __builder3.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(46);
                            __builder3.AddAttribute(47, "IsPrimary", true);
                            __builder3.AddAttribute(48, "IconCss", "fa-solid fa-check");
                            __builder3.AddAttribute(49, "CssClass", "Confirm-button");
                            __builder3.AddAttribute(50, "Content", _languageHelper.IsRTL ? "نعم" : "Yes");
                            __builder3.AddAttribute(51, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, PerformAction));
                            __builder3.CloseComponent();
                        }
                    }
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            builder.CloseComponent();
            builder.AddMarkupContent(52, "\n\n\n");
            // The style block is emitted on each render as ordinary markup, so its rules apply to
            // the whole page. The h6 rule affects every h6, not just this dialog's header, and the
            // id-based rules match any instance, since all share the same ID.
            builder.AddMarkupContent(53, "<style>\n    div#EcoDialogeBox_dialog-header {\n        background-color: #1D2671;\n        background-image: linear-gradient(to bottom right, #0f0c43, #302b75);\n        padding: 1rem 2rem;\n    }\n\n    div#EcoDialogeBox_title {\n        font-size: 2rem;\n        color: white;\n    }\n\n    div#EcoDialogeBox span.e-icon-dlg-close.e-icons.e-btn-icon {\n        font-size: 2rem !important;\n        color: white !important;\n    }\n\n    div#EcoDialogeBox_dialog-content {\n        padding-bottom: 0.6rem;\n    }\n\n    .DialogMessage {\n        font-size: 1.8rem;\n        font-weight: bold;\n        color: #606060;\n    }\n\n    h6 {\n        font-weight: bold !important;\n        font-size: 2rem !important;\n        color: white !important;\n    }\n\n    .e-dialog .e-dlg-content {\n        padding: 12px;\n    }\n\n    button.e-control.e-btn.e-lib.e-flat.Confirm-button.e-primary {\n        background: green !important;\n        color: white !important;\n        border-radius: 6px;\n        font-size: 1.5rem;\n        width: 80px;\n    }\n\n    button.e-control.e-btn.e-lib.e-flat.Cancel-button {\n        background: #808080 !important;\n        color: white !important;\n        border-radius: 6px;\n        font-size: 1.5rem;\n        width: 100px !important;\n    }\n</style>");
        }
        /// <summary>
        /// Default header text used when HeaderText is empty; English unless the language helper
        /// reports right-to-left.
        /// </summary>
        public string Header
        {
            get
            {
                if (!_languageHelper.IsRTL)
                    return "Confirmation";
                else
                    return "تأكيد";
            }
        }
        /// <summary>
        /// Default message used when Message is empty, chosen by IsRTL like Header.
        /// </summary>
        public string Content
        {
            get
            {
                if (!_languageHelper.IsRTL)
                    return "Are You Sure About The Action?";
                else
                    return "هل أنت متأكد أنك تريد الاستمرار";
            }
        }
        /// <summary>
        /// Calls specified events
        /// </summary>
        public async Task PerformAction()
        {
            // The caller's action is awaited before the parent is told to hide. The setter is not
            // used here, so the internal flag and the reset change only when the parent passes
            // IsVisible false back in, as a two-way binding does.
            await OnClickAction.InvokeAsync();
            await IsVisibleChanged.InvokeAsync(false);
        }
		// cancel action
		public async Task PerformCancelAction()
		{
			// Same order as PerformAction: the cancel handler completes first, then false is
			// reported to the parent.
			await OnCancelAction.InvokeAsync();
			await IsVisibleChanged.InvokeAsync(false);
		}
        /// <summary>
        /// Reset Dialog Box to default values
        /// </summary>
        private void ResetComponent()
        {
            // These assignments overwrite parameter properties and stay in effect until the parent
            // sets them again. ShowOkButton false means the next show defaults to the Yes/Cancel
            // layout.
            this.HeaderText = string.Empty;
            this.Message = string.Empty;
            this.IconClass = "fa-solid fa-check-circle";
            this.IconColor = "green";
            this.ShowOkButton = false;
        }
    }
}
