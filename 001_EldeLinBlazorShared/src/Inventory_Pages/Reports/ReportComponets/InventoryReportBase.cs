/*
 * Backs the general inventory report page. Initialization loads the translated labels, defaults
 * the location to 0 and the dates to the active company's period, and sets Render; Filter
 * refreshes the grid. It also holds a fixed list of comparison operators and opens a product
 * history modal for a given product id.
 */
using ISO3166;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using Operator = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class InventoryReportBase : ComponentBase
    {
        #region Fields
        public bool Render { get; set; }
        public string DateFormat { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Inject] public IReportsService ReportsService { get; set; }
        [Inject] SharedAuthService SharedAuthService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        [Inject] public HttpClientHelper HttpClient { get; set; }

        /// <summary>
        /// Comes from an enclosing cascading value rather than from an attribute set on this
        /// component.
        /// </summary>
        [CascadingParameter] public string ApiAddress { get; set; } = string.Empty;
        [Parameter] public string Path { get; set; } = string.Empty;
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();
        public SfGrid<InventoryReportView> Grid { get; set; } = new SfGrid<InventoryReportView>();
        /// <summary>
        /// Static, so the list is shared by every instance of the component in the process.
        /// </summary>
        public static List<InventoryReportView> InventoryReports { get; set; } = new List<InventoryReportView>();
        public string Parameter { get; set; } = string.Empty;
        /// <summary>
        /// Id 0 carries an empty symbol, and ids 1 to 6 are the comparisons &gt;, &gt;=, ==, !=,
        /// &lt; and &lt;= in that order.
        /// </summary>
        public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> Operators = new List<Operator>()
        {
            new Operator{Type = "", Id =0},
            new Operator{Type = ">", Id =1},
            new Operator{Type = ">=", Id =2},
            new Operator{Type = "==", Id =3},
            new Operator{Type = "!=", Id =4},
            new Operator{Type = "<", Id =5},
            new Operator{Type = "<=", Id =6}
        };
        #endregion
        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary((int)DictionaryPageEnum.InventoryReport);

            ReportParameters.LocationId = 0;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            Render = true;
        }
        public async Task Filter()
        {
            await Grid.Refresh();
        }
        /// <summary>
        /// Has no initial value, so it must be assigned before ShowProductHistory is called, or the
        /// call throws NullReferenceException.
        /// </summary>
        public ProductHistoryComponentV2<ProductForSearch> ProductHistoryModal { get; set; }
        public async Task ShowProductHistory(int ProductId)
        {
            // Passes the product id straight to the modal and completes when its Open task
            // completes.
            await ProductHistoryModal.Open(ProductId);
        }
        public static void ProductHistoryClosed()
        {
        }
    }
}
