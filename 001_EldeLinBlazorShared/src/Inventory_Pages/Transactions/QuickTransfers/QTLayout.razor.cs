/*
 * Builds the layout for quick-transfer pages by hand through a RenderTreeBuilder: a grid page with
 * a top menu bar, the routed page's Body, a fixed footer, then a toast host and an inline style
 * block. The top bar holds a back arrow followed by the company, culture, user and lock-screen
 * components. The injected language helper's IsRTL is read on each render; for right-to-left
 * languages it sets the page direction and turns the back arrow to point right. Clicking the arrow
 * runs GoBack, which moves the browser one step back in its history through JS interop.
 */
using Blazored.Toast;
using Blazored.Toast.Configuration;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.QuickTransfers
{
    public class QTLayout : LayoutComponentBase
    {
        /// <summary>
        /// Added as raw markup, so Blazor treats the footer as one fixed block and does not diff
        /// inside it.
        /// </summary>
        private const string FooterMarkup =
            "<footer><div class=\"footer-content\" style=\"font-size:15px\"><p><img src=\"images/company-logo.webp\" alt=\"Example Tech\" height=\"50\"></p>\n            <p>  &copy; Example Technology. All rights reserved.</p>\n            <p>Contact : 5550100</p></div></footer>";

        /// <summary>
        /// The .page grid has a zero-width first column, so the SideBar area takes no space and
        /// body fills the width; the footer is fixed to the viewport bottom rather than placed in a
        /// grid row.
        /// </summary>
        private const string StyleMarkup =
            "<style>\n\n    .main-info-Card {\n        border-radius: 1rem;\n        margin: 10px;\n        height: 95%;\n        background-color: #f9f9f9;\n        box-shadow: 0 4px 8px rgba(0, 0, 0, 0.1);\n    }\n\n    .body {\n        grid-area: body;\n        margin: 1rem;\n        box-shadow: 0px 0px 0.6rem #6B6B6B;\n        border-radius: 0.5rem;\n        overflow: auto;\n        background-color: #F5F8FD;\n        padding: 1rem;\n    }\n\n    .font-20 {\n        font-size: 20px;\n    }\n\n    footer {\n        background-color: #CBD8EB; /* Change to your desired background color */\n        color: #2c3e50; /* Change to your desired text color */\n        text-align: center;\n        position: fixed;\n        bottom: 0;\n        width: 100%;\n        box-shadow: 0px -3px 5px rgba(0, 0, 0, 0.1); /* Add a shadow to the top */\n    }\n\n    .footer-content {\n        display: flex;\n        justify-content: space-around;\n        align-items: center;\n    }\n\n        .footer-content p {\n            margin: 0;\n        }\n\n\n    .main-menu {\n        grid-area: mainMenu;\n        display: flex;\n        justify-content: space-between;\n        position: relative;\n        padding: 0px 10px 0px 10px;\n        box-shadow: 0px -3px 5px rgba(0, 0, 0, 0.1); /* Add a shadow to the top */\n    }\n\n    .menu {\n        display: flex;\n        align-items: center;\n        min-width: 0;\n        color: #2c3e50 !important;\n    }\n\n    .page {\n        overflow-x: hidden;\n        width: 100vw;\n        height: 100vh;\n        display: grid;\n        grid-template-columns: 0px 1fr;\n        grid-template-rows: 46px 1fr 50px;\n        grid-template-areas:\n            'mainMenu mainMenu'\n            'SideBar body ';\n        transition: 0.2s ease-in-out;\n    }\n</style>";

        /// <summary>
        /// Used only by GoBack to reach the browser's JavaScript.
        /// </summary>
        [Inject]
        IJSRuntime JSRuntime { get; set; }

        /// <summary>
        /// IsRTL is read several times per render, so a language change shows up the next time this
        /// layout renders.
        /// </summary>
        [Inject]
        private helper.LanguageHelper _languageHelper { get; set; }

        /// <summary>
        /// Each call site keeps a fixed literal sequence number because Blazor's diff matches
        /// frames by it; reusing or reordering numbers would break updates. Every OpenElement or
        /// OpenComponent needs a matching Close at the same nesting level.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page");
            // For example, when IsRTL is true this gives "height:100vh; direction: rtl;", and
            // otherwise "height:100vh; ".
            builder.AddAttribute(2, "style", "height:100vh; " + (_languageHelper.IsRTL ? "direction: rtl;" : ""));

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "tabindex", "0");
            builder.AddAttribute(5, "class", "main-menu " + (_languageHelper.IsRTL ? "direction: rtl;" : ""));
            builder.AddAttribute(6, "style", "background-color: #CBD8EB;");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "menu " + (_languageHelper.IsRTL ? "direction: rtl;" : ""));
            // The back arrow points toward where reading starts: left for left-to-right, right for
            // right-to-left.
            var backIconClass = _languageHelper.IsRTL ? "fa-solid fa-arrow-right" : "fa-solid fa-arrow-left";
            builder.OpenElement(9, "i");
            builder.AddAttribute(10, "class", backIconClass);
            builder.AddAttribute(11, "style", "font-size: large;");
            // The callback is bound to this component, so the layout re-renders once GoBack's task
            // completes.
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoBack));
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(13, "\n\n        ");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "menu");
            builder.OpenComponent<Companyswitcher>(16);
            builder.CloseComponent();
            builder.AddMarkupContent(17, "\n            ");
            builder.OpenComponent<CultureSwitcher>(18);
            builder.CloseComponent();
            builder.AddMarkupContent(19, "\n            ");
            builder.OpenComponent<UserComp>(20);
            builder.CloseComponent();
            builder.AddMarkupContent(21, "\n            ");
            builder.OpenComponent<LockScreen>(22);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(23, "\n\n\n    ");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "body");
            // Body is the content of the current routed page, supplied through
            // LayoutComponentBase.
            builder.AddContent(26, Body);
            builder.CloseElement();

            builder.AddMarkupContent(27, "\n\n\n\n    ");
            builder.AddMarkupContent(28, FooterMarkup);
            // Closes the outer page div, so the footer is its last child.
            builder.CloseElement();

            builder.AddMarkupContent(29, "\n\n");
            // The toast host sits after the page div, not inside it, and shows toasts at top
            // centre with a close button, a progress bar and FontAwesome icon classes.
            builder.OpenComponent<BlazoredToasts>(30);
            builder.AddAttribute(31, "Position", Blazored.Toast.Configuration.ToastPosition.TopCenter);
            builder.AddAttribute(32, "Timeout", 10);
            builder.AddAttribute(33, "IconType", IconType.FontAwesome);
            builder.AddAttribute(34, "SuccessClass", "success-toast-override");
            builder.AddAttribute(35, "SuccessIcon", "fa fa-thumbs-up");
            builder.AddAttribute(36, "WarningIcon", "fa fa-exclamation-triangle");
            builder.AddAttribute(37, "ErrorIcon", "fa fa-bug");
            builder.AddAttribute(38, "ShowCloseButton", true);
            builder.AddAttribute(39, "ShowProgressBar", true);
            builder.CloseComponent();

            builder.AddMarkupContent(40, "\n\n");
            // The style block is emitted last, but its rules still apply to the whole document.
            builder.AddMarkupContent(41, StyleMarkup);
        }

        public async Task GoBack()
        {
            // "history.back" is looked up as a path on the browser's global object, and the call
            // is awaited only until the JS call returns.
            await JSRuntime.InvokeVoidAsync("history.back");
        }
    }
}
