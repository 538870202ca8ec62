/*
 * Lays out a voucher card from content supplied by VoucherCardBase: an optional submission status
 * banner, a header title and grid, three header tables, a tab strip or menu, the details grid and
 * a footer. The selected tab is kept in ActiveTab, and clicking a tab sets it and re-renders the
 * card. That value is cascaded as a string around Grid, so VoucherTab components inside it can
 * show only the matching tab's content.
 */
using EldeLin.Blazor.Shared.Components.Tables;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;

namespace EldeLin.Blazor.Shared.Components.Cards;


public class VoucherCard : VoucherCardBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "voucher-card-wrapper");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "voucher-card");

        if (Submitted)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", PostedClass);
            builder.AddContent(9, SubmissionStatusMessage);
            builder.CloseElement();
        }

        builder.OpenElement(10, "h1");
        builder.AddContent(12, Header);
        builder.CloseElement();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "header-grid");
        builder.AddContent(17, HeaderGrid);
        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "header " + rtl);
        builder.OpenElement(22, "table");
        builder.AddContent(24, FirstTable);
        builder.CloseElement();
        builder.OpenElement(26, "table");
        builder.AddContent(28, SecondTable);
        builder.CloseElement();
        builder.OpenElement(30, "table");
        builder.AddContent(32, ThirdTable);
        builder.CloseElement();
        builder.CloseElement();

        // Tabs take precedence: MenuItems are shown only when the tab list is empty and MenuItems
        // is non-null.
        if (Tabs.Count > 0)
        {
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "sub-menu");
            foreach (var tab in Tabs)
            {
                builder.OpenElement(36, "div");
                // Equals is called on ActiveTab, so it must be non-null whenever tabs are
                // rendered.
                builder.AddAttribute(37, "class", ActiveTab.Equals(tab) ? "active" : "");
                // Each iteration's tab is captured by its own closure, so each div selects its own
                // label; the click re-renders this component, moving the active class.
                builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ActiveTab = tab; }));
                builder.AddContent(40, tab);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        else if (MenuItems != null)
        {
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "sub-menu");
            builder.AddContent(44, MenuItems);
            builder.CloseElement();
        }

        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "voucher-details");
        // The value is cascaded without a name, so any string cascading parameter below it, such
        // as VoucherTab.ActiveTab, receives the tab name.
        builder.OpenComponent<CascadingValue<string>>(48);
        builder.AddAttribute(49, "Value", ActiveTab);
        builder.AddAttribute(50, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(51, Grid)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "footer");
        builder.AddContent(56, Footer);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }
}
