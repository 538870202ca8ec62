/*
 * Shows detail rows for a single product SKU that arrives as the Product query-string value.
 * Initialisation copies that SKU into the report parameters, together with location 0 and the
 * active company's period and date format, and then sets Render. Filter refreshes the grid with
 * those parameters. Double-clicking a row opens the delivery-note page for that row's Id.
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

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class NegativeProductReportDetailsBase : ComponentBase
    {
        public InventoryReportParameters ReportParameters { get; set; } = new();
        public SfGrid<NegativeProductReportDetailsView> Grid { get; set; } = new();
        [SupplyParameterFromQuery]
        [Parameter]
        public string Product { get; set; }
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        public bool Render { get; set; } = false;
        public string DateFormat { get; set; }
        public Dictionary<string, string> PDictionary { get; set; }

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary(225);
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat
                 ;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            // Product is read only here. OnInitializedAsync does not rerun if the query string
            // changes while the component stays alive, so SKU would keep its first value.
            ReportParameters.SKU = Product;

            Render = true;
        }


        public async Task Filter()
        {
            await Grid.Refresh();
        }
        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<NegativeProductReportDetailsView> args)
        {
            // Every row is treated as a delivery note, whatever it holds. For example, Id 42
            // navigates to DeliveryNote/42.
            NavigationManager.NavigateTo($"DeliveryNote/{args.RowData.Id}");
        }
    }
}
