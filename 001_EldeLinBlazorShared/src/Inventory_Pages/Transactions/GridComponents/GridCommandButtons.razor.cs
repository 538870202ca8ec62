/*
 * Adds one fixed-width grid column that holds two flat command buttons in every row: one titled
 * Product History with a clock icon, and one of the grid's Delete command type with a delete icon.
 * The column is kept out of the column chooser, so users cannot hide it there.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public class GridCommandButtons : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(0);
            // MinWidth equals Width, so the column cannot start narrower than 105.
            builder.AddAttribute(1, "MinWidth", "105");
            builder.AddAttribute(2, "Width", "105");
            builder.AddAttribute(3, "ShowInColumnChooser", false);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(columnsBuilder =>
            {
                columnsBuilder.OpenComponent<GridCommandColumns>(5);
                columnsBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(commandBuilder =>
                {
                    commandBuilder.OpenComponent<GridCommandColumn>(7);
                    commandBuilder.AddAttribute(8, "Title", "Product History");
                    commandBuilder.AddAttribute(9, "ButtonOption", new CommandButtonOptions { IconCss = "fa-solid fa-clock-rotate-left", CssClass = "e-flat" });
                    commandBuilder.CloseComponent();
                    commandBuilder.AddMarkupContent(10, "\n        ");
                    commandBuilder.OpenComponent<GridCommandColumn>(11);
                    // The built-in Delete command type lets the grid carry out the row removal
                    // itself; the history button above sets no Type.
                    commandBuilder.AddAttribute(12, "Type", CommandButtonType.Delete);
                    commandBuilder.AddAttribute(13, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                    commandBuilder.CloseComponent();
                }));
                columnsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
