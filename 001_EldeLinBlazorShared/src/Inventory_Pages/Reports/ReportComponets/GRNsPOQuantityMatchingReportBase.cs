/*
 * Sets up a report that matches goods-received-note quantities against purchase orders. It loads
 * labels from the same dictionary page the inventory report uses, defaults the location to 0 and
 * the date range to the active company's start and end dates, then sets Render. Filter only
 * refreshes the grid.
 */
using ISO3166;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class GRNsPOQuantityMatchingReportBase : ComponentBase
    {
        #region Fields
        public bool Render { get; set; }
        public string DateFormat { get; set; }

        [Inject] public IReportsService ReportsService { get; set; }
        [Inject] SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        /// <summary>
        /// Has no initial value, so it must be assigned before Filter runs, or the refresh call
        /// throws NullReferenceException.
        /// </summary>
        public SfGrid<GRNsPOQuantityMatchingView> grid { get; set; }
        public string ApiAddress { get; set; } = string.Empty;
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Static, so one list is shared by every instance of this component in the running
        /// process.
        /// </summary>
        public static List<GRNsPOQuantityMatchingView> InventoryReports { get; set; } = new List<GRNsPOQuantityMatchingView>();
        public GRNsPOQuantityMatchingParameters ReportParameters { get; set; } = new GRNsPOQuantityMatchingParameters();
        [Parameter] public string ScreenCode { get; set; } = string.Empty;
        #endregion

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary((int)DictionaryPageEnum.InventoryReport);

            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            // Set last, once the labels and default parameters are in place.
            Render = true;
        }
        public async Task Filter()
        {
            await grid.Refresh();
        }
        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<GRNsPOQuantityMatchingView> args)
        {
        }
    }
}
