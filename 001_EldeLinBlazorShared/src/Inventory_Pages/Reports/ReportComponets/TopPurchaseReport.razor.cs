/*
 * Shows a localized, paged grid of the top sold products, with SKU, name and quantity, under a
 * screen explanation block and a heading. OnInitializedAsync loads a phrase dictionary.
 * BuildRenderTree draws nothing until that dictionary has arrived, then uses it for the heading
 * and each column header. Rows are not fetched in this class. The grid's data manager hands its
 * read requests to a custom adaptor component that is given the top-purchase API path.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class TopPurchaseProductsReport : INVDashboardBase
    {
        [Inject] public IDictionaryService Dictionary { get; set; } = null!;
        /// <summary>
        /// Set once by OnInitializedAsync. It is still null during the first render, and
        /// BuildRenderTree relies on that to skip its output.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = null!;

        /// <summary>
        /// Blazor renders once when this await yields and again after it completes, so the grid
        /// appears only on the second pass.
        /// </summary>
        protected override async Task OnInitializedAsync()
            => PDictionary = await Dictionary.GetDictionary(1);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Guards the first render, before the dictionary request has returned, so no header
            // lookup below runs against a null dictionary.
            if (PDictionary == null)
                return;

            // Sequence numbers are fixed literals, each used once in this method, so the
            // renderer's diff can match elements between renders. Keep them unique when adding
            // markup.
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 275);
            builder.AddAttribute(2, "Customid", (int?)195);
            builder.CloseComponent();

            builder.OpenElement(3, "h1");
            builder.AddContent(4, DictionaryExtension.GetValueOrDefault(PDictionary, "Top Purchase Products"));
            builder.CloseElement();

            builder.OpenComponent<SfGrid<TopProductsView>>(5);
            builder.AddAttribute(6, "Width", "auto");
            builder.AddAttribute(7, "AllowResizing", true);
            builder.AddAttribute(8, "AllowPaging", true);
            // Read on each render, so a change of language direction applies the next time the
            // component renders.
            builder.AddAttribute(9, "EnableRtl", LanguageHelper.IsRTL);
            builder.AddAttribute(10, "EnableAdaptiveUI", true);
            // On mobile-sized screens the grid switches to its adaptive layout and stacks each
            // row's cells vertically.
            builder.AddAttribute(11, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(12, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<SfDataManager>(14);
                // CustomAdaptor makes the data manager send its reads, including paging, to the
                // adaptor component nested inside it instead of using an in-memory list.
                grid.AddAttribute(15, "Adaptor", Adaptors.CustomAdaptor);
                grid.AddAttribute(16, "ChildContent", (RenderFragment)(manager =>
                {
                    manager.OpenComponent<CustomAdapterV2<TopProductsView>>(17);
                    // The relative API path given to the adaptor, and the only place in this class
                    // where the purchase endpoint is chosen.
                    manager.AddAttribute(18, "URl", "api/Dashboard/TopPurchaseProducts");
                    manager.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridPageSettings>(19);
                // Up to 5 page-number buttons are shown. Pages hold 20 rows by default, and 20 is
                // also one of the sizes offered to the user.
                grid.AddAttribute(20, "PageCount", 5);
                grid.AddAttribute(21, "PageSize", 20);
                grid.AddAttribute(22, "PageSizes", new string[] { "5", "10", "20", "50" });
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(23);
                grid.AddAttribute(24, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(25);
                    // Field strings bind by property name on TopProductsView, so they must match
                    // those property names exactly.
                    columns.AddAttribute(26, "Field", "SKU");
                    // Each header text is looked up by its English phrase as the key, so headers
                    // follow whichever dictionary was loaded.
                    columns.AddAttribute(27, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "SKU"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(28);
                    columns.AddAttribute(29, "Field", "ProductName");
                    columns.AddAttribute(30, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Product Name"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(31);
                    columns.AddAttribute(32, "Field", "Qty");
                    columns.AddAttribute(33, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Qty"));
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
