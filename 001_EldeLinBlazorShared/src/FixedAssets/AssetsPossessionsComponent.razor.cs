/*
 * Shows asset possession records in a Syncfusion grid with holder, quantity, date and mode
 * columns, bound to the AssetPossisions list. A parent calls ShowByAsset or ShowByEmployee. Each
 * one replaces the list with the result from the injected possession service and then runs
 * RefreshGrid, which refreshes the captured grid and re-renders this component so the grid
 * receives the new data source. The grid reference is captured during render, so these public
 * methods can only run after the component has rendered once.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.FixedAssets
{
    public class AssetsPossessionsComponent : ComponentBase
    {
        /// <summary>
        /// Returns its input unchanged; every header and mode label passes through here.
        /// </summary>
        string TranslateTxt(string txt)
        {
            return txt;
        }
        private SfGrid<AssetPositionView> Grid { get; set; }
        bool AllowAddPossession { get; set; }
        [Inject]
        private IAssetPossisionService _assetPossisionService { get; set; }

        private int AssetMasterId { get; set; }
        private List<AssetPositionView> AssetPossisions { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<AssetPositionView>>(0);
            // The list is null until one of the Show methods has run, so the grid first renders
            // with no data source.
            builder.AddAttribute(1, "DataSource", AssetPossisions);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridColumns>(3);
                gridBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(5);
                    columnsBuilder.AddAttribute(6, "HeaderText", TranslateTxt("Holder"));
                    columnsBuilder.AddAttribute(7, "Field", "EmployeeName");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(8);
                    columnsBuilder.AddAttribute(9, "HeaderText", TranslateTxt("Qty"));
                    columnsBuilder.AddAttribute(10, "Field", "Qty");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(11);
                    columnsBuilder.AddAttribute(12, "HeaderText", TranslateTxt("Date"));
                    columnsBuilder.AddAttribute(13, "Field", "Date");
                    columnsBuilder.CloseComponent();

                    columnsBuilder.OpenComponent<GridColumn>(14);
                    columnsBuilder.AddAttribute(15, "HeaderText", TranslateTxt("Mode"));
                    columnsBuilder.AddAttribute(16, "Field", "Mode");
                    // The column template receives the row as object and casts it to
                    // AssetPositionView to read Mode.
                    columnsBuilder.AddAttribute(17, "Template", (RenderFragment<object>)(context => templateBuilder =>
                    {
                        // Only Mode 1 shows "Take". Any other value, such as 0 or 2, falls through
                        // and shows "Return". The early return ensures a row gets just one span,
                        // and each branch has its own sequence numbers.
                        if ((context as AssetPositionView).Mode == 1)
                        {
                            templateBuilder.OpenElement(18, "span");
                            templateBuilder.AddContent(19, TranslateTxt("Take"));
                            templateBuilder.CloseElement();
                            return;
                        }
                        templateBuilder.OpenElement(20, "span");
                        templateBuilder.AddContent(21, TranslateTxt("Return"));
                        templateBuilder.CloseElement();
                    }));
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(22, value => Grid = (SfGrid<AssetPositionView>)value);
            builder.CloseComponent();
        }

        public async Task ShowByAsset(int assetMasterId)
        {
            // The list is cleared before the service call. Any render that happens while the await
            // is pending binds the grid to null rather than to the previous records.
            AssetPossisions = null;

            AssetPossisions = await _assetPossisionService.PossisionByAssetMaster(assetMasterId);
            await RefreshGrid();
        }
        public async Task ShowByEmployee(int employeeId)
        {
            AssetPossisions = null;

            AssetPossisions = await _assetPossisionService.GetPossessionByEmployee(employeeId);
            await RefreshGrid();

        }

        /// <summary>
        /// Refreshes the grid twice, then calls StateHasChanged so this component re-renders and
        /// passes the newly loaded list to the grid's DataSource. Grid must already have been
        /// captured by a render.
        /// </summary>
        async Task RefreshGrid()
        {
            await Grid.Refresh();

            await Grid.Refresh();
            StateHasChanged();
        }
    }
}
