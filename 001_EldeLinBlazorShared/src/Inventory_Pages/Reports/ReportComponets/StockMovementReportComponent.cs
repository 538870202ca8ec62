/*
 * Holds the state of a stock movement report component: the report parameters, the option lists
 * offered as choices, the built query string and quantity text, a date format, and pivot and grid
 * references over StockMovementReportView rows. It also holds the grouping columns, a reference
 * number and a page size. This partial declaration adds no behaviour beyond an empty constructor.
 * Every property except the two nullable references starts non-null, so markup can bind to them at
 * once.
 */
namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
    using EldeLin.Blazor.Shared.ViewModels;
    using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;


    using EldeLin.Blazor.Shared.helper;
    using Microsoft.AspNetCore.Components;
    using EldeLin.Blazor.Shared.AuthProvider;
    using Syncfusion.Blazor.PivotView;

    using Syncfusion.Blazor.Grids;

    public partial class StockMovementReportComponent : ComponentBase
    {
        [Inject]
        NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Starts as an empty dictionary, so any indexer lookup throws KeyNotFoundException until
        /// loaded captions replace it.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = new();

        public InventoryReportParameters ReportParameters { get; set; } = new();

        public string Parameter { get; set; } = string.Empty;
        public string QtyString { get; set; } = string.Empty;

        public List<Operator> ReportTypes { get; set; } = new ();
        public List<Operator> DisplayReportTypes { get; set; } = new ();
        public List<Operator> CostCalculations { get; set; } = new ();
        public List<Operator> GroupByList { get; set; } = new ();
        public List<Operator> Units { get; set; } = new ();
        public List<Operator> ViewReport { get; set; } = new ();

        public List<Operator> FilterByMovement { get; set; } = new ();


        public string DateFormat { get; set; } = string.Empty;
        public SfPivotView<StockMovementReportView>? Pivot { get; set; } = new SfPivotView<StockMovementReportView>();
        public SfGrid<StockMovementReportView>? Grid { get; set; } = new SfGrid<StockMovementReportView>();
        /// <summary>
        /// Starts with one empty-string entry rather than none, unlike the turnover report's empty
        /// array.
        /// </summary>
        public string[] Grouping { get; set; } = new string[] { "" };

        public string RetrieveReferenceNumber { get; set; } = string.Empty;
        /// <summary>
        /// Page size is held as a double and starts at 10.
        /// </summary>
        public double PageSize { get; set; } = 10;

        public StockMovementReportComponent()
        {
        }
    }
}
