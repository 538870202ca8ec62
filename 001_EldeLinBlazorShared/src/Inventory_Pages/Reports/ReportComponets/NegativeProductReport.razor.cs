/*
 * Backs a report page whose grid rows are NegativeProductReportView. Initialisation loads a
 * localisation dictionary and sets location 0 on the report parameters. It also copies in the
 * active company's date format and period, and then sets Render. Filter refreshes the grid. A row
 * double-click opens a details page for that row's SKU, and ShowProductHistory passes a SKU to a
 * product-history modal.
 */
#nullable disable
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
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class NegativeProductReportBase : ComponentBase
    {
        public InventoryReportParameters ReportParameters { get; set; } = new();
        public SfGrid<NegativeProductReportView> Grid { get; set; } = new();
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        public bool Render { get; set; } = false;
        public string DateFormat { get; set; }
        public Dictionary<string, string> PDictionary { get; set; }

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary(219);
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat
                    ;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            // Render is set last, so the page appears only once the dictionary and dates are in
            // place.
            Render = true;
        }


        public async Task Filter()
        {
            await Grid.Refresh();
        }
        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<NegativeProductReportView> args)
        {
            // The SKU is sent as the Product query value, the same name
            // NegativeProductReportDetailsBase reads with SupplyParameterFromQuery. For SKU A1 the
            // target is NegativeProductReportDetails?Product=A1, resolved against the app's base
            // URI.
            NavigationManager.NavigateTo("NegativeProductReportDetails?Product=" + args.RowData.SKU);
        }
        public ProductHistoryComponent<ProductForSearch> ProductHistoryModal { get; set; }
        public async Task ShowProductHistory(string sku)
        {
            // ProductHistoryModal is never assigned in this class, so it must be set before this
            // is called.
            await ProductHistoryModal.OpenWithSku(sku);
        }
        public static void ProductHistoryClosed()
        {

        }
    }
}
