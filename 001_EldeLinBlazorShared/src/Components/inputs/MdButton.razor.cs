/*
 * Renders a configurable button that can ask for confirmation or a typed reason before running its
 * click callback, plus a small checkbox component. A click goes to HandleClick. It stops if the
 * button is disabled, opens the reason or confirmation dialog if one is requested, and otherwise
 * navigates and awaits OnClick while IsLoading shows a spinner. Both dialogs are always rendered
 * as Syncfusion SfDialog components whose visibility follows ShowReasonDialog and
 * ShowConfirmationDialog. Their confirm button calls HandleInvoke, which closes them and runs
 * OnReasonSpecefied with the typed Reason, or else OnClick. The Set* members build the class and
 * style strings from parameters, and languageHelper.IsRTL picks the display texts.
 */
using EldeLin.Application.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Components.inputs
{
    public class MdButton : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute on the button, the spinner wrapper, the icon and the
        /// inner content div, but not on the child components.
        /// </summary>
        private const string ScopeId = "b-1f1c797et2";

        [Inject]
        public NavigationManager NavManager { get; set; }= null!;
        [Inject]
        public helper.LanguageHelper languageHelper { get; set; }= null!;
        [Parameter]
        public bool IsWhite { get; set; }
        [Parameter]
        public bool Visible { get; set; } = true;
        [Parameter]
        public EventCallback OnClick { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; }= null!;
        [Parameter]
        public string NavLink { get; set; }= null!;
        [Parameter]
        public string IconClass { get; set; }= null!;
        [Parameter]
        public bool IsDisabled { get; set; } = false;
        [Parameter]
        public bool Confirm { get; set; } = false;
        /// <summary>
        /// Bound two-way to the confirmation SfDialog: HandleClick sets it, and HandleInvoke or the
        /// dialog's VisibleChanged clears it.
        /// </summary>
        public bool ShowConfirmationDialog { get; set; } = false;
        [Parameter]
        public string Tooltip { get; set; }= null!;
        [Parameter]
        public double FontSize { get; set; } = 1.35;
        /// <summary>
        /// Emitted only when SetMinWidth finds no Width.
        /// </summary>
        [Parameter]
        public string MinWidth { get; set; } = "5rem";
        [Parameter]
        public string Width { get; set; } = string.Empty;
        [Parameter]
        public string Height { get; set; } = string.Empty;
        [Parameter]
        public bool IsBold { get; set; } = true;
        [Parameter]
        public bool ShowLoading { get; set; } = true;
        /// <summary>
        /// SetColor maps this to a CSS class; an unset value is Blue, the enum's first member.
        /// </summary>
        [Parameter]
        public Colors Color { get; set; }
        public enum Colors
        {
            Blue, Red, White, Green, Yellow, Gray, NavyWhite, Secondary, Light
        }
        [CascadingParameter]
        public Shared.Error error { get; set; }= null!;

        [Parameter]
        public string Type { get; set; } = "button";

        /// <summary>
        /// When not empty, replaces the localized Content question in the confirmation dialog.
        /// </summary>
        [Parameter]
        public string ConfirmationDialogText { get; set; } = string.Empty;
        /// <summary>
        /// Takes priority over Confirm: a click opens the reason dialog, and its OK button runs
        /// OnReasonSpecefied instead of OnClick.
        /// </summary>
        [Parameter]
        public bool SpecifyReason { get; set; }
        [Parameter]
        public EventCallback<string> OnReasonSpecefied { get; set; }
        /// <summary>
        /// Bound two-way to the reason SfDialog in the same way as ShowConfirmationDialog.
        /// </summary>
        public bool ShowReasonDialog { get; set; }
        [Parameter]
        public string CssClass { get; set; } = string.Empty;
        /// <summary>
        /// Blocks HandleClick from running again while OnClick is still awaited, and decides which
        /// spinner is rendered; StartLoading and EndLoading let a parent set it directly.
        /// </summary>
        public bool IsLoading { get; set; } = false;
        [Parameter]
        public LoadingTypes LoadingType { get; set; } = LoadingTypes.Button;
        public enum LoadingTypes
        {
            FullScreen, Button
        }
        [Parameter]
        public string Id { get; set; } = Guid.NewGuid().ToString();
        [Parameter]
        public int TabIndex { get; set; }
        /// <summary>
        /// Holds the text typed in the reason dialog's MdTextBox, which is limited to 200
        /// characters; nothing here clears it after OnReasonSpecefied runs, so it keeps its value
        /// between openings.
        /// </summary>
        public string Reason { get; set; } = string.Empty;
        /// <summary>
        /// These localized texts switch on IsRTL alone; Header is the title of the confirmation
        /// dialog.
        /// </summary>
        public string Header
        {
            get
            {
                if (!languageHelper.IsRTL) return "Confirmation";
                else
                    return "تأكيد";
            }
        }
        public string Content
        {
            get
            {
                if (!languageHelper.IsRTL) return "Are you sure you want to continue";
                else
                    return "هل أنت متأكد أنك تريد الاستمرار";
            }
        }

        /// <summary>
        /// Text of the single primary button in both dialogs.
        /// </summary>
        public string Ok
        {
            get
            {
                if (!languageHelper.IsRTL) return "Yes";
                else
                    return "نعم";
            }
        }
        /// <summary>
        /// Title of the reason dialog.
        /// </summary>
        public string Label
        {
            get
            {
                if (!languageHelper.IsRTL) return "Reason";
                else
                    return "السبب";
            }
        }
        public string SetClass
        {
            get
            {
                if (!IsWhite) return "blue-button";
                else
                    return "white-button";
            }
        }
        public string SetBold
        {
            get
            {
                if (!IsBold) return string.Empty;
                else
                    return "font-weight:bold;";
            }
        } 
        /// <summary>
        /// Adds the disable class for styling only; HandleClick is what blocks the click, since no
        /// HTML disabled attribute is rendered.
        /// </summary>
        public string SetDisable
        {
            get
            {
                if (!IsDisabled) return string.Empty;
                else
                    return "disable";
            }
        }
        /// <summary>
        /// The default FontSize of 1.35 gives font-size:1.35rem;.
        /// </summary>
        public string SetFontSize
        {
            get
            {
                return $"font-size:{FontSize}rem;";
            }
        }
        /// <summary>
        /// When Width.IsNullOrEmpty() is false, the min-width rule is dropped so that Width alone
        /// sizes the button; otherwise the default MinWidth gives min-width:5rem;.
        /// </summary>
        public string SetMinWidth
        {
            get
            {
                if (!Width.IsNullOrEmpty())
                {
                    return string.Empty;
                }
                else
                    return "min-width:" + MinWidth + ";";
            }
        }
        /// <summary>
        /// Always emitted; with the default empty Width it yields width:; which browsers ignore as
        /// an invalid declaration.
        /// </summary>
        public string SetWidth
        {
            get
            {
                return "width:" + Width + ";";
            }
        }
        public string SetHeight
        {
            get
            {
                return "height:" + Height + ";";
            }
        }
        /// <summary>
        /// The order of checks matters: disabled, then reason, then confirmation come before
        /// anything runs, so with SpecifyReason or Confirm the first click only opens a dialog and
        /// OnClick waits for HandleInvoke. Navigation comes before the IsLoading check, so a second
        /// click during loading still navigates but does not invoke OnClick again.
        /// </summary>
        public async Task HandleClick()
        {
            // Records whether this call set IsLoading, so the finally block clears only a load it
            // started and not one begun by an earlier click or by StartLoading.
            var started = false;
            try
            {
                if (IsDisabled) return;
                if (SpecifyReason)
                {
                    ShowReasonDialog = true;
                    return;
                }
                if (Confirm)
                {
                    ShowConfirmationDialog = true;
                    return;
                }
                if (!string.IsNullOrEmpty(NavLink))
                {
                    NavManager.NavigateTo(NavLink);
                }
                // Ignores the click while a previous OnClick is still being awaited.
                if (IsLoading) return;
                IsLoading = true;
                started = true;
                // Blazor re-renders this component when the handler first yields, so the spinner
                // shows while this await is pending.
                await OnClick.InvokeAsync();
                IsLoading = false;
            }
            catch (HttpRequestException)
            {
                throw;
            }
            finally
            {
                // Clears IsLoading even when OnClick throws, so the button does not stay in its
                // loading state.
                if (started) IsLoading = false;
            }
        }
        /// <summary>
        /// The OK button of either dialog calls this. It closes both dialogs and navigates. It then
        /// runs OnReasonSpecefied with Reason when SpecifyReason is set, and OnClick otherwise.
        /// Unlike HandleClick, it does not check IsDisabled or IsLoading.
        /// </summary>
        public async Task HandleInvoke()
        {
            ShowConfirmationDialog = false;
            ShowReasonDialog = false;
            if (!string.IsNullOrEmpty(NavLink))
            {
                NavManager.NavigateTo(NavLink);
            }
            IsLoading = true;
            if (SpecifyReason)
            {
                await OnReasonSpecefied.InvokeAsync(Reason);
                IsLoading = false;
                return;
            }
            await OnClick.InvokeAsync();
            IsLoading = false;
        }
        /// <summary>
        /// For a parent that holds a reference to show the spinner outside a click; StateHasChanged
        /// is needed because the call does not come from this component's own event handler.
        /// </summary>
        public void StartLoading()
        {
            IsLoading = true;
            StateHasChanged();
        }
        public void EndLoading()
        {
            IsLoading = false;
            StateHasChanged();
        }
        /// <summary>
        /// IsWhite is checked first, so IsWhite true with Color Red still returns white-button; the
        /// default branch catches only values outside the enum, such as a cast integer.
        /// </summary>
        public string SetColor()
        {
            if (IsWhite)
            {
                return "white-button";
            }
            switch (Color)
            {
                case Colors.Blue:
                    return "blue-button";
                case Colors.White:
                    return "white-button";
                case Colors.Red:
                    return "red-button";
                case Colors.Green:
                    return "green-button";
                case Colors.Yellow:
                    return "yellow-button";
                case Colors.Gray:
                    return "gray-button";
                case Colors.NavyWhite:
                    return "navy-white-button";
                case Colors.Secondary:
                    return "secondary-button";
                case Colors.Light:
                    return "light-button";
                default:
                    return "blue-button";
            }
        }

        /// <summary>
        /// The sequence numbers are fixed constants for each call site so that Blazor's diff can
        /// match the same elements and components across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (Visible)
            {
                __builder.OpenElement(0, "button");
                __builder.AddAttribute(1, "tabindex", TabIndex);
                __builder.AddAttribute(2, "title", Tooltip);
                __builder.AddAttribute(3, "type", Type);
                // With default parameters in LTR mode this gives "button  blue-button  "; the
                // extra spaces do no harm in a class list.
                __builder.AddAttribute(4, "class", $"button {CssClass} {SetColor()} {SetDisable} {(languageHelper.IsRTL ? "rtl" : "")}");
                __builder.AddAttribute(5, "style", $"{SetBold} {SetFontSize} {SetMinWidth} {SetWidth} {SetHeight}");
                // Every click goes through HandleClick, and through the EventCallback the
                // component re-renders after it completes.
                __builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
                __builder.AddAttribute(7, ScopeId);
                // In Button mode the icon and ChildContent are still rendered, but with opacity:0,
                // so the button keeps its size while the spinner shows.
                if (IsLoading && ShowLoading && LoadingType == LoadingTypes.Button)
                {
                    __builder.OpenElement(8, "div");
                    __builder.AddAttribute(9, "class", "spinner-wrapper");
                    __builder.AddAttribute(10, ScopeId);
                    __builder.OpenComponent<LoadingSpinner>(11);
                    // Passes true unless the button is white, either through IsWhite or through
                    // Color.White.
                    __builder.AddAttribute(12, "White", !IsWhite && Color != Colors.White);
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    if (!string.IsNullOrEmpty(IconClass))
                    {
                        __builder.OpenElement(13, "i");
                        __builder.AddAttribute(14, "style", "opacity:0;");
                        __builder.AddAttribute(15, "class", IconClass);
                        __builder.AddAttribute(16, ScopeId);
                        __builder.CloseElement();
                    }
                    __builder.OpenElement(17, "div");
                    __builder.AddAttribute(18, "style", "opacity:0;");
                    __builder.AddAttribute(19, ScopeId);
                    __builder.AddContent(20, ChildContent);
                    __builder.CloseElement();
                }
                else
                {
                    if (!string.IsNullOrEmpty(IconClass))
                    {
                        __builder.OpenElement(21, "i");
                        __builder.AddAttribute(22, "class", IconClass);
                        __builder.AddAttribute(23, ScopeId);
                        __builder.CloseElement();
                    }
                    __builder.AddContent(24, ChildContent);
                }
                __builder.CloseElement();
                // The full-screen spinner sits outside the button element, as a sibling after it.
                if (IsLoading && ShowLoading && LoadingType == LoadingTypes.FullScreen)
                {
                    __builder.OpenComponent<LoadingSpinner>(25);
                    __builder.AddAttribute(26, "LoadingType", LoadingTypes.FullScreen);
                    __builder.CloseComponent();
                }
            }

            // The confirmation dialog is always in the tree and only its Visible flag changes;
            // VisibleChanged keeps ShowConfirmationDialog in step when the dialog closes itself,
            // for example through its close icon.
            __builder.OpenComponent<SfDialog>(27);
            __builder.AddAttribute(28, "Width", "300px");
            __builder.AddAttribute(29, "IsModal", true);
            __builder.AddAttribute(30, "AllowDragging", true);
            __builder.AddAttribute(31, "ShowCloseIcon", true);
            __builder.AddAttribute(32, "Visible", ShowConfirmationDialog);
            __builder.AddAttribute(33, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowConfirmationDialog = value));
            __builder.AddAttribute(34, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(35);
                dialog.AddAttribute(36, "Header", (RenderFragment)(header => header.AddContent(37, Header)));
                dialog.AddAttribute(38, "Content", (RenderFragment)(content =>
                {
                    // Falls back to the localized Content question when no custom text is given.
                    if (string.IsNullOrEmpty(ConfirmationDialogText))
                        content.AddContent(39, Content);
                    else
                        content.AddContent(40, ConfirmationDialogText);
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(42);
                dialog.AddAttribute(43, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(44);
                    buttons.AddAttribute(45, "IsPrimary", true);
                    buttons.AddAttribute(46, "Content", Ok);
                    buttons.AddAttribute(47, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleInvoke));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            __builder.CloseComponent();

            // The reason dialog follows the same pattern as the confirmation dialog, with a text
            // box in place of a fixed question.
            __builder.OpenComponent<SfDialog>(49);
            __builder.AddAttribute(50, "ShowCloseIcon", true);
            __builder.AddAttribute(51, "IsModal", true);
            __builder.AddAttribute(52, "AllowDragging", true);
            __builder.AddAttribute(53, "Width", "400px");
            __builder.AddAttribute(54, "Visible", ShowReasonDialog);
            __builder.AddAttribute(55, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowReasonDialog = value));
            __builder.AddAttribute(56, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(57);
                dialog.AddAttribute(58, "Header", (RenderFragment)(header => header.AddContent(59, Label)));
                dialog.AddAttribute(60, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<MdTextBox>(61);
                    content.AddAttribute(62, "Multiline", true);
                    content.AddAttribute(63, "MaxLength", 200);
                    content.AddAttribute(64, "Value", Reason);
                    // Writes each edit back to Reason, which HandleInvoke then passes to
                    // OnReasonSpecefied.
                    content.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Reason = value));
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(67);
                dialog.AddAttribute(68, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(69);
                    buttons.AddAttribute(70, "IsPrimary", true);
                    buttons.AddAttribute(71, "Content", Ok);
                    buttons.AddAttribute(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleInvoke));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
    /// <summary>
    /// Reports the toggled value but never changes its own state: isChecked follows only the
    /// IsChecked parameter, so the parent must pass the new value back for the box to stay changed.
    /// </summary>
    public class CheckBox : ComponentBase
    {
        private bool isChecked;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "input");
            __builder.AddAttribute(1, "checked", isChecked);
            __builder.AddAttribute(2, "class", "form-check-input");
            __builder.AddAttribute(3, "type", "checkbox");
            __builder.AddAttribute(4, "id", "flexCheckDefault");
            __builder.AddAttribute(5, "onchange", new Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(handleClick));
            __builder.CloseElement();
        }
        [Parameter]
        public bool IsChecked { get; set; }

        protected override void OnParametersSet()
        {
            // Copies the parameter each time parameters are set, overwriting the local field.
            isChecked = IsChecked;
        }
        [Parameter]
        public EventCallback<bool> OnClick { get; set; }
        /// <summary>
        /// Sends the opposite of the last parameter value, so IsChecked false reports true; the
        /// event's own value is not read.
        /// </summary>
        public void handleClick(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            OnClick.InvokeAsync(!isChecked);
        }

    }
}
