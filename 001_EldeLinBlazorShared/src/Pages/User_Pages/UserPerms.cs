/*
 * Builds the page that shows one user's permissions, screen by screen: a paged table of screens in
 * which each claim is a checkbox, tabs that filter the table by module, and a search box. The Perm
 * component passes in a dictionary, which RenderTable hands on to the header and row builders.
 * Only the presence of its "ADD" and "DELETE" keys is read, and it decides which checkboxes can be
 * changed. Values such as ClaimsSummary, ClaimTypes, langDict, PaginationParams and userId belong
 * to UserPermsBase and are read each time the page renders. Checkbox, tab and search events call
 * back into members of that base class.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Net.Http.Json;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using System.Linq;

namespace EldeLin.Blazor.Shared.Pages.User_Pages
{
    /// <summary>
    /// The int constraint means the route matches only when the segment after /User/ parses as an
    /// integer, so a URL like /USRM/User/abc/Perms does not reach this page.
    /// </summary>
    [Authorize]
    [Route("/USRM/User/{userId:int}/Perms")]
    [Layout(typeof(UserDetails))]
    public class UserPerms : UserPermsBase
    {
        /// <summary>
        /// This string is added as a bare attribute on each element built below. The same string
        /// appears inside the literal markup at the "Types" toggle, so every element carries the
        /// same marker.
        /// </summary>
        private const string CssScope = "b-yb5bvcjeco";

        /// <summary>
        /// HasScreen and Perm are siblings, and HasScreen is rendered first. Both get the screen
        /// code "USRP", and everything else on the page sits inside Perm's child content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HasScreen>(0);
            builder.AddAttribute(1, "RedirectRoute", "");
            builder.AddAttribute(2, "ReqScreenCode", "USRP");
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");
            builder.OpenComponent<Perm>(4);
            builder.AddAttribute(5, "ScreenCode", "USRP");
            // The child content is a template that takes the dictionary from Perm. That lets the
            // current dictionary reach every header and row lambda without storing it in a field.
            builder.AddAttribute(6, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => table => RenderTable(table, perms)));
            builder.CloseComponent();
        }

        /// <summary>
        /// The sequence numbers are fixed per call site. They leave gaps, 12 to 38 for the tabs and
        /// 40 to 86 for the header, so every builder below gets its own block of numbers.
        /// </summary>
        private void RenderTable(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<TableLayout<ScreenDto>>(7);
            builder.AddAttribute(8, "PageSize", 10);
            builder.AddAttribute(9, "Url", DataLink);
            builder.AddAttribute(10, "Scrollable", true);
            builder.AddAttribute(11, "TabsTemplate", (RenderFragment)RenderTabs);
            builder.AddAttribute(39, "TableHeader", (RenderFragment)(header => RenderHeader(header, perms)));
            builder.AddAttribute(87, "TableRow", (RenderFragment<ScreenDto>)(screen => row => RenderRow(row, screen, perms)));
            // Saves the rendered table instance in Grid once it exists, so members outside the
            // render tree can reach the table.
            builder.AddComponentReferenceCapture(130, component => Grid = (TableLayout<ScreenDto>)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// There are seven tabs, and each one takes three sequence numbers starting at the number
        /// it is given. For example, the "Inventory" tab uses 24, 25 and 26, and the newline markup
        /// uses 27, so no number is shared between tabs.
        /// </summary>
        private void RenderTabs(RenderTreeBuilder builder)
        {
            AddModuleTab(builder, 12, "All", "");
            builder.AddMarkupContent(15, "\n\t\t\t");
            AddModuleTab(builder, 16, "Administartion", "USRM");
            builder.AddMarkupContent(19, "\n\t\t\t");
            AddModuleTab(builder, 20, "Accounting", "ACC");
            builder.AddMarkupContent(23, "\n\t\t\t");
            AddModuleTab(builder, 24, "Inventory", "INV");
            builder.AddMarkupContent(27, "\n\t\t\t");
            AddModuleTab(builder, 28, "Point of sale", "POS");
            builder.AddMarkupContent(31, "\n\t\t\t");
            AddModuleTab(builder, 32, "Purchases", "PUR");
            builder.AddMarkupContent(35, "\n\t\t\t");
            AddModuleTab(builder, 36, "Sales", "SAL");
        }

        /// <summary>
        /// Every tab is rendered through this helper, so its sequence, sequence + 1 and sequence +
        /// 2 stay the same on every render. The label is looked up in langDict. The lambda captures
        /// module, so a click passes that tab's code to SetModule, and "All" passes an empty code.
        /// </summary>
        private void AddModuleTab(RenderTreeBuilder builder, int sequence, string label, string module)
        {
            builder.OpenComponent<TableTab<ScreenDto>>(sequence);
            builder.AddAttribute(sequence + 1, "Tab", DictionaryExtension.GetValueOrDefault(langDict, label));
            builder.AddAttribute(sequence + 2, "OnClick", EventCallback.Factory.Create(this, () => SetModule(module)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds three header cells: a master checkbox, the list of claim-type checkboxes with an
        /// optional "Types" toggle, and the search bar bound to PaginationParams.SearchString.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<TableHeaderColumn>(40);
            builder.AddAttribute(41, "Width", "22.5%");
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(43, "div");
                content.AddAttribute(44, "class", "d-flex align-items-center gap-3");
                content.AddAttribute(45, CssScope);
                content.AddContent(46, langDict["Screen"]);
                content.AddMarkupContent(47, "\n\t\t\t\t\t");
                content.OpenComponent<SfCheckBox<bool>>(48);
                // The master checkbox reflects ClaimsSummary.HasAllPerms. Once all permissions are
                // held, it can only be cleared when DELETE is present and userId is not 1.
                // Otherwise, it can only be ticked when ADD is present.
                content.AddAttribute(49, "Checked", ClaimsSummary.HasAllPerms);
                content.AddAttribute(50, "CheckedChanged", EventCallback.Factory.Create<bool>(this, HasAllPermsChanged));
                content.AddAttribute(51, "Disabled", ClaimsSummary.HasAllPerms
                    ? !perms.ContainsKey("DELETE") || userId == 1
                    : !perms.ContainsKey("ADD"));
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(52, "\n\t\t\t");
            builder.OpenComponent<TableHeaderColumn>(53);
            builder.AddAttribute(54, "Width", "60%");
            builder.AddAttribute(55, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(56, "div");
                content.AddAttribute(57, "class", "d-flex flex-wrap gap-2");
                content.AddAttribute(58, CssScope);
                // Claim types with an empty or null ClaimName are skipped. A foreach variable is
                // new on each pass, so each CheckedChanged lambda captures its own claimType.
                foreach (var claimType in ClaimTypes.Where(v => !string.IsNullOrEmpty(v.ClaimName)))
                {
                    content.OpenElement(59, "span");
                    content.AddAttribute(60, "class", "claim-name");
                    content.AddAttribute(61, CssScope);
                    content.OpenElement(62, "span");
                    content.AddAttribute(63, CssScope);
                    content.AddContent(64, claimType.ClaimName);
                    content.CloseElement();
                    content.AddMarkupContent(65, "\n\t\t\t\t\t\t\t");
                    content.OpenComponent<SfCheckBox<bool>>(66);
                    content.AddAttribute(67, "Checked", claimType.HasPerm);
                    content.AddAttribute(68, "CheckedChanged", EventCallback.Factory.Create<bool>(this, e => ClaimTypePermChanged(e, claimType)));
                    // Enabled when removal is allowed (the type is held, DELETE is present and the
                    // user is not 1) or when adding is allowed (the type is not held, not every
                    // permission is held yet and ADD is present). For example, HasPerm false, HasAllPerms false and ADD
                    // present gives enabled. Once HasAllPerms is true, only removal can enable the
                    // box.
                    content.AddAttribute(69, "Disabled",
                        (!claimType.HasPerm || !perms.ContainsKey("DELETE") || userId == 1)
                        && (claimType.HasPerm || ClaimsSummary.HasAllPerms || !perms.ContainsKey("ADD")));
                    content.CloseComponent();
                    content.AddMarkupContent(70, "\n\t\t\t\t\t\t\t");
                    content.OpenComponent<ToolTip>(71);
                    content.AddAttribute(72, "ToolTipTxt", claimType.ToolTip);
                    content.AddAttribute(73, "Visible", !string.IsNullOrEmpty(claimType.ToolTip));
                    content.CloseComponent();
                    content.CloseElement();
                }
                // The toggle is controlled by the count of ClaimsSummary.Types, not by the
                // filtered list above, and it appears only for five or more types. Clicking it
                // just flips ShowAllClaimTypes. With exactly four types, no toggle is rendered.
                if (ClaimsSummary.Types.Count > 4)
                {
                    content.OpenElement(74, "span");
                    content.AddAttribute(75, "style", "cursor:pointer");
                    content.AddAttribute(76, "class", "claim-name");
                    content.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowAllClaimTypes = !ShowAllClaimTypes));
                    content.AddAttribute(78, CssScope);
                    content.AddMarkupContent(79, "<span b-yb5bvcjeco>\n\t\t\t\t\t\t\t\tTypes\n\t\t\t\t\t\t\t</span>\n\t\t\t\t\t\t\t<i class=\"fa-solid fa-chevron-down\" b-yb5bvcjeco></i>");
                    content.CloseElement();
                }
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(80, "\n\t\t\t");
            builder.OpenComponent<TableHeaderColumn>(81);
            builder.AddAttribute(82, "Width", "20%");
            builder.AddAttribute(83, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SearchBar2>(84);
                content.AddAttribute(85, "Value", PaginationParams.SearchString);
                // Each change in the search bar is passed to Enter. The bar shows
                // PaginationParams.SearchString, so the text survives re-renders.
                content.AddAttribute(86, "OnChange", EventCallback.Factory.Create<string>(this, Enter));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The table calls this once per ScreenDto. The screen and the perms dictionary are
        /// captured, so each row's callbacks act on their own screen and claims.
        /// </summary>
        private void RenderRow(RenderTreeBuilder builder, ScreenDto screen, Dictionary<string, string> perms)
        {
            builder.OpenComponent<TableColumn>(88);
            builder.AddAttribute(89, "Width", "20%");
            builder.AddAttribute(90, "DataAttr", "Screen Name");
            builder.AddAttribute(91, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(92, "div");
                content.AddAttribute(93, "class", "d-flex align-items-center gap-2");
                content.AddAttribute(94, CssScope);
                content.AddContent(95, screen.ScreenName);
                content.AddContent(96, " (");
                content.AddContent(97, screen.ScreenCode);
                content.AddMarkupContent(98, ")\n\t\t\t\t\t");
                content.OpenComponent<SfCheckBox<bool>>(99);
                // This uses the same rule as the master checkbox, applied to this screen's
                // HasAllPerms. For example, a fully granted screen while viewing user 1 stays
                // locked even if DELETE is present.
                content.AddAttribute(100, "Disabled", screen.HasAllPerms
                    ? !perms.ContainsKey("DELETE") || userId == 1
                    : !perms.ContainsKey("ADD"));
                // The checkbox has both a click handler and a change handler. The click passes the
                // screen to ScreenEnterClicked, while CheckedChanged writes the new value straight
                // into screen.HasAllPerms.
                content.AddAttribute(101, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ScreenEnterClicked(screen)));
                content.AddAttribute(102, "Checked", screen.HasAllPerms);
                content.AddAttribute(103, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => screen.HasAllPerms = value));
                // Checked, CheckedChanged and CheckedExpression together form a two-way binding on
                // screen.HasAllPerms. The expression names the bound field for any form or
                // validation logic in SfCheckBox.
                content.AddAttribute(104, "CheckedExpression", (Expression<Func<bool>>)(() => screen.HasAllPerms));
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(105, "\n\t\t\t");
            builder.OpenComponent<TableColumn>(106);
            builder.AddAttribute(107, "Width", "70%");
            builder.AddAttribute(108, "DataAttr", "Claim Values");
            builder.AddAttribute(109, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(110, "span");
                content.AddAttribute(111, "class", "d-flex flex-wrap gap-2");
                content.AddAttribute(112, CssScope);
                // Renders one labelled checkbox per claim on the screen. A screen with no claims
                // gives an empty span.
                foreach (var claim in screen.Claims)
                {
                    content.OpenElement(113, "span");
                    content.AddAttribute(114, "class", "claim-name");
                    content.AddAttribute(115, CssScope);
                    content.OpenElement(116, "span");
                    content.AddAttribute(117, CssScope);
                    content.AddContent(118, claim.ClaimType);
                    content.CloseElement();
                    content.AddMarkupContent(119, "\n\t\t\t\t\t\t\t");
                    content.OpenComponent<SfCheckBox<bool>>(120);
                    // Each claim follows the same rule as the screen checkbox. A held claim can
                    // only be removed when DELETE is present and userId is not 1, and a missing
                    // claim can only be added when ADD is present.
                    content.AddAttribute(121, "Disabled", claim.HasPerm
                        ? !perms.ContainsKey("DELETE") || userId == 1
                        : !perms.ContainsKey("ADD"));
                    // The click passes the claim to ClaimCheckClicked. The binding below then
                    // updates claim.HasPerm directly.
                    content.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClaimCheckClicked(claim)));
                    content.AddAttribute(123, "Checked", claim.HasPerm);
                    content.AddAttribute(124, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => claim.HasPerm = value));
                    content.AddAttribute(125, "CheckedExpression", (Expression<Func<bool>>)(() => claim.HasPerm));
                    content.CloseComponent();
                    content.AddMarkupContent(126, "\n\t\t\t\t\t\t\t");
                    content.OpenComponent<ToolTip>(127);
                    content.AddAttribute(128, "ToolTipTxt", claim.Tooltip);
                    // The tooltip is always added but is visible only when claim.Tooltip has text.
                    // A null or empty value hides it.
                    content.AddAttribute(129, "Visible", !string.IsNullOrEmpty(claim.Tooltip));
                    content.CloseComponent();
                    content.CloseElement();
                }
                content.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
