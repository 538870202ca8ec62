/*
 * Backs a Blazor report page of product movements by invoice. Initialisation loads a localisation
 * dictionary and sets location 0 on the report parameters. It also copies in the active company's
 * date format, start date and end date, and then sets Render. Filter refreshes the grid.
 * OpenProductHistory hands a SKU to a product-history modal held in ProductHistoryModal.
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
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class MovementOfProductsAccordingToInvoicesBase : ComponentBase
    {
        public MovementOfProductsAccordingToInvoicesParameter ReportParameters { get; set; } = new();

        public string Query { get; set; } = string.Empty;
        public SfGrid<MovementOfProductsAccordingToInvoicesView> Grid { get; set; } = new();
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        public string DateFormat { get; set; }
        public bool Render { get; set; } = false;
        [Parameter] public string ScreenCode { get; set; } = string.Empty;
        [Inject] public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string> PDictionary { get; set; } = new();

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary(226);
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat
                 ;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;

            // Render becomes true only after every awaited step above has finished, so markup that
            // waits on it sees the dictionary and dates already filled.
            Render = true;
        }

        public async Task Filter()
        {
            // This only asks the grid to refresh; it does not change ReportParameters, so whatever
            // the grid loads depends on how the markup binds the grid to those parameters.
            await Grid.Refresh();
        }
        public ProductHistoryComponent<ProductForSearch> ProductHistoryModal { get; set; }
        public async Task OpenProductHistory(string sku)
        {
            // Nothing in this class assigns ProductHistoryModal, so it must be set, for example
            // through a component reference, before this runs.
            await ProductHistoryModal.OpenWithSku(sku);
        }
        public static void ProductHistoryClosed()
        {

        }
    }
}
