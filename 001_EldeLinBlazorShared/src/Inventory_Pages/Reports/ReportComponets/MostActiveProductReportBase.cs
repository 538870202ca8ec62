/*
 * Sets up the most active product report. Initialization loads the labels for its dictionary page,
 * defaults the location filter to 0 and the date range to the active company's start and end
 * dates, then sets Render. Filter does nothing but refresh the grid.
 */
using ISO3166;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class MostActiveProductReportBase : ComponentBase
    {
        #region Fields
        public bool Render { get; set; }
        public string DateFormat { get; set; }
        public bool IsLoading { get; set; }

        [Inject] SharedAuthService SharedAuthService { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();
        public SfGrid<MostActiveProductReportView> Grid { get; set; } = new SfGrid<MostActiveProductReportView>();
        public Dictionary<string, string> PDictionary { get; set; }
        #endregion

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary((int)DictionaryPageEnum.MostActiveProduct);
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;

            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            // Render turns true only after the labels and defaults above are set.
            Render = true;
        }
        public async Task Filter()
        {
            // Awaited, so callers resume only after the grid refresh finishes.
            await Grid.Refresh();
        }
    }
}
