/*
 * Drives a pivot view of product movements by customer. Initialization loads labels, clears the
 * product selection, and defaults the location to 0 and the dates to the active company's period.
 * Filter then asks the reports service for rows and replaces DataSource with the result. Unlike
 * the grid reports, this class fetches its data directly, and it has no Render flag.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.PivotView;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class MovementOfProductAccordingToCustomersBase : ComponentBase
    {
        [Inject] public IReportsService ReportsService { get; set; }
        [Inject] SharedAuthService SharedAuthService { get; set; }
        public string DateFormat { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }

        #region Data Fields
        public MovementOfProductAccordingToCustomersParameter ReportParameters { get; set; } = new MovementOfProductAccordingToCustomersParameter();
        public SfMultiSelect<List<int>, ProductDropDownView> MultiSelect { get; set; } = new SfMultiSelect<List<int>, ProductDropDownView>();
        public SfPivotView<MovementOfProductAccordingToCustomersView> PivotData { get; set; } = new SfPivotView<MovementOfProductAccordingToCustomersView>();
        public List<MovementOfProductAccordingToCustomersView> DataSource { get; set; } = new List<MovementOfProductAccordingToCustomersView>();
        public Dictionary<string, string> PDictionary { get; set; }
        #endregion

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary((int)DictionaryPageEnum.MovementAccordingToCustomers);
            // With no products selected at start, Filter makes no request until a selection is
            // made.
            ReportParameters.ProductsId = null;
            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;

            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
        } 
        public async Task Filter()
        {
            // A null selection leaves DataSource as it was. A non-null list, even an empty one,
            // still triggers the request.
            if (ReportParameters.ProductsId != null)
            {
                // The whole list is replaced rather than merged, so each call shows only the
                // latest result.
                DataSource = await ReportsService.GetMovementOfProductAccordingToCustomer(ReportParameters);
            }
        }
    }
}
