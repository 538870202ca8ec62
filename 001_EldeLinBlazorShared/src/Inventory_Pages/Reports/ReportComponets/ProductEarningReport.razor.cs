/*
 * Backs a report page whose grid rows are ProductEarningReportView. Initialisation loads a
 * localisation dictionary and sets location 0 on the report parameters. It also copies in the
 * active company's date format and period, and then sets Render. Filter refreshes the grid.
 * ShowProductHistory opens the ProductHistoryComponentV2 modal by numeric product id rather than
 * by SKU.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class ProductEarningReportBase : ComponentBase
    {
        public InventoryReportParameters ReportParameters { get; set; } = new();

        public SfGrid<ProductEarningReportView> Grid { get; set; } = new();
        [Inject] public SharedAuthService SharedAuthService { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        public bool Render { get; set; }
        public bool IsLoading { get; set; }
        public string DateFormat { get; set; }
        public Dictionary<string, string> PDictionary { get; set; }

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary(215);
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat
                        ;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;

            // Render is set last, so the page shows only after the dictionary and the default
            // dates are ready.
            Render = true;
        }

        public async Task Filter()
        {
            await Grid.Refresh();
        }
        public ProductHistoryComponentV2<ProductForSearch> ProductHistoryModal { get; set; }
        public async Task ShowProductHistory(int productId)
        {
            // An id of 0 is treated as no product. ShowProductHistory(0) returns at once, while
            // ShowProductHistory(15) opens the modal for product 15.
            if (productId == 0)
                return;
            // ProductHistoryModal is not assigned in this class, so it has to be set before a
            // non-zero id reaches this line.
            await ProductHistoryModal.Open(productId);
        }
        public static void ProductHistoryClosed()
        {

        }
    }
}
