/*
 * Renders the user-management dashboard as a single section. When the inherited UsersCount is set,
 * it shows a row of link tiles with request and approval counts, then renders Body in a second
 * column under a cascading language dictionary. Each tile appears only if Screens holds that
 * tile's key. UsersCount, Screens, langDict and Body all come from USRMDashboardBase, and until
 * UsersCount is non-null only the empty outer section renders.
 */
#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.Pages.Dashboard
{
    using System.Collections.Generic;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using Blazored.LocalStorage;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.Cards;
    using Syncfusion.Blazor.Charts;
    using Syncfusion.Blazor.Data;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.Notifications;
    using Microsoft.AspNetCore.SignalR.Client;
    using EldeLin.Blazor.Shared.Components;
    using EldeLin.Blazor.Shared.Shared;

    [Authorize]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(UserMLayout))]
    public class USRMDashboard : USRMDashboardBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Sequence numbers are fixed per source position so the renderer can match elements
            // between renders, and each branch keeps its own numbers even when it is skipped.
            __builder.OpenElement(0, "section");
            __builder.AddAttribute(1, "class", "page-container");
            __builder.AddAttribute(2, "b-blj5ssqwtd");
            // When UsersCount is null, the tiles and Body are skipped entirely, so the UsersCount
            // member reads below never run against null.
            if (UsersCount != null)
            {
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "users-count colu-2");
                __builder.AddAttribute(5, "b-blj5ssqwtd");
                // Each tile is gated by its own screen key. A user with only "USRA" sees just the
                // approved-users tile, and with neither key the tile row is an empty div.
                if (Screens.ContainsKey("USRQ"))
                {
                    __builder.OpenElement(6, "div");
                    __builder.AddAttribute(7, "b-blj5ssqwtd");
                    // NavLink renders an anchor to /USRM and applies an active class when the
                    // current URL matches, so the tile works as navigation.
                    __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(8);
                    __builder.AddAttribute(9, "href", (object)("/USRM"));
                    __builder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenElement(11, "h2");
                        __builder2.AddAttribute(12, "b-blj5ssqwtd");
                        // langDict is indexed directly, so a missing "User Requests" key throws
                        // during rendering instead of falling back to a default label.
                        __builder2.AddContent(13, langDict["User Requests"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(14, "\n\t\t\t\t\t\t");
                        __builder2.OpenElement(15, "h4");
                        __builder2.AddAttribute(16, "b-blj5ssqwtd");
                        __builder2.AddContent(17, UsersCount.UserRequestsCount);
                        __builder2.CloseElement();
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                if (Screens.ContainsKey("USRA"))
                {
                    __builder.OpenElement(18, "div");
                    __builder.AddAttribute(19, "b-blj5ssqwtd");
                    __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(20);
                    __builder.AddAttribute(21, "href", (object)("/USRM/ApproveRequest"));
                    __builder.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenElement(23, "h2");
                        __builder2.AddAttribute(24, "b-blj5ssqwtd");
                        __builder2.AddContent(25, langDict["Approved Users"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(26, "\n\t\t\t\t\t\t");
                        __builder2.OpenElement(27, "h4");
                        __builder2.AddAttribute(28, "b-blj5ssqwtd");
                        __builder2.AddContent(29, UsersCount.ApprovedUsersCount);
                        __builder2.CloseElement();
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(30, "\n\t\t");
                // Wrapping Body in a CascadingValue named "LangDict" lets any descendant receive
                // the same dictionary through a cascading parameter with that name, without
                // passing it down explicitly.
                __builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<Dictionary<string, string>>>(31);
                __builder.AddAttribute(32, "Value", langDict);
                __builder.AddAttribute(33, "Name", "LangDict");
                __builder.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenElement(35, "div");
                    __builder2.AddAttribute(36, "class", "colu-2");
                    __builder2.AddAttribute(37, "b-blj5ssqwtd");
                    // Body sits inside the UsersCount null check, so it does not render until the
                    // counts are present.
                    __builder2.AddContent(38, Body);
                    __builder2.CloseElement();
                }
                ));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
    }
}
#pragma warning restore 1591
