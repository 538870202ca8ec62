/*
 * Runs a stock balance report shown either as a pivot table or as a grouped grid. Initialisation
 * loads a localisation dictionary, takes the active company's period and date format, and builds
 * localised option lists for units, cost methods, report types, grouping and SKU-or-barcode view.
 * It then calls Filter once and sets Render. Filter copies the current selections into
 * ReportParameters, recomputes the grid grouping and serialises every parameter into a query
 * string. Quantities grouped by products with no locations reload the pivot from the
 * StockBalanceReport API; any other choice adjusts the cost columns and refreshes the grid.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.PivotView;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Operator = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.StockBalance_Report.Shared
{
    public class StockBalanceReportComponentBase:ComponentBase
    {
        [Inject] private HttpClientHelper httpClientHelper { get; set; }
        [Inject] private IDictionaryService Dictionary { get; set; }
        [Inject] public SharedAuthService SharedAuthService { get; set; }
        /// <summary>
        /// Neither Grid nor Pivot is set in this class. Filter checks each for null and skips its
        /// branch while the matching one is unassigned.
        /// </summary>
        public Syncfusion.Blazor.Grids.SfGrid<StockBalanceReportView> Grid { get; set; }
        public SfPivotView<StockBalanceReportView> Pivot { get; set; }
        public Dictionary<string, string> Lang { get; set; } = new();
        public InventoryReportParameters ReportParameters { get; set; } = new();
        public string DateFormat { get; set; } = string.Empty;
        /// <summary>
        /// Each option list pairs a numeric Id, which is what the selections store, with a label
        /// looked up in Lang; a missing key gives a null label.
        /// </summary>
        public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> Units { get; set; } = new List<Operator>();
        public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> Views { get; set; } = new List<Operator>();
        public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> CostCalculations { get; set; } = new List<Operator>();
        public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> ReportTypes { get; set; } = new List<Operator>();
        public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> GroupByList { get; set; } = new List<Operator>();
        public List<StockBalanceReportView> PivotData { get; set; } = new();
        public string Parameter { get; set; } = string.Empty;
        /// <summary>
        /// Grouping holds the grid column names to group by. It starts as LocationName, but the
        /// first Filter call replaces it through UpdateParam.
        /// </summary>
        public string[] Grouping { get; set; } = new string[] { "LocationName" };
        public bool Render { get; set; }
        /// <summary>
        /// ReportTypeSelected and GroupBySelected hold option Ids: report type 1 or 2, grouping 1
        /// to 4. Their default of 1 means quantities grouped by products.
        /// </summary>
        public byte ReportTypeSelected { get; set; } = 1;
        public byte GroupBySelected { get; set; } = 1;
        /// <summary>
        /// An empty list means no location was chosen, which is one of the conditions for the pivot
        /// path in Filter.
        /// </summary>
        public List<short> LocationsIdSelected { get; set; } = new();

        protected override async Task OnInitializedAsync()
        {
            Lang = await Dictionary.GetDictionary(1371);
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            Units = new List<Operator>
                {
                    new Operator
                    {
                        Id = 1,
                        Type = Lang.GetValueOrDefault("Basic Unit")
                    },
                    new Operator
                    {
                        Id = 2,
                        Type = Lang.GetValueOrDefault("Largest Packing Unit")
                    }
                };
            CostCalculations = new List<Operator>
                {
                    new Operator
                    {
                        Id = 1,
                        Type = Lang.GetValueOrDefault("Latest supply price")
                    },
                    new Operator
                    {
                        Id = 2,
                        Type = Lang.GetValueOrDefault("Average cost")
                    }
                };
            ReportTypes = new List<Operator>
                {
                    new Operator
                    {
                        Id = 1,
                        Type = Lang.GetValueOrDefault("Quantities")
                    },
                    new Operator
                    {
                        Id = 2,
                        Type = Lang.GetValueOrDefault("Quantities and costs")
                    }
                };
            GroupByList = new List<Operator>
                {
                    new Operator
                    {
                        Id = 1,
                        Type = Lang.GetValueOrDefault("Products")
                    },
                    new Operator
                    {
                        Id = 2,
                        Type = Lang.GetValueOrDefault("Locations")
                    },
                    new Operator
                    {
                        Id = 3,
                        Type = Lang.GetValueOrDefault("Categories")
                    },
                    new Operator
                    {
                        Id = 4,
                        Type = Lang.GetValueOrDefault("Locations and Categories")
                    }
                };
            Views = new List<Operator>
                {
                    new Operator
                    {
                        Id = 1,
                        Type = Lang.GetValueOrDefault("SKU")
                    },
                    new Operator
                    {
                        Id = 2,
                        Type = Lang.GetValueOrDefault("Barcode")
                    }
                };
            Parameter = getParameters(ReportParameters);
            // This call copies the default selections into ReportParameters and builds Parameter
            // and Grouping before the first render. Data is loaded only for a Grid or Pivot
            // already assigned at that point.
            await Filter();
            Render = true;
        }

        public async Task GetDatPivotTablea()
        {
            // Parameter is appended exactly as getParameters built it, so it must be rebuilt
            // before this call, as Filter does.
            PivotData = await httpClientHelper.Get<List<StockBalanceReportView>>("api/InventoryReports/StockBalanceReport" + Parameter,true);
        }
        public async Task Filter()
        {
            // Selections are copied in first because UpdateParam and getParameters both read
            // ReportParameters rather than the selected fields.
            ReportParameters.ReportType = ReportTypeSelected;
            ReportParameters.GroupBy = GroupBySelected;
            ReportParameters.LocationsId = LocationsIdSelected;

            UpdateParam();
            Parameter = getParameters(ReportParameters);
            // For example, report type 1, grouping 1 and no locations loads pivot data. Picking
            // report type 2, another grouping or any location takes the grid path instead.
            if (ReportTypeSelected==1 && GroupBySelected == 1 && LocationsIdSelected.Count==0)
            {
                if (Pivot != null)
                {
                    await GetDatPivotTablea();
                    await Pivot.LayoutRefreshAsync();
                }
                    
            }
            else
            {
                if (Grid != null)
                {
                    // AvgCost and Total are shown only for report type 2, labelled quantities and
                    // costs; type 1 hides both columns.
                    if (ReportParameters.ReportType == 2)
                    {
                        await Grid.ShowColumnAsync("AvgCost", "Field");
                        await Grid.ShowColumnAsync("Total", "Field");
                    }
                    else
                    {
                        await Grid.HideColumnAsync("AvgCost", "Field");
                        await Grid.HideColumnAsync("Total", "Field");
                    }

                    await Grid.Refresh();
                    await Grid.Refresh();
                }
            }
        }

        /// <summary>
        /// This builds "?Name=Value&amp;Name=Value" from every public property, in reflection
        /// order. Values are URL-encoded, and a collection property is sent as one Name=Value pair
        /// per item. Dates use the current culture format.
        /// </summary>
        private string getParameters(object ObjectParameter)
        {
            // For example, a LocationsId of [1, 2] adds &LocationsId=1&LocationsId=2, or
            // ?LocationsId=1&LocationsId=2 if it comes first. A null scalar becomes
            // Convert.ToString's empty string, giving Name= with nothing after it.
            string u = string.Empty;
            PropertyInfo[] i = ObjectParameter.GetType().GetProperties();
            foreach (var item in i)
            {
                var value = item.GetValue(ObjectParameter);
                // Strings are IEnumerable of char, so they are kept out of this branch to avoid
                // one pair per character. An empty collection adds no pair at all, and a null
                // collection fails the type test and falls to the scalar path as Name= with an
                // empty value.
                if (value is System.Collections.IEnumerable list && value is not string)
                {
                    foreach (var element in list)
                    {
                        u += (u == string.Empty ? "?" : "&") + $"{item.Name}={System.Uri.EscapeDataString(System.Convert.ToString(element) ?? string.Empty)}";
                    }
                    continue;
                }
                // The first pair written, list item or scalar, opens with ? and every later one
                // with &.
                if (u == string.Empty)
                {
                    u += "?";
                }
                else
                {
                    u += "&";
                }
                u += $"{item.Name}={System.Uri.EscapeDataString(System.Convert.ToString(value) ?? string.Empty)}";
            }
            return u;
        }
        public void UpdateParam()
        {
            // GroupBy 2 groups by location only when locations were picked; with none it falls to
            // the final branch and the grid is not grouped. GroupBy 4 nests LocationName first,
            // then CategoryName. GroupBy 1, or any other value, also leaves the grid ungrouped.
            if (ReportParameters.GroupBy == 2 && ReportParameters.LocationsId.Count > 0)
            {
                Grouping = new string[] { "LocationName" };//location
            }
            else if (ReportParameters.GroupBy == 3)
            {
                Grouping = new string[] { "CategoryName" }; //Category
            }
            else if (ReportParameters.GroupBy == 4)
            {
                Grouping = new string[] { "LocationName", "CategoryName" };
            }
            else
            {
                Grouping = new string[] {  };//no grouping
            }

        }

        
        /// <summary>
        /// When SeveralCategories is on, the single CategoryId and ParentCategoryId are reset to 0.
        /// When it is off, CategoriesId is replaced with an empty list, so the parameters carry
        /// only one style of category filter at a time.
        /// </summary>
        public void SeveralCategories() 
        {
            if (ReportParameters.SeveralCategories)
            {
                ReportParameters.CategoryId = 0;
                ReportParameters.ParentCategoryId = 0;
            }
            else
            {
                ReportParameters.CategoriesId = new( );
            }
        }
    }
}
