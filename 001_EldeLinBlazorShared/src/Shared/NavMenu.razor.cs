/*
 * Builds the tab bar for the user-management area. A Dashboard tab is always shown, and the User
 * and Role tabs appear only when the cascaded Screens dictionary contains the keys USR and RLE.
 * The Dashboard link target depends on the current URL, so that tab stays highlighted on the
 * approve-request page. NavLink applies the active styling by comparing its href with the current
 * location.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace EldeLin.Blazor.Shared.Shared
{
    public class NavMenu : ComponentBase
    {
        /// <summary>
        /// Supplied by an ancestor CascadingValue, and only its keys are read. A null value would
        /// throw at the first ContainsKey call.
        /// </summary>
        [CascadingParameter]
        public Dictionary<string, string> Screens { get; set; }
        [Inject]
        public NavigationManager navigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tab-links");
            builder.AddAttribute(2, "b-bas35x1c6y");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "tab-link");
            builder.AddAttribute(5, "b-bas35x1c6y");
            // This is a case-sensitive substring test on the whole URI, query included. For
            // example, /USRM/ApproveRequest?id=5 matches but /usrm/approverequest does not.
            if (navigationManager.Uri.Contains("ApproveRequest"))
            {
                builder.OpenComponent<NavLink>(6);
                builder.AddAttribute(7, "href", "/USRM/ApproveRequest");
                // NavLinkMatch.All marks the tab active only when the whole URL matches, so the
                // Dashboard tab is not active on /USRM/User.
                builder.AddAttribute(8, "Match", NavLinkMatch.All);
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(10, "\n\t\t\t\tDashboard\n\t\t\t")));
                builder.CloseComponent();
            }
            else
            {
                // Each branch has its own sequence numbers, so the renderer can tell the two links
                // apart when the URL moves between them.
                builder.OpenComponent<NavLink>(11);
                builder.AddAttribute(12, "href", "/USRM");
                builder.AddAttribute(13, "Match", NavLinkMatch.All);
                builder.AddAttribute(14, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(15, "\n\t\t\t\tDashboard\n\t\t\t")));
                builder.CloseComponent();
            }
            builder.CloseElement();
            if (Screens.ContainsKey("USR"))
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "tab-link");
                builder.AddAttribute(18, "b-bas35x1c6y");
                // Without a Match setting, NavLink uses prefix matching, so this tab also stays
                // active on deeper paths under /USRM/User.
                builder.OpenComponent<NavLink>(19);
                builder.AddAttribute(20, "href", "/USRM/User");
                builder.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(22, "\n\t\t\t\tUser\n\t\t\t")));
                builder.CloseComponent();
                builder.CloseElement();
            }
            if (Screens.ContainsKey("RLE"))
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "tab-link");
                builder.AddAttribute(25, "b-bas35x1c6y");
                builder.OpenComponent<NavLink>(26);
                builder.AddAttribute(27, "href", "/USRM/Role");
                builder.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(29, "\n\t\t\t\tRole\n\t\t\t")));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
