/*
 * Renders a paged, sortable grid of AssetsProductHistory rows from latestDetails, followed by a
 * TransactionDetailsModal with IsAssets set, once the base class has its dictionaries and Show is
 * true. Toolbar clicks go to ToolbarClickHandler, and a double-clicked row opens its stock
 * document in the modal. Both components' references are captured into Grid and
 * TransactionDetailsModal on render, so the handlers can reach them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    /// <summary>
    /// The stock history of an asset product: its latest rows per location in a grid, with the
    /// toolbar of AssetsProductHistoryCompBase, and the document modal it opens entries in.
    /// </summary>
    public class AssetsProductHistoryComp : AssetsProductHistoryCompBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The dictionaries arrive in OnInitializedAsync; the grid's texts wait for them.
            if (PODictionary is null || !Show)
                return;

            builder.OpenComponent<SfGrid<AssetsProductHistory>>(0);
            builder.AddAttribute(1, "DataSource", latestDetails);
            builder.AddAttribute(2, "Toolbar", Toolbaritems);
            builder.AddAttribute(3, "AllowPaging", true);
            builder.AddAttribute(4, "AllowSorting", true);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEvents<AssetsProductHistory>>(6);
                grid.AddAttribute(7, "OnToolbarClick", EventCallback.Factory.Create<ClickEventArgs>(this, ToolbarClickHandler));
                // The null check makes a double-click harmless before the modal's reference is
                // captured; the row's StockHeaderId is passed with 0.
                grid.AddAttribute(8, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<AssetsProductHistory>>(this,
                    args => TransactionDetailsModal?.OpenModal(args.RowData.StockHeaderId, 0)));
                grid.CloseComponent();
                grid.OpenComponent<GridColumns>(9);
                grid.AddAttribute(10, "ChildContent", (RenderFragment)(columns =>
                {
                    // Each column takes three sequence numbers, so starts step by 3: 11, 14, and
                    // so on up to 29, whose column uses 29 to 31, leaving 32 as the next free
                    // number.
                    AddColumn(columns, 11, nameof(AssetsProductHistory.ProductCode), "Product Code");
                    AddColumn(columns, 14, nameof(AssetsProductHistory.ProductName), "Product Name");
                    AddColumn(columns, 17, nameof(AssetsProductHistory.UnitName), "Unit");
                    AddColumn(columns, 20, nameof(AssetsProductHistory.StockQuantity), "Stock Quantity");
                    AddColumn(columns, 23, nameof(AssetsProductHistory.Qty), "Qty");
                    AddColumn(columns, 26, nameof(AssetsProductHistory.UnitCost), "Unit Cost");
                    AddColumn(columns, 29, nameof(AssetsProductHistory.AvgCost), "Average Cost");
                }));
                grid.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(32, value => Grid = (SfGrid<AssetsProductHistory>)value);
            builder.CloseComponent();

            // Rendered after the grid, and hidden along with it when the guard above returns
            // early.
            builder.OpenComponent<TransactionDetailsModal>(33);
            builder.AddAttribute(34, "IsAssets", true);
            builder.AddComponentReferenceCapture(35, value => TransactionDetailsModal = (TransactionDetailsModal)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one GridColumn at sequence, with Field at sequence + 1 and the translated header
        /// at sequence + 2, so callers must keep those two numbers free.
        /// </summary>
        private void AddColumn(RenderTreeBuilder builder, int sequence, string field, string header)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddAttribute(sequence + 1, "Field", field);
            builder.AddAttribute(sequence + 2, "HeaderText", TranslateTxt(header));
            builder.CloseComponent();
        }
    }
}
