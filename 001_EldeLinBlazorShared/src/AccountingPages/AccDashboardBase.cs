/*
 * Backs an accounting dashboard component. On initialization it loads a dictionary, status
 * options, summary cards, chart data and pie chart data from injected services, and any exception
 * is written to the console so the page still renders. Four toggle methods set the two flags that
 * control whether amounts and the grid are shown. A status change refreshes the grid, and
 * double-clicking a recent transaction navigates to a bill or invoice entry page.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class AccDashboardBase : ComponentBase
    {
        [Inject]
        public AccDashboardService AccDashboardService { get; set; }
        public bool showamt { get; set; }
        public bool showgrid { get; set; }
        public byte StatusId { get; set; }
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string>? PDictionary { get; set; }
        /// <summary>
        /// Starts as an empty instance so the page has something to render before loading finishes
        /// or if loading fails.
        /// </summary>
        public CardsDataView Cards = new CardsDataView();
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        public bool IsPosted { get; set; } = true;
        public PieChartView PieChartData { get; set; } = new PieChartView();
        public List<ChartDataView> ChartData { get; set; } = new List<ChartDataView> { };
        public SfGrid<RecentTransactionsView> SfGrid { get; set; } = new SfGrid<RecentTransactionsView>();
        public List<RecentTransactionsView> RecentTransactionsData { get; set; } = new List<RecentTransactionsView> { };
        public string[]? palettes = new string[] { "#191654", "#43c6ac", "#ff9204" };
        public LabelIntersectAction Label { get; set; } = LabelIntersectAction.Trim;
        public List<StatusView> StatusData { get; set; } = new List<StatusView>();
        public void showamount()
        {
            showamt = true;
        }
        public void hideamount()
        {
            showamt = false;
        }
        public void showgrd()
        {
            showgrid = true;
        }
        public void hidegrd()
        {
            showgrid = false;
        }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The loads run one after another inside a single try, so if one throws, the ones
                // after it never run and keep their defaults.
                PDictionary = await Dictionary.GetDictionary(257);
                StatusData = await AccDashboardService.GetStatus();
                // Selects status 2 by default once the status list has arrived.
                StatusId = 2;
                Cards = await AccDashboardService.GetData();
                ChartData = await AccDashboardService.GetChartData();
                PieChartData = await AccDashboardService.GetPieChartData();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error:" + e.Message);
            }
        }
        /// <summary>
        /// The selected value in args is not read here; the handler only refreshes the grid.
        /// </summary>
        public async Task Change(ChangeEventArgs<byte, StatusView> args)
        {
            await SfGrid.Refresh();
            await SfGrid.Refresh();
        }
        public void RecordDoubleClickHandler(RecordDoubleClickEventArgs<RecentTransactionsView> args)
        {
            // Only TypeId 8 goes to the bill page; any other type opens an invoice. For example,
            // Id 15 with TypeId 3 navigates to "InvoiceEntries/15".
            if (args.RowData.TypeId == 8)
                NavigationManager.NavigateTo($"BillEntries/{args.RowData.Id}");
            else
                NavigationManager.NavigateTo($"InvoiceEntries/{args.RowData.Id}");
        }
    }
}
