/*
 * Backing class for the fixed-assets dashboard. On initialization it loads the language
 * dictionary, then the document types, statuses, pivot table rows, card totals and asset counts by
 * category and by location, one awaited service call after another. When every call has succeeded
 * it sets IsRender and clears ShowLoadingSpinner. The dropdown change handlers only refresh the
 * recent-transactions grid. Collections and the card model start out as empty instances so the
 * markup can bind to them before loading finishes.
 */
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.PivotView;

namespace EldeLin.Blazor.Shared.FixedAssets
{
    public class FixedAssetsDashboardBase : ComponentBase
    {
        [Inject]
        public AssetsDashboardService AssetsDashboardService { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }

        public Dictionary<string, string> Language { get; set; } = new Dictionary<string, string>();

        public List<AssetsByCategoryView> AssetsByCategory { get; set; } = new List<AssetsByCategoryView>();
        public List<AssetsByLocationView> AssetsByLocation { get; set; } = new List<AssetsByLocationView>();

        public AssetsCardView CardsData { get; set; } = new AssetsCardView();
        public SfPivotView<PivotTableView> PivotData { get; set; }
        public List<PivotTableView> DataSource { get; set; } = new List<PivotTableView>();
        public List<DocumentStatus> StatusData { get; set; } = new List<DocumentStatus>();
        public byte StatusSelected { get; set; }
        public byte DocumentTypeSelected { get; set; }
        public List<DocumentTypeView> DocumentTypeData { get; set; } = new List<DocumentTypeView>();
        public SfGrid<AssetRecentTransctionView> SfGrid { get; set; } = new SfGrid<AssetRecentTransctionView>();

        public bool ShowLoadingSpinner { get; set; } = true;
        public bool IsRender { get; set; }

        protected async override Task OnInitializedAsync()
        {

            try
            {
                Language = await DictionaryService.GetDictionary(1344);

                // The default dropdown selections are set before the option lists arrive.
                StatusSelected = 8;
                DocumentTypeSelected = 3;
                // Each call starts only after the previous one completes. If any call throws, the
                // remaining calls are skipped, but values already assigned are kept.
                DocumentTypeData = await AssetsDashboardService.GetDocumentTypes();
                StatusData = await AssetsDashboardService.GetStatusInventory();
                DataSource = await AssetsDashboardService.GetTableData();
                CardsData = await AssetsDashboardService.GetDataCards();
                AssetsByCategory = await AssetsDashboardService.GetAssetsByCategory();
                AssetsByLocation = await AssetsDashboardService.GetAssetsByLocation();


                // IsRender and ShowLoadingSpinner change only after all seven loads have
                // succeeded.
                IsRender = true;

                ShowLoadingSpinner = false;
            }
            catch (Exception ex)
            {
                // On failure only the message is printed to the console, so ShowLoadingSpinner
                // stays true and IsRender stays false.
                Console.WriteLine("Error:" + ex.Message);
            }

        }

        /// <summary>
        /// The event args are not read; the handler only refreshes the grid twice, the same as
        /// ChangeDoc.
        /// </summary>
        public async Task Change(ChangeEventArgs<byte, DocumentStatus> args)
        {
            await SfGrid.Refresh();
            await SfGrid.Refresh();
        }


        public async Task ChangeDoc(ChangeEventArgs<byte, DocumentTypeView> args)
        {
            await SfGrid.Refresh();
            await SfGrid.Refresh();
        }
    }
}
