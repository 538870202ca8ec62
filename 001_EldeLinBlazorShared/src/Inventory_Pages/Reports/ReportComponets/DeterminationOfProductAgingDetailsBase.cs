/*
 * Backs the product-aging details page. The product SKU and location arrive as query values and
 * are copied into ReportParameters at initialization, together with the company date format and
 * the translated labels, and Filter refreshes the grid. A double-click on a row maps its document
 * type to a route and opens that document by its Id.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.helper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class DeterminationOfProductAgingDetailsBase : ComponentBase
    {
        public bool Render { get; set; }
        public string DateFormat { get; set; }
        [Parameter, SupplyParameterFromQuery] public string Product { get; set; }
        [Parameter, SupplyParameterFromQuery] public string LocationId { get; set; }
        [Inject] SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        #region Data Fields
        public SfGrid<DeterminationOfProductAgingDetailsView> Grid { get; set; } = new SfGrid<DeterminationOfProductAgingDetailsView>();
        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();
        public Dictionary<string, string> PDictionary { get; set; }
        #endregion

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary((int)DictionaryPageEnum.DeterminationOfProductAgingDetails);
            // A missing LocationId becomes an empty string. short.Parse throws FormatException on
            // that, or on any non-numeric value, and OverflowException on an out-of-range one, so
            // the page needs a valid location number in its URL.
            ReportParameters.LocationId = short.Parse(LocationId ?? string.Empty);
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            ReportParameters.SKU = Product;
            Render = true;
        }
        public async Task Filter()
        {
            await Grid.Refresh();
        }
        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<DeterminationOfProductAgingDetailsView> args)
        {
            string Url = string.Empty;
            // Document type labels must match exactly, case included, and several labels share a
            // route. Example: Sale Return with Id 15 opens SReturns/15, and both transfer labels
            // open Transfers/{Id}.
            switch (args.RowData.DocumentType)
            {
                case "Opening Balance":
                    Url = "OpeningBalance";
                    break;
                case "Goods Recieved Note":
                    Url = "Grns";
                    break;
                case "Adjustments":
                    Url = "Adjustments";
                    break;
                case "Purchase Return":
                    Url = "PurchaseReturn";
                    break;
                case "Delivery Note":
                    Url = "DeliveryNote";
                    break;
                case "Sale Return":
                    Url = "SReturns";
                    break;
                case "Internal Transfers":
                case "Internal Transfers (Recieve)":
                    Url = "Transfers";
                    break;
                case "Bill Settlement Calculations":
                case "Bills Settlement":
                    Url = "PUR/BillSettlement";
                    break;
            }
            // A type not listed above leaves Url empty, so the double-click does nothing. The
            // route has no prefix, unlike the prices report, which puts its Module in front.
            if (Url != string.Empty)
            {
                NavigationManager.NavigateTo($"{Url}/{args.RowData.Id}");
            }
        }
    }
}
