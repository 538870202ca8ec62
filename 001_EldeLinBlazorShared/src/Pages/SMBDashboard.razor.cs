/*
 * Loads the figures for a small-business dashboard: a language dictionary, summary cards, and top
 * sale and purchase categories from the SMBDashboard API, plus chart data from
 * AccDashboardService. The requests run one after another, each awaited before the next starts,
 * and Render becomes true only after all of them finish. Collections and cards start as empty
 * instances, so bound markup has non-null data while loading.
 */
using EldeLin.Blazor.Shared;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;


namespace EldeLin.Blazor.Shared.Pages
{
    public class SMBDashboardBase : ComponentBase
    {
        [Inject]
        public HttpClientHelper httpClientHelper { get; set; } = null!;
        [Inject]
        public AccDashboardService AccDashboardService { get; set; } = null!;


        /// <summary>
        /// Stays false until every request in OnInitializedAsync has completed; an exception from
        /// any of them leaves it false.
        /// </summary>
        public bool Render { get; set; } = false;

        //add new 
        public bool ShowAddNew { get; set; } = false;
        public bool ShowAddtionDialog { get; set; } = false;
        public CreateProductDialog? CreateProductDialogRef { get; set; }
        public List<ChartDataView> ChartData { get; set; } = new List<ChartDataView>();
        public List<CategoryCountView> TopSaleCategory { get; set; } = new List<CategoryCountView>();
        public List<CategoryCountView> TopPurchaseCategory { get; set; } = new List<CategoryCountView>();
        public SMBCardsView DataCard { get; set; } = new SMBCardsView();
        [Inject]
        public	Services.Contracts.IDictionaryService Dictionary { get; set; } = null!;
		public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>();
		/// <summary>
		/// A failing request ends the sequence, so the fields it would have filled and those after
		/// it keep their empty initial values.
		/// </summary>
		protected override async Task OnInitializedAsync()
        {
			Lang = await Dictionary.GetDictionary(3385);
			DataCard = await httpClientHelper.Get<SMBCardsView>("api/SMBDashboard/DataCards", true);
            TopSaleCategory = await httpClientHelper.Get<List<CategoryCountView>>("api/SMBDashboard/TopCategorySales", true);
            TopPurchaseCategory = await httpClientHelper.Get<List<CategoryCountView>>("api/SMBDashboard/TopCategoryPurchase", true);
            ChartData = await AccDashboardService.GetChartData();
            this.Render = true;
               
        }
        




    }
}
