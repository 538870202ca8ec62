/*
 * Drives a product-aging report page. On initialization it loads the page's translated labels,
 * takes the active company's date format, resets the location and grouping filters, and builds the
 * grouping and calculation choice lists from those labels. The current filter values live in
 * ReportParameters and are flattened into the query string held in Parameter. Parameter is rebuilt
 * at start-up, on every Filter call and on every grouping change. ChangeValue also sets the grid's
 * grouping columns, and a double-click on a row opens the details page for that row's SKU at the
 * selected location.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.helper;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Operator = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class DeterminationOfProductAgingBase : ComponentBase
    {
        /// <summary>
        /// Set to true only at the end of OnInitializedAsync, once the labels, choice lists and
        /// Parameter are ready.
        /// </summary>
        public bool Render { get; set; }
        public string DateFormat { get; set; }
        /// <summary>
        /// Period of the last applied filter. It is copied from ReportParameters.Period at start-up
        /// and after each refresh, so it can differ from the period the user is still editing.
        /// </summary>
        public int PeriodUpdated { get; set; }

        [Parameter] public string Path { get; set; } = string.Empty;
        [Inject] public SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        #region Data Fields
        public SfGrid<DeterminationOfProductAgingView> Grid { get; set; } = new SfGrid<DeterminationOfProductAgingView>();
        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        #endregion
        #region FilterObjects
        public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> GroupByList { get; set; } = new List<Operator>();
        public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> Calculate { get; set; } = new List<Operator>();
        #endregion

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary((int)DictionaryPageEnum.DeterminationOfProductAging);
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;

            PeriodUpdated = ReportParameters.Period;
            ReportParameters.LocationId = 0;
            ReportParameters.GroupBy = 0;
            // Id 0 has an empty label and matches no branch in ChangeValue. Labels come from
            // PDictionary, so a missing key gives a null Type.
            GroupByList = new List<Operator>
            {
                new Operator{Id = 0, Type =""},
                new Operator{Id = 1, Type =PDictionary.GetValueOrDefault("Products")},
                new Operator{Id = 2, Type =PDictionary.GetValueOrDefault("Locations")},
                new Operator{Id = 3, Type =PDictionary.GetValueOrDefault("Locations and Products")}
            };
            Calculate = new List<Operator>
            {
                new Operator{Id = 1, Type =PDictionary.GetValueOrDefault("Qty")},
                new Operator{Id = 2, Type =PDictionary.GetValueOrDefault("Cost")},
                new Operator{Id = 3, Type =PDictionary.GetValueOrDefault("Qty and Cost")}
            };
            Parameter = getParameters(ReportParameters);
            Render = true;
        }
        public async Task Filter()
        {
            // Rebuilt before the grid refresh is awaited, so Parameter already carries the current
            // filter values when the refresh starts.
            Parameter = getParameters(ReportParameters);
            await Grid.Refresh();
            PeriodUpdated = ReportParameters.Period;
        }
        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<DeterminationOfProductAgingView> args)
        {
            // SKU and LocationId become query values that the details page reads into its Product
            // and LocationId properties. Example: with an empty Path, SKU A1 and location 0 this
            // opens DeterminationOfProductAgingDetails?Product=A1&LocationId=0.
            NavigationManager.NavigateTo($"{Path}DeterminationOfProductAgingDetails?Product={args.RowData.SKU}&LocationId={ReportParameters.LocationId}");
        }
        public void ChangeValue()
        {
            // Maps the chosen grouping id to grid column names: 1 gives ProductName, 2 gives
            // LocationName, and 3 gives both in that order. For 0 or any other id no branch runs,
            // and Grouping keeps its previous columns.
            if (ReportParameters.GroupBy == 1) Grouping = new string[] { "ProductName" };
            else if (ReportParameters.GroupBy == 2) Grouping = new string[] { "LocationName" };
            else if (ReportParameters.GroupBy == 3) Grouping = new string[] { "ProductName", "LocationName" };

            Parameter = getParameters(ReportParameters);
        }
        public string[] Grouping { get; set; } = new string[] { };
        /// <summary>
        /// Turns every public property of the object into name=value pairs. Example: {Period=3,
        /// LocationId=0} gives "?Period=3&amp;LocationId=0". Values are URL-encoded but not omitted
        /// when null, and a null value gives "Name=". A list gives one pair per item.
        /// </summary>
        private string getParameters(object ObjectParameter)
        {
            var Result = string.Empty;
            var ObjectProbs = ObjectParameter.GetType().GetProperties();
            foreach (var Temp in ObjectProbs)
            {
                // The first property opens the string with ?, and each later one is joined with &.
                if (Result == string.Empty) Result += "?";
                else Result += "&";
                var value = Temp.GetValue(ObjectParameter, null);
                // A string is an IEnumerable of char, so strings are excluded here to keep each
                // one as a single value. An empty list still adds its separator, so {A=1, B=[]}
                // gives ?A=1&.
                if (value is System.Collections.IEnumerable values && value is not string)
                    Result += string.Join("&", values.Cast<object>().Select(v => Temp.Name + "=" + Uri.EscapeDataString($"{v}")));
                else
                    Result += Temp.Name + "=" + Uri.EscapeDataString($"{value}");
            }
            return Result;
        }
        public string Parameter { get; set; } = string.Empty;
    }
}
