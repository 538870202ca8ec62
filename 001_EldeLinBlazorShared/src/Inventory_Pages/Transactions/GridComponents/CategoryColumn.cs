/*
 * Shows a row's category path in a grid cell as parent name, chevron and category name, reading
 * both names dynamically from the row's Products member. A style that mirrors the chevron in
 * right-to-left layouts is emitted on every render.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;

public  class CategoryColumn : ComponentBase
{
    [Parameter]
    [EditorRequired]
    public object Context { get; set; }

    /// <summary>
    /// Because Context is read as dynamic, any row type with Products works; a null Context,
    /// Products or name gives an empty string.
    /// </summary>
    public string GetCategoryName() => ((dynamic)Context)?.Products?.CategoryName ?? string.Empty;
    public string GetParentCategoryName() => ((dynamic)Context)?.Products?.ParentCategoryName ?? string.Empty;

    protected override  void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        // A category with no parent renders no text at all, not even its own name.
        if (!string.IsNullOrEmpty(GetParentCategoryName()))
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "disc_div");

            builder.OpenElement(2, "div");
            builder.AddContent(3, GetParentCategoryName());
            builder.CloseElement();

            builder.AddMarkupContent(4, "\n        ");
            builder.AddMarkupContent(5, "<div class=\"arrow_icon\"><i class=\"fa-solid fa-chevron-right\" style=\"color: #2699fb;\"></i></div>\n        ");

            builder.OpenElement(6, "div");
            builder.AddContent(7, GetCategoryName());
            builder.CloseElement();

            builder.CloseElement(); // end .disc_div
        }

        builder.AddMarkupContent(8, "<style>\n    [dir=\"rtl\"] .arrow_icon {\n        transform: rotateY(180deg);\n    }\n</style>");
    }
}
