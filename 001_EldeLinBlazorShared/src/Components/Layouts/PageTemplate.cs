/*
 * Builds a page shell out of optional render fragments. A header holds top-left, center and right
 * slots, an optional bottom row, optional header content and an optional tab strip. Below it sits
 * a body with the child content and an optional sidebar. The selected tab is kept in ActiveTab. It
 * starts as the first entry of Tabs, clicks on tabs change it, and it is cascaded as a string to
 * everything inside the body. Descendants can read the current tab through an unnamed string
 * cascading parameter, and each click re-renders the shell with the new value.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq;
using Syncfusion.Blazor.Navigations;


namespace EldeLin.Blazor.Shared.Components.Layouts
{
    public partial class PageTemplate : ComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }
        
        [Parameter]
        public RenderFragment? HeaderChildContent { get; set; }
        
        [Parameter]
        public RenderFragment? BottomLeft { get; set; }
        
        [Parameter]
        public RenderFragment? BottomRight { get; set; }

        [Parameter]
        public RenderFragment? TopLeft { get; set; }
        [Parameter]
        public RenderFragment? TopCenter { get; set; }
        [Parameter]
        public RenderFragment? OppOfTabs { get; set; }
        [Parameter]
        public RenderFragment? TopRight { get; set; }

        [Parameter]
        public RenderFragment? SideBar { get; set; }

        [Parameter]
        public bool RenderBottomRow { get; set; } = true;
        [Parameter]
        public string? BodyPadding { get; set; }
        [Parameter]
        public List<string> Tabs { get; set; } = new List<string>();

        /// <summary>
        /// Holds the selected tab's label, compared by value against each entry of Tabs. It stays
        /// empty when Tabs is empty, so no tab is marked active and the body receives an empty
        /// string.
        /// </summary>
        private string ActiveTab { get; set; } = string.Empty;

        /// <summary>
        /// Turns BodyPadding into an inline style. For example, "12px 0" gives "padding:12px 0",
        /// while null or "" gives an empty style, so the child-content div keeps whatever padding
        /// its CSS class sets.
        /// </summary>
        private string Padding {
            get {

                if(!string.IsNullOrEmpty(BodyPadding))
                {
                    return $"padding:{BodyPadding}";
                }

                return "";
            }
        }

        /// <summary>
        /// Runs once per component instance, so the first tab becomes the initial selection. Later
        /// parameter updates, including a new Tabs list, leave ActiveTab as it is.
        /// </summary>
        protected override void OnInitialized()
        {
            if (this.Tabs.Any())
            {
                ActiveTab = this.Tabs.First();
            }
        }

        /// <summary>
        /// The integer arguments are sequence numbers that Blazor's diffing uses to match elements
        /// across renders. Each one must stay fixed to its position in this method, and gaps
        /// between them are harmless.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "page-container");

            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "header");

            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "d-flex align-items-center");

            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "d-flex justify-content-start");
            __builder.AddAttribute(11, "style", "width:100%");
            // With no TopLeft fragment, the top-left slot shows a Syncfusion breadcrumb with
            // overflow handling turned off. Any TopLeft fragment replaces it completely.
            if (TopLeft == null)
            {
                __builder.OpenComponent<SfBreadcrumb>(13);
                __builder.AddAttribute(14, "OverflowMode", BreadcrumbOverflowMode.None);
                __builder.CloseComponent();
            }
            else
            {
                __builder.AddContent(15, TopLeft);
            }
            __builder.CloseElement();

            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "class", "d-flex justify-content-center");
            __builder.AddAttribute(19, "style", "width:100%");
            __builder.AddContent(21, TopCenter);
            __builder.CloseElement();

            __builder.OpenElement(23, "div");
            __builder.AddAttribute(24, "class", "d-flex justify-content-end");
            __builder.AddAttribute(25, "style", "width:100%");
            __builder.AddContent(27, TopRight);
            __builder.CloseElement();

            __builder.CloseElement();

            // The row needs RenderBottomRow and at least one bottom fragment. With the default
            // true and both fragments null, no empty row is emitted.
            if (RenderBottomRow && (BottomLeft != null || BottomRight != null))
            {
                __builder.OpenElement(28, "div");
                __builder.AddAttribute(29, "class", "d-flex align-items-center justify-content-between");

                __builder.OpenElement(31, "div");
                __builder.AddAttribute(32, "class", "d-flex align-items-center gap-2");
                __builder.AddContent(34, BottomLeft);
                __builder.CloseElement();

                __builder.OpenElement(36, "div");
                __builder.AddAttribute(37, "class", "d-flex align-items-center gap-2");
                __builder.AddContent(39, BottomRight);
                __builder.CloseElement();

                __builder.CloseElement();
            }

            if (HeaderChildContent != null)
            {
                __builder.OpenElement(40, "div");
                __builder.AddAttribute(41, "style", "width: 100%;");
                __builder.AddContent(43, HeaderChildContent);
                __builder.CloseElement();
            }

            if (this.Tabs.Any())
            {
                __builder.OpenElement(44, "div");
                __builder.AddAttribute(45, "class", "page-tabs-container");

                __builder.OpenElement(47, "div");
                __builder.AddAttribute(48, "class", "page-tabs");
                // The click lambda captures this iteration's tab, so each tab sets its own label.
                // Because selection is matched by string value, duplicate labels would all show as
                // active together.
                foreach (var tab in this.Tabs)
                {
                    __builder.OpenElement(50, "div");
                    __builder.AddAttribute(51, "class", "tab " + (ActiveTab.Equals(tab) ? "active" : ""));
                    // An EventCallback created with this component as receiver re-renders it after
                    // the assignment. That re-render restyles the tabs and pushes the new
                    // ActiveTab through the cascading value below.
                    __builder.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActiveTab = tab));
                    __builder.AddContent(54, tab);
                    __builder.CloseElement();
                }
                __builder.CloseElement();

                __builder.OpenElement(56, "div");
                __builder.AddAttribute(57, "class", "d-flex align-items-center gap-1");
                __builder.AddAttribute(58, "style", "margin-bottom:5px");
                __builder.AddContent(60, OppOfTabs);
                __builder.CloseElement();

                __builder.CloseElement();
            }

            __builder.CloseElement();

            __builder.OpenElement(62, "div");
            __builder.AddAttribute(63, "class", "page-template-body");
            // The value is cascaded by type string with no name, so any unnamed string cascading
            // parameter inside ChildContent or SideBar receives the active tab.
            __builder.OpenComponent<CascadingValue<string>>(65);
            __builder.AddAttribute(66, "Value", ActiveTab);
            __builder.AddAttribute(67, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(68, "div");
                __builder2.AddAttribute(69, "class", "child-content");
                __builder2.AddAttribute(70, "style", Padding);
                __builder2.AddContent(72, ChildContent);
                __builder2.CloseElement();
                if (SideBar != null)
                {
                    __builder2.OpenElement(73, "div");
                    __builder2.AddAttribute(74, "class", "side-bar");
                    __builder2.AddContent(76, SideBar);
                    __builder2.CloseElement();
                }
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.CloseElement();

            // Emitted on every render, this global style strips padding from any element with
            // class "body" while the page shell is on screen.
            __builder.AddMarkupContent(78, "<style>\n    .body {\n        padding: 0 !important;\n    }\n</style>");
        }
    }
}
