/*
 * Renders one labelled form row of a table: the label, with an optional red required marker, goes
 * in the first cell, and the child content, wrapped in a div, goes in the second.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.CommonUI;

public class TableItem : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public bool IsRequired { get; set; }
    [Parameter] public string Label { get; set; } = string.Empty;
    [Parameter] public bool Visible { get; set; } = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With Visible false the component produces no markup at all, not even an empty row.
        if (!Visible)
            return;

        builder.OpenElement(0, "tr");

        builder.OpenElement(1, "td");
        builder.AddContent(2, Label);
        if (IsRequired)
        {
            builder.AddMarkupContent(3, "<span style=\"color: red\"> (*)</span>");
        }
        builder.CloseElement();

        builder.AddMarkupContent(4, "\n        ");
        builder.OpenElement(5, "td");
        builder.OpenElement(6, "div");
        builder.AddContent(7, ChildContent);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }
}
