/*
 * Renders one labelled cell of a CSS grid: a name area above a field area holding ChildContent.
 * The name comes from NameTemplate when one is given and otherwise from the Name text, and both
 * areas are marked rtl from the injected LanguageHelper. Placement comes from GetStyle, which
 * combines full-width spanning with optional start row and column.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Cards;

public class GridItem : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public RenderFragment NameTemplate { get; set; }
    [Parameter] public string Name { get; set; } = string.Empty;
    [Parameter] public bool SpanAll { get; set; }
    [Parameter] public int? Row { get; set; }
    [Parameter] public int? Column { get; set; }
    [Parameter] public bool Visible { get; set; } = true;
    [Inject] public LanguageHelper languageHelper { get; set; }

    public string Rtl { get { return languageHelper.IsRTL ? "rtl" : ""; } }

    public string SpanStyle => SpanAll ? "grid-column: 1/-1;" : "";

    public string GetStyle()
    {
        // Each start position is emitted only when IsNullOrDefault is false for it; parts are
        // simply concatenated, so SpanAll true with a set Column 2 and no row gives "grid-column:
        // 1/-1;grid-column-start:  2;".
        string column = Column.IsNullOrDefault() ? "" : $"grid-column-start:  {Column};";
        string row = Row.IsNullOrDefault() ? "" : $"grid-row-start:  {Row};";
        return SpanStyle + column + row;

    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // When hidden nothing is emitted, not even the wrapper.
        if (!Visible)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "grid-item");
        builder.AddAttribute(2, "style", GetStyle());

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "field-name " + Rtl);
        if (NameTemplate == null)
        {
            builder.AddContent(7, Name);
        }
        else
        {
            builder.AddContent(8, NameTemplate);
        }
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "field " + Rtl);
        builder.AddContent(13, ChildContent);
        builder.CloseElement();

        builder.CloseElement();
    }
}
