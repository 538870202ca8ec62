/*
 * Adds a product-name column to a grid whose settings are fixed apart from its header. Its per-row
 * Template shows the name either as plain text or, when EnableDetailsEdit is true, as a disabled
 * text box beside a search button that raises SearchClicked with that row. The GridColumn is
 * opened, given its attributes and template, and closed before a style block is appended, so the
 * style is a sibling of the column rather than part of it.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;

/// <summary>
/// TValue must match the grid's row type, because the search handler casts each row context to
/// TValue and a mismatch throws on click.
/// </summary>
public class DescriptionColumn<TValue> : ComponentBase
{
    [Parameter] public bool EnableDetailsEdit { get; set; }
    [Parameter] public string ColName { get; set; }
    [Parameter] public EventCallback<TValue> SearchClicked { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // <GridColumn Index="2" HeaderText="@ColName" Field="ProductName" AllowEditing="false" AutoFit="true" MinWidth="200">
        __builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(0);
        __builder.AddAttribute(1, "Index", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
        // Only the header text varies; index 2, the ProductName field, no editing and auto-fit are
        // fixed.
        __builder.AddAttribute(2, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ColName));
        __builder.AddAttribute(3, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("ProductName"));
        __builder.AddAttribute(4, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
        __builder.AddAttribute(5, "AutoFit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddAttribute(6, "MinWidth", "200");

        // <Template>
        __builder.AddAttribute(7, "Template", (RenderFragment<object>)((context) => (__builder2) =>
        {
            {
                // The name is read by reflection, so any row type with a ProductName property
                // works; a missing property yields null, and a non-string value makes the cast
                // throw.
                var productName = ((string)context.GetType().GetProperty("ProductName")?.GetValue(context));

                if (EnableDetailsEdit)
                {
                    __builder2.OpenElement(8, "div");
                    __builder2.AddAttribute(9, "class", "flex_div");

                    // <SfTextBox Value="@productName" Enabled="false" />
                    __builder2.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(10);
                    __builder2.AddAttribute(11, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(productName));
                    __builder2.AddAttribute(12, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder2.CloseComponent();

                    __builder2.AddMarkupContent(13, "\n                ");

                    // <MdButton OnClick="..." IconClass="fa-solid fa-magnifying-glass" MinWidth="unset" />
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(14);
                    // The lambda captures this row's context, so each button reports its own row.
                    // Passing this as receiver makes the component re-render after the callback.
                    __builder2.AddAttribute(15, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(EventCallback.Factory.Create(this, () => SearchClicked.InvokeAsync((TValue)context))));
                    __builder2.AddAttribute(16, "IconClass", "fa-solid fa-magnifying-glass");
                    __builder2.AddAttribute(17, "MinWidth", "unset");
                    __builder2.CloseComponent();

                    __builder2.CloseElement(); // end div
                }
                else
                {
                    // Without details editing the name is plain text; a null name renders an empty
                    // span.
                    __builder2.OpenElement(18, "span");
                    __builder2.AddContent(19, productName);
                    __builder2.CloseElement();
                }
            }
        }));

        // </Template>
        __builder.CloseComponent(); // GridColumn

        // Styles
        __builder.AddMarkupContent(20, "\n\n");
        // flex_div places the text box and button in one row with a 4px gap.
        __builder.AddMarkupContent(21, "<style>\n        .blue-button {\n        background-color: #2699FB;\n        color: white;\n        border: none;\n        font-size: 1.4rem;\n        padding: 0.4rem 1.4rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n    }\n\n        .blue-button:hover {\n            background-color: #007FEB;\n        }\n    .flex_div{\n        display: flex;\n        gap: 4px;\n    }\n</style>");
    }
}
