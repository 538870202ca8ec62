/*
 * Two dashboard report components, each showing a translated heading above a paged Syncfusion grid
 * of recent inventory records. Each one loads dictionary 1 from the injected dictionary service
 * during initialization. Its hand-written render tree stays empty until that dictionary has
 * arrived, and after that every visible caption is read from it by key. Each grid gets its data
 * through an SfDataManager in custom-adaptor mode. The data manager's child CustomAdapterV2
 * component receives the relative API path to query.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    /// <summary>
    /// Lists recently created products with columns for product name, category, SKU, creation date
    /// and creator.
    /// </summary>
    public class LatestCreatedProductsReport : INVDashboardBase
    {
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        /// <summary>
        /// Captions keyed by their English text. The property stays null until OnInitializedAsync
        /// finishes, and BuildRenderTree checks for that before drawing anything.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; }


        protected override async Task OnInitializedAsync()
        {
            // Blazor renders once while this await is pending and again after it completes, so the
            // first render always sees PDictionary as null.
            PDictionary = await Dictionary.GetDictionary(1);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This guard covers that first render; without it the indexer lookups below would
            // throw NullReferenceException. Once the dictionary is loaded, every key used below
            // must exist in it, because the Dictionary indexer throws KeyNotFoundException for a
            // missing key instead of returning null.
            if (PDictionary != null)
            {
                // Sequence numbers are fixed literals that rise through the method, and the
                // renderer matches frames by them when diffing. An inserted element therefore
                // needs its own unique numbers rather than reused ones.
                builder.OpenElement(0, "h1");
                builder.AddContent(1, PDictionary["Latest Created Products"]);
                builder.CloseElement();
                // Whitespace-only markup that still takes its own sequence number.
                builder.AddMarkupContent(2, "\n    ");
                builder.OpenComponent<SfGrid<LatestProductsView>>(3);
                builder.AddAttribute(4, "Width", "auto");
                builder.AddAttribute(5, "AllowResizing", true);
                builder.AddAttribute(6, "AllowPaging", true);
                // Grid direction follows LanguageHelper.IsRTL as it reads at each render.
                builder.AddAttribute(7, "EnableRtl", LanguageHelper.IsRTL);
                builder.AddAttribute(8, "EnableAdaptiveUI", true);
                // On mobile-sized screens the grid switches to Syncfusion's adaptive layout and
                // draws each row vertically.
                builder.AddAttribute(9, "AdaptiveUIMode", AdaptiveMode.Mobile);
                builder.AddAttribute(10, "RowRenderingMode", RowDirection.Vertical);
                // Grid children are supplied as nested RenderFragment lambdas, each with its own
                // builder, so the data manager and the columns are built only when SfGrid renders
                // its child content.
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(gridContent =>
                {
                    gridContent.OpenComponent<SfDataManager>(12);
                    // CustomAdaptor mode makes the data manager hand reads to the adaptor
                    // component given as its child content, instead of issuing requests itself.
                    gridContent.AddAttribute(13, "Adaptor", Adaptors.CustomAdaptor);
                    gridContent.AddAttribute(14, "ChildContent", (RenderFragment)(managerContent =>
                    {
                        managerContent.OpenComponent<CustomAdapterV2<LatestProductsView>>(15);
                        // This relative path is the only place the grid's data source is named.
                        managerContent.AddAttribute(16, "URl", "api/Dashboard/LatestProducts");
                        managerContent.CloseComponent();
                    }));
                    gridContent.CloseComponent();
                    gridContent.AddMarkupContent(17, "\n        ");
                    gridContent.OpenComponent<GridColumns>(18);
                    gridContent.AddAttribute(19, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<GridColumn>(20);
                        columns.AddAttribute(21, "Field", "ProductName");
                        // Each Field value must match a property name of LatestProductsView for
                        // the column to bind. The caption comes from the dictionary at render
                        // time.
                        columns.AddAttribute(22, "HeaderText", PDictionary["Product Name"]);
                        columns.CloseComponent();
                        columns.AddMarkupContent(23, "\n            ");
                        columns.OpenComponent<GridColumn>(24);
                        columns.AddAttribute(25, "Field", "CategoryName");
                        columns.AddAttribute(26, "HeaderText", PDictionary["Category Name"]);
                        columns.CloseComponent();
                        columns.AddMarkupContent(27, "\n            ");
                        columns.OpenComponent<GridColumn>(28);
                        columns.AddAttribute(29, "Field", "SKU");
                        columns.AddAttribute(30, "HeaderText", PDictionary["SKU"]);
                        columns.CloseComponent();
                        columns.AddMarkupContent(31, "\n            ");
                        columns.OpenComponent<GridColumn>(32);
                        columns.AddAttribute(33, "Field", "CreatedDate");
                        columns.AddAttribute(34, "HeaderText", PDictionary["Created Date"]);
                        // Format "d" shows the creation date as a short date with no time part.
                        columns.AddAttribute(35, "Format", "d");
                        columns.CloseComponent();
                        columns.AddMarkupContent(36, "\n            ");
                        columns.OpenComponent<GridColumn>(37);
                        columns.AddAttribute(38, "Field", "CreatedBy");
                        columns.AddAttribute(39, "HeaderText", PDictionary["Created By"]);
                        columns.CloseComponent();
                    }));
                    gridContent.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }
    }

    /// <summary>
    /// Lists recent price changes per product and unit, with the date and the old and new price, in
    /// pages of 20 rows below a ScreenExplantionComp.
    /// </summary>
    public class LatestUpdatedPricesReport : INVDashboardBase
    {

        [Inject]
        public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string> PDictionary { get; set; }


        protected override async Task OnInitializedAsync()
        {
            // Same loading pattern as LatestCreatedProductsReport: dictionary 1, with rendering
            // held back until it is set.
            PDictionary = await Dictionary.GetDictionary(1);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (PDictionary != null)
            {
                // Rendered first, above the heading, with fixed Screenid and Customid parameter
                // values.
                builder.OpenComponent<ScreenExplantionComp>(0);
                builder.AddAttribute(1, "Screenid", 274);
                builder.AddAttribute(2, "Customid", (int?)195);
                builder.CloseComponent();
                builder.AddMarkupContent(3, "\n    ");
                builder.OpenElement(4, "h1");
                builder.AddContent(5, PDictionary["Latest Updated Prices"]);
                builder.CloseElement();
                builder.AddMarkupContent(6, "\n    ");
                builder.OpenComponent<SfGrid<LatestUpdatedPricesView>>(7);
                builder.AddAttribute(8, "Width", "auto");
                builder.AddAttribute(9, "AllowPaging", true);
                builder.AddAttribute(10, "AllowResizing", true);
                builder.AddAttribute(11, "EnableRtl", LanguageHelper.IsRTL);
                builder.AddAttribute(12, "EnableAdaptiveUI", true);
                builder.AddAttribute(13, "AdaptiveUIMode", AdaptiveMode.Mobile);
                builder.AddAttribute(14, "RowRenderingMode", RowDirection.Vertical);
                builder.AddAttribute(15, "ChildContent", (RenderFragment)(gridContent =>
                {
                    gridContent.OpenComponent<SfDataManager>(16);
                    gridContent.AddAttribute(17, "Adaptor", Adaptors.CustomAdaptor);
                    gridContent.AddAttribute(18, "ChildContent", (RenderFragment)(managerContent =>
                    {
                        managerContent.OpenComponent<CustomAdapterV2<LatestUpdatedPricesView>>(19);
                        managerContent.AddAttribute(20, "URl", "api/Dashboard/LatestUpdatedPrices");
                        managerContent.CloseComponent();
                    }));
                    gridContent.CloseComponent();
                    gridContent.AddMarkupContent(21, "\n    ");
                    // GridPageSettings placed inside the grid's child content sets the page size
                    // to 20 rows; the created-products report sets none and keeps the grid
                    // default.
                    gridContent.OpenComponent<GridPageSettings>(22);
                    gridContent.AddAttribute(23, "PageSize", 20);
                    gridContent.CloseComponent();
                    gridContent.AddMarkupContent(24, "\n    ");
                    gridContent.OpenComponent<GridColumns>(25);
                    gridContent.AddAttribute(26, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<GridColumn>(27);
                        columns.AddAttribute(28, "Field", "ProductName");
                        columns.AddAttribute(29, "HeaderText", PDictionary["Product Name"]);
                        columns.CloseComponent();
                        columns.AddMarkupContent(30, "\n        ");
                        columns.OpenComponent<GridColumn>(31);
                        columns.AddAttribute(32, "Field", "UnitName");
                        columns.AddAttribute(33, "HeaderText", PDictionary["Unit Name"]);
                        columns.CloseComponent();
                        columns.AddMarkupContent(34, "\n        ");
                        columns.OpenComponent<GridColumn>(35);
                        // The Date column uses the same short-date format as Created Date in the
                        // other report.
                        columns.AddAttribute(36, "Field", "Date");
                        columns.AddAttribute(37, "Format", "d");
                        columns.AddAttribute(38, "HeaderText", PDictionary["Date"]);
                        columns.CloseComponent();
                        columns.AddMarkupContent(39, "\n        ");
                        columns.OpenComponent<GridColumn>(40);
                        columns.AddAttribute(41, "Field", "OldPrice");
                        columns.AddAttribute(42, "HeaderText", PDictionary["Old Price"]);
                        columns.CloseComponent();
                        columns.AddMarkupContent(43, "\n        ");
                        columns.OpenComponent<GridColumn>(44);
                        columns.AddAttribute(45, "Field", "NewPrice");
                        columns.AddAttribute(46, "HeaderText", PDictionary["New Price"]);
                        columns.CloseComponent();
                    }));
                    gridContent.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }
    }
}
