/*
 * Sets up the invoicing profit report. It loads translated labels, defaults the location to 0 and
 * the dates to the active company's start and end dates, and sets Render once ready. Filter
 * refreshes the grid, and a double-click opens the row's delivery note.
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
    public class InvoicingProfitReportBase : ComponentBase
    {
        public bool Render { get; set; }
        public string DateFormat { get; set; }

        [Inject] SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        #region Data Fields
        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();
        public SfGrid<InvoicingProfitReportView> Grid { get; set; } = new SfGrid<InvoicingProfitReportView>();
        public Dictionary<string, string> PDictionary { get; set; }
        #endregion

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary((int)DictionaryPageEnum.InvoicingProfit);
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
        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<InvoicingProfitReportView> args)
        {
            // Each row's Id is used as a delivery note id. Example: Id 42 navigates to
            // DeliveryNote/42, resolved against the app's base address.
            NavigationManager.NavigateTo($"DeliveryNote/{args.RowData.Id}");
        }
    }
}
