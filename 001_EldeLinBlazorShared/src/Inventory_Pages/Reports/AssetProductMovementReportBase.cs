/*
 * Holds the state and handlers for the asset movement report. On init it copies the query-string
 * asset, location and dates into ReportParameters, loads the user's locations and the company date
 * format, and then fetches the header summary. Filter refreshes the grid and then reloads the
 * header with the same parameters. Double-clicking a row opens the screen for that movement's
 * document type.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;

using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    public class AssetProductMovementReportBase : ComponentBase
    {

        [SupplyParameterFromQuery]
        [Parameter]
        public int? AssetId { get; set; }

        [SupplyParameterFromQuery]
        [Parameter]
        public string? LocationId { get; set; }

        [SupplyParameterFromQuery]
        [Parameter]
        public DateTime DateFrom { get; set; }

        [SupplyParameterFromQuery]
        [Parameter]
        public DateTime DateTo { get; set; }
        public bool IsChangesHappend { get; set; }
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject]
        public IReportsService ReportsService { get; set; }
        [Inject]
        private SharedAuthService SharedAuthService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        public List<UserLocationAccessView> UserLocations { get; set; }

        public AssetProductMovementReportParameters ReportParameters { get; set; } = new AssetProductMovementReportParameters();

        public string DateFormat { get; set; }

        public string Query { get; set; }
        public bool Render { get; set; }

        public ProductMovementReportHeaderView ProductMovementHeader { get; set; }
        public SfGrid<ProductMovementReportDetailsView> grid { get; set; }

        protected override async Task OnInitializedAsync()
        {
            ReportParameters.AssetId = AssetId;


            // The locations are loaded before the location is resolved, because the fallback below
            // searches this list.
            UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
            if (LocationId != null)
            {
                // LocationId must be a numeric string within short's range. For example, "12"
                // works, but "abc" or "40000" makes short.Parse throw out of initialization.
                var IdNum = short.Parse(LocationId);
                ReportParameters.LocationId = IdNum;
            }

            else
            {
                // With no location in the query, the location flagged as default is used. If none
                // is flagged, the ?. leaves LocationId null.
                ReportParameters.LocationId = UserLocations.FirstOrDefault(x => x.IsDefault == true)?.LocationId;
            }

            DateFormat = SharedAuthService.ActiveCompany.DateFormat;

            // DateFrom and DateTo are not nullable, so a date missing from the query arrives as
            // DateTime.MinValue rather than null.
            ReportParameters.DateFrom = DateFrom;
            ReportParameters.DateTo = DateTo;
            // The header is fetched once the query's dates are in, so it covers the same range as the grid.
            ProductMovementHeader = await ReportsService.GetAssetMovementReportHeader(AssetId, ReportParameters.LocationId, ReportParameters.DateFrom, ReportParameters.DateTo);

            // Render is set last, after every awaited load, so anything that checks it sees the
            // parameters and header already filled.
            Render = true;
        }

        public void changesInLocation(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short?, UserLocationAccessView> args)
        {
            // Records only that the location changed. No data is reloaded until Filter runs.
            IsChangesHappend = true;
        }

        public async Task Filter()
        {
            // grid has no initializer, so it must already be assigned before Filter is called.
            await this.grid.Refresh();
            // AssetId comes from the query property rather than ReportParameters, which were given
            // the same value during initialization.
            ProductMovementHeader = await ReportsService.GetAssetMovementReportHeader(AssetId, ReportParameters.LocationId, ReportParameters.DateFrom, ReportParameters.DateTo);

        }

        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<ProductMovementReportDetailsView> args)
        {
            var ScreenName = string.Empty;
            // Matches the row's MovementType text exactly and case-sensitively. Both transfer
            // directions share AssetsTransfers, and both bill types share AssetsBills.
            switch (args.RowData.MovementType)
            {
                case "Opening Balance":
                    ScreenName = "AssetsOpeningBalance";
                    break;
                case "Goods Recieved Note":
                    ScreenName = "AssetsReceipts";
                    break;
                case "Adjustments":
                    ScreenName = "AssetsAdjustments";
                    break;
                case "Delivery Note":
                    ScreenName = "AssetsDeliveryNote";
                    break;
                case "Internal Transfers":
                case "Internal Transfers (Recieve)":
                    ScreenName = "AssetsTransfers";
                    break;
                case "Bills Settlement":
                case "Bill Settlement Calculations":
                    ScreenName = "AssetsBills";
                    break;
            }

            // Movement types not listed leave ScreenName empty, and the double-click does nothing.
            // For example, an Adjustments row with Id 57 goes to AssetsAdjustments/57, resolved
            // against the app's base URI.
            if (ScreenName != string.Empty)
            {
                NavigationManager.NavigateTo($"{ScreenName}/{args.RowData.Id}");
            }
        }
    }
}
