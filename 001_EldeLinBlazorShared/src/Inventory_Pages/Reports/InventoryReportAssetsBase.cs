/*
 * Holds the state and handlers for the asset inventory report. On init it loads the page's
 * translation dictionary and the user's locations. It then seeds ReportParameters with a location
 * and the active company's start and end dates. Filter only refreshes the grid. Double-clicking a
 * row opens the asset movement report for that asset, with the current location and dates in the
 * query string.
 */
using Syncfusion.Blazor.Grids;

using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;

using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    public class InventoryReportAssetsBase : ComponentBase
    {
        /// <summary>
        /// Because this list is static, it is shared by every instance of this component in the
        /// process, not kept per page.
        /// </summary>
        public static List<AssetInventoryReportView> InventoryReports { get; set; } = new List<AssetInventoryReportView>();
        public string ApiAddress { get; set; }

        public bool IsChangesHappend { get; set; }
        public List<UserLocationAccessView> UserLocations { get; set; }
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject]
        public IReportsService ReportsService { get; set; }

        [Inject]
        private SharedAuthService SharedAuthService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        public AssetInventoryReportParameters ReportParameters { get; set; } = new AssetInventoryReportParameters();

        public bool Render { get; set; }

        public SfGrid<AssetInventoryReportView> grid { get; set; }
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Returns null when the text is not a key in the loaded dictionary.
        /// </summary>
        public string TranslateTxt(string Txt) => PDictionary.GetValueOrDefault(Txt);
        public string DateFormat { get; set; }

        protected override async Task OnInitializedAsync()
        {

            PDictionary = await Dictionary.GetDictionary(207);

            UserLocations = (await UserLocationAccessService.GetUserLocations(false)).ToList();

            // Picks the default location, otherwise the first one. This needs at least one
            // location, because FirstOrDefault() on an empty list returns null and .LocationId
            // then throws.
            ReportParameters.LocationId = UserLocations.FirstOrDefault(x => x.IsDefault == true)?.LocationId ?? UserLocations.FirstOrDefault().LocationId;

            DateFormat = SharedAuthService.ActiveCompany.DateFormat;

            // The initial range is the active company's own start and end dates.
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            Render = true;
        }

        public void changesInLocation(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short?, UserLocationAccessView> args)
        {
            IsChangesHappend = true;
        }


        public async Task Filter()
        {
            // grid must be assigned before this is called, because it has no initializer.
            await this.grid.Refresh();
        }

        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<AssetInventoryReportView> args)
        {
            // Passes the current filters as query values read by the movement report page. The
            // dates are interpolated in their default string form, which depends on the current
            // culture, and a null LocationId gives an empty value.
            NavigationManager.NavigateTo($"AssetProductMovementReport?AssetId={args.RowData.AssetId}&LocationId={ReportParameters.LocationId}&DateFrom={ReportParameters.DateFrom}&DateTo={ReportParameters.DateTo}");
        }
    }
}
