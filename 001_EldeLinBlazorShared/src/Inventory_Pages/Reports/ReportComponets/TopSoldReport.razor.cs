/*
 * Shows a localized, paged grid of the top sold products, with SKU, name and quantity, under a
 * screen explanation block and a heading. The phrase dictionary is loaded asynchronously during
 * initialization. Rendering stays empty until it is available, and every visible label comes from
 * it. The grid does not hold its rows. Paging and reads go through a Syncfusion data manager in
 * custom-adaptor mode, which forwards them to an adaptor component bound to the top-sold API path.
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
    public class TopSoldProductsReport : INVDashboardBase
    {
        [Inject] public IDictionaryService Dictionary { get; set; } = null!;
        /// <summary>
        /// Null until the awaited dictionary request in OnInitializedAsync completes, and
        /// BuildRenderTree checks for exactly that.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = null!;

        /// <summary>
        /// The first render runs while this await is pending. Blazor renders again once the
        /// assignment has happened.
        /// </summary>
        protected override async Task OnInitializedAsync()
            => PDictionary = await Dictionary.GetDictionary(1);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returns an empty tree on that first pass, so the heading and header lookups only run
            // with a loaded dictionary.
            if (PDictionary == null)
                return;

            // Each sequence number is a distinct literal tied to its position in the code, which
            // lets the renderer diff correctly. New markup needs its own unused numbers.
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 273);
            builder.AddAttribute(2, "Customid", (int?)195);
            builder.CloseComponent();

            builder.OpenElement(3, "h1");
            builder.AddContent(4, DictionaryExtension.GetValueOrDefault(PDictionary, "Top Sold Products"));
            builder.CloseElement();

            builder.OpenComponent<SfGrid<TopProductsView>>(5);
            builder.AddAttribute(6, "Width", "auto");
            builder.AddAttribute(7, "AllowResizing", true);
            builder.AddAttribute(8, "AllowPaging", true);
            // Taken from LanguageHelper at render time, so the layout direction follows the
            // current language whenever the grid re-renders.
            builder.AddAttribute(9, "EnableRtl", LanguageHelper.IsRTL);
            builder.AddAttribute(10, "EnableAdaptiveUI", true);
            builder.AddAttribute(11, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(12, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(grid =>
            {
                // With CustomAdaptor the data manager holds no data itself. Each page request is
                // routed to the adaptor component declared as its child.
                grid.OpenComponent<SfDataManager>(14);
                grid.AddAttribute(15, "Adaptor", Adaptors.CustomAdaptor);
                grid.AddAttribute(16, "ChildContent", (RenderFragment)(manager =>
                {
                    manager.OpenComponent<CustomAdapterV2<TopProductsView>>(17);
                    // Endpoint path for the sold-products data, handed to the adaptor. Changing
                    // the report's source means changing this string.
                    manager.AddAttribute(18, "URl", "api/Dashboard/TopSoldProducts");
                    manager.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridPageSettings>(19);
                // Five page buttons, with a default of 20 rows that matches one of the sizes
                // offered in the selector.
                grid.AddAttribute(20, "PageCount", 5);
                grid.AddAttribute(21, "PageSize", 20);
                grid.AddAttribute(22, "PageSizes", new string[] { "5", "10", "20", "50" });
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(23);
                grid.AddAttribute(24, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(25);
                    // These names must equal TopProductsView property names, because the grid
                    // binds columns by these strings.
                    columns.AddAttribute(26, "Field", "SKU");
                    columns.AddAttribute(27, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "SKU"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(28);
                    columns.AddAttribute(29, "Field", "ProductName");
                    columns.AddAttribute(30, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Product Name"));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(31);
                    columns.AddAttribute(32, "Field", "Qty");
                    // Looked up through the dictionary by the English phrase "Qty", like the other
                    // headers.
                    columns.AddAttribute(33, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Qty"));
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
