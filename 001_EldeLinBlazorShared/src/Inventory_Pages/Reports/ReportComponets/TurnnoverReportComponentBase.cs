/*
 * Base component for a turnover report. It loads captions and company defaults, then filters a
 * Syncfusion grid of TurnnoverReportView rows. OnInitializedAsync fills the option lists for
 * report type, grouping and unit, and sets Render last, so markup that waits on it appears only
 * once captions and dates exist. Filter runs in a fixed order: UpdateParam derives Grouping from
 * GroupBy, getParameters turns ReportParameters into the query string kept in Parameter, columns
 * are toggled by report type, and then the grid is refreshed. Reference numbers in
 * ReportParameters.grnId are added through RetrieveData and removed through RemoveData.
 */
namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    using EldeLin.Blazor.Shared.AuthProvider;
    using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
    using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;

    using Microsoft.AspNetCore.Components;
    using EldeLin.Blazor.Shared.Services.Contracts;
    using EldeLin.Blazor.Shared.helper;
    using System.Reflection;
    using Syncfusion.Blazor.Grids;

    public class TurnnoverReportComponentBase : ComponentBase
    {
        /// <summary>
        /// Set to true only at the end of OnInitializedAsync.
        /// </summary>
        public bool Render { get; set; }

        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>();

        [Inject]
        public SharedAuthService? SharedAuthService { get; set; }

        [Inject]
        public IDictionaryService? Dictionary { get; set; }
        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();
        public string DateFormat { get; set; } = string.Empty;
        public SfGrid<TurnnoverReportView>? Grid { get; set; } = new SfGrid<TurnnoverReportView>();

        public List<Operator> ReportTypes { get; set; } = new List<Operator>();
        public List<Operator> GroupByList { get; set; } = new List<Operator>();
        public List<Operator> Units { get; set; } = new List<Operator>();
        public string Parameter { get; set; } = string.Empty;

        public string[] Grouping { get; set; } = Array.Empty<string>();
        public string RetrieveReferenceNumber { get; set; } = string.Empty;
        public ProductMasterDetailsDialog? ProductMasterDetailsDialog { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Dictionary and SharedAuthService are used without null checks, so both must be
            // injected before initialization.
            Lang = await Dictionary.GetDictionary(3377);
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            // The default report range runs from the active company's start date to its end date.
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            // GetValueOrDefault yields null for a missing caption, so an absent key leaves an
            // option with no label instead of throwing.
            Units = new List<Operator>()
            {
                new Operator() { Id = 1, Type = Lang.GetValueOrDefault("Basic Unit") },
                new Operator() { Id = 2, Type = Lang.GetValueOrDefault("Largest Packing Unit") }
            };
            ReportTypes = new List<Operator>()
            {
                new Operator() { Id = 1, Type = Lang.GetValueOrDefault("Sales") },
                new Operator() { Id = 2, Type = Lang.GetValueOrDefault("Product and Stock") }
            };
            // Ids 2 to 4 are the GroupBy values that UpdateParam turns into grouping columns; id 1
            // (Products) gets no grouping.
            GroupByList = new List<Operator>()
            {
                new Operator() { Id = 1, Type = Lang.GetValueOrDefault("Products") },
                new Operator() { Id = 2, Type = Lang.GetValueOrDefault("Locations") },
                new Operator() { Id = 3, Type = Lang.GetValueOrDefault("Categories") },
                new Operator() { Id = 4, Type = Lang.GetValueOrDefault("Locations and Categories") }
            };
            Render = true;
        }

        /// <summary>
        /// Builds a query string from every public property of the object, in reflection order,
        /// with values URL-encoded but not formatted for culture. Example: { LocationId = 0,
        /// GroupBy = 2 } gives "?LocationId=0&amp;GroupBy=2". An object with no properties gives an
        /// empty string.
        /// </summary>
        private string getParameters(object ObjectParameter)
        {
            string QueryParam = string.Empty;
            foreach (PropertyInfo item in ObjectParameter.GetType().GetProperties())
            {
                if (QueryParam == string.Empty)
                {
                    QueryParam += "?";
                }
                else
                {
                    QueryParam += "&";
                }

                object? value = item.GetValue(ObjectParameter, null);
                // Strings are IEnumerable of char, so they are excluded here. Other collections
                // emit one pair per element: grnId holding A and B gives grnId=A&grnId=B.
                if (value is System.Collections.IEnumerable values && value is not string)
                {
                    QueryParam += string.Join("&", values.Cast<object>().Select(v => $"{item.Name}={Uri.EscapeDataString($"{v}")}"));
                }
                else
                {
                    // A null value interpolates as an empty string, which gives a bare "Name=".
                    QueryParam += $"{item.Name}={Uri.EscapeDataString($"{value}")}";
                }
            }

            return QueryParam;
        }

        public async Task Filter()
        {
            // Grouping must be recomputed before the refresh, so the grid groups by the option
            // chosen now.
            UpdateParam();
            Parameter = getParameters(ReportParameters);
            // Report type 2 (Product and Stock) shows In and Out and hides Sales. Any other value,
            // including 1 (Sales), shows Sales only. The second argument makes each name match a
            // column's Field.
            if (ReportParameters.ReportType == 2)
            {
                await Grid.HideColumnAsync("Sales", "Field");
                await Grid.ShowColumnAsync("Out", "Field");
                await Grid.ShowColumnAsync("In", "Field");
            }
            else
            {
                await Grid.HideColumnAsync("In", "Field");
                await Grid.HideColumnAsync("Out", "Field");
                await Grid.ShowColumnAsync("Sales", "Field");
            }

            await Grid.Refresh();
            await Grid.Refresh();
        }

        public void UpdateParam()
        {
            // Example: GroupBy 4 groups by LocationName and then by Category. GroupBy 1, 0 or any
            // unlisted value clears grouping.
            if (ReportParameters.GroupBy == 2)
            {
                Grouping = new string[] { "LocationName" };
            }
            else if (ReportParameters.GroupBy == 3)
            {
                Grouping = new string[] { "Category" };
            }
            else if (ReportParameters.GroupBy == 4)
            {
                Grouping = new string[] { "LocationName", "Category" };
            }
            else
            {
                Grouping = Array.Empty<string>();
            }
        }

        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<TurnnoverReportView> args)
        {
            // Rows whose ProductMasterId is 0 are ignored. For any other row,
            // ProductMasterDetailsDialog must already be assigned, because the null-forgiving
            // operator skips the check.
            if (args.RowData.ProductMasterId != 0)
            {
                ProductMasterDetailsDialog!.OpenAsProductMaster(args.RowData.ProductMasterId);
            }
        }

        public void RemoveData(string refNumber)
        {
            ReportParameters.grnId.Remove(refNumber);
            RetrieveReferenceNumber = string.Empty;
            // StateHasChanged requests a re-render, so the view reflects the removed number and
            // the cleared pending one.
            StateHasChanged();
        }

        public async Task ReRetrieveData(string refNumber)
        {
            RetrieveReferenceNumber = refNumber;
            RetrieveData();
        }

        public void RetrieveData()
        {
            // Appends whatever RetrieveReferenceNumber currently holds, so a caller such as
            // ReRetrieveData must set it first.
            ReportParameters.grnId.Add(RetrieveReferenceNumber);
        }
    }
}
