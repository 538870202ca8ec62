/*
 * Backs a per-product movement page whose SKU, location and optional date range come from the
 * query string. Initialisation copies these into the report parameters, keeping the active
 * company's period unless both dates are given. It then loads a header summary from
 * IReportsService and sets Render. Filter refreshes the detail grid and then fetches the header
 * again with the current parameters. Double-clicking a row maps its movement type to a document
 * page and navigates there with the row Id.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class ProductMovementReportBase : ComponentBase
    {
        [SupplyParameterFromQuery]
        [Parameter]
        public string SKU { get; set; }
        [SupplyParameterFromQuery]
        [Parameter]
        public string LocationId { get; set; }
        [SupplyParameterFromQuery]
        [Parameter]
        public string DateFrom { get; set; }
        [SupplyParameterFromQuery]
        [Parameter]
        public string DateTo { get; set; }
        [Inject] public IReportsService ReportsService { get; set; }
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }

        public InventoryReportParameters ReportParameters { get; set; } = new();
        public ProductMovementReportHeaderView ProductMovementHeader { get; set; } = new();
        public string DateFormat { get; set; }
        public SfGrid<ProductMovementReportDetailsView> Grid { get; set; } = new();
        [Parameter] public string ScreenCode { get; set; } = string.Empty;
        public bool Render { get; set; } = false;
        [Inject] public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string> PDictionary { get; set; }

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary(223);
            ReportParameters.SKU = SKU;
            // The location comes only from the query string, parsed as a short; for example,
            // ?LocationId=3 sets 3. Unlike the other report pages, location 0 is not assumed here.
            ReportParameters.LocationId = short.Parse(LocationId ?? "");
            DateFormat = SharedAuthService.ActiveCompany.DateFormat
                         ;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            // Both dates must be present to replace the company period. A query carrying only
            // DateFrom leaves both dates at the company's start and end.
            if (!string.IsNullOrEmpty(DateFrom) && !string.IsNullOrEmpty(DateTo))
            {
                // DateTime.Parse reads the text with the current culture, so the query values must
                // be in a form that culture accepts.
                ReportParameters.DateFrom = DateTime.Parse(DateFrom);
                ReportParameters.DateTo = DateTime.Parse(DateTo);
            }
            // The header is loaded once the dates are set, so its totals cover the grid's range.
            ProductMovementReportHeaderView headerResponse = await ReportsService.GetProductMovementReportHeader(SKU ?? "", ReportParameters.LocationId, ReportParameters.DateFrom, ReportParameters.DateTo);
            ProductMovementHeader = headerResponse;
            Render = true;
        }

        public async Task Filter()
        {
            await Grid.Refresh();
            // The header uses the query's SKU property with the location and dates now held in
            // ReportParameters. After those dates change, the header totals are fetched again for
            // the new range.
            ProductMovementReportHeaderView headerResponse = await ReportsService.GetProductMovementReportHeader(SKU ?? "", ReportParameters.LocationId, ReportParameters.DateFrom, ReportParameters.DateTo);
            ProductMovementHeader = headerResponse;

        }
        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<ProductMovementReportDetailsView> args)
        {
            string page = string.Empty;
            // These literal strings must match the MovementType values from the service exactly,
            // case included; any other value reaches default.
            switch (args.RowData.MovementType)
            {
                case "Opening Balance":
                    page = "OpeningBalance";
                    break;
                case "Goods Recieved Note":
                    page = "Grns";
                    break;
                case "Adjustments":
                    page = "Adjustments";
                    break;
                case "Purchase Return":
                    page = "PurchaseReturn";
                    break;
                case "Delivery Note":
                    page = "DeliveryNote";
                    break;
                case "Sale Return":
                    page = "SReturns";
                    break;
                // Both transfer cases open the same Transfers page, just as both settlement cases
                // below open PUR/BillSettlement.
                case "Internal Transfers":
                case "Internal Transfers (Recieve)":
                    page = "Transfers";
                    break;
                case "Bill Settlement Calculations":
                case "Bills Settlement":
                    page = "PUR/BillSettlement";
                    break;
                default:
                    break;
            }
            // An unmatched movement type leaves page empty, so the double-click does nothing. For
            // example, Sale Return with Id 7 navigates to SReturns/7.
            if (page != string.Empty)
                NavigationManager.NavigateTo($"{page}/{args.RowData.Id}");

        }

    }
}
