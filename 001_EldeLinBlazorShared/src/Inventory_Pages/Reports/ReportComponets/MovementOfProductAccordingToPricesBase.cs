/*
 * Backs the report of product movements by price. Initialization loads labels, defaults the
 * location to 0 and the dates to the active company's period, and sets Render; Filter refreshes
 * the grid. A double-click maps the row's movement type to a document route and opens that
 * document under the Module prefix supplied by the parent component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.PivotView;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class MovementOfProductAccordingToPricesBase : ComponentBase
    {
        [Inject] SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Prefix placed in front of every document route; RecordDoubleClickHandler shows how it is
        /// joined.
        /// </summary>
        [Parameter] public string Module { get; set; } = string.Empty;

        #region Fields 
        public MovementOfProductAccordingToPricesParameter ReportParameters { get; set; } = new MovementOfProductAccordingToPricesParameter();
        public string Query { get; set; } = string.Empty;
        public string DateFormat { get; set; }
        public bool Render { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        public SfGrid<MovementOfProductAccordingToPricesView> Grid { get; set; } = new SfGrid<MovementOfProductAccordingToPricesView>();
        public Dictionary<string, string> PDictionary { get; set; }
        #endregion

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary((int)DictionaryPageEnum.MovementOfProductAccordingToPrices);
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;

            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            // Set last, after the labels and default parameters are ready.
            Render = true;
        }
        public async Task Filter()
        {
            await Grid.Refresh();
        }

        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<MovementOfProductAccordingToPricesView> args)
        {
            string URL = string.Empty;
            // Same label-to-route table as the aging details page, keyed on MovementType instead.
            // Labels must match exactly, case included, and an unlisted type leaves URL empty so
            // nothing happens.
            switch (args.RowData.MovementType)
            {
                case "Opening Balance":
                    URL = "OpeningBalance";
                    break;
                case "Goods Recieved Note":
                    URL = "Grns";
                    break;
                case "Adjustments":
                    URL = "Adjustments";
                    break;
                case "Purchase Return":
                    URL = "PurchaseReturn";
                    break;
                case "Delivery Note":
                    URL = "DeliveryNote";
                    break;
                case "Sale Return":
                    URL = "SReturns";
                    break;
                case "Internal Transfers":
                case "Internal Transfers (Recieve)":
                    URL = "Transfers";
                    break;
                case "Bill Settlement Calculations":
                case "Bills Settlement":
                    URL = "PUR/BillSettlement";
                    break;
            }
            if (URL != string.Empty)
            {
                // Module is joined with no separator. Example: Module Sales/, type Delivery Note
                // and Id 42 give Sales/DeliveryNote/42, while Module Sales would give
                // SalesDeliveryNote/42, and an empty Module gives DeliveryNote/42.
                NavigationManager.NavigateTo(Module + URL + "/" + args.RowData.Id);
            }
        }
    }
}
