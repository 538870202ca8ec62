/*
 * Prepares a report page whose grid rows are ReportOfStagnantProductsView. Initialisation loads a
 * localisation dictionary and sets location 0 on the report parameters. It also copies in the
 * active company's date format and start and end dates, and then sets Render. Filter only asks the
 * grid to refresh and leaves the parameters as they are.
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

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class ReportOfStagnantProductsBase : ComponentBase
    {
        public InventoryReportParameters ReportParameters { get; set; } = new();
        public SfGrid<ReportOfStagnantProductsView> Grid { get; set; } = new();
        [Parameter] public string ScreenCode { get; set; } = string.Empty;
        [Inject] public LanguageHelper LanguageHelper { get; set; }

        
        public bool Render { get; set; } = false;
        public string DateFormat { get; set; }
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        public Dictionary<string, string> PDictionary { get; set; }
        public bool IsLoading { get; set; }

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary(217);
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat
                        ;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            
            // Render is set last, so the page is drawn only after the dictionary and dates have
            // been loaded.
            Render = true;
        }


        public async Task Filter()
        {
            // Any date or location edits reach the grid only through how the markup binds it to
            // ReportParameters; this call changes no parameters itself.
            await Grid.Refresh();
        }
    }
}
