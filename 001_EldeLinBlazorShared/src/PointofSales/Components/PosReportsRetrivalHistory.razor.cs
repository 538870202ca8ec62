/*
 * Loads the point-of-sale report retrieval history when the component initializes, narrows it to
 * the report type ids passed in ReportFilter, then loads a language dictionary before setting
 * IsRender to true.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public partial class PosReportsRetrivalHistory : ComponentBase
    {

        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public PosReportRetrivalRecService posReportRetrivalRecService { get; set; }
        [Inject] public IAuthService authService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        //History 
        public bool ShowHistory { get; set; } = false;
        private MdButton PrintButton { get; set; } = new MdButton();
        public SfGrid<ReportRetrivalHistoryView>? Grid { get; set; }
        public bool IsRender { get; set; } = false;
        public int pageSize { get; set; } = 10;
        public MetaData metaData { get; set; } = new MetaData();
        public PaginationParams pagination { get; set; } = new PaginationParams();
        /// <summary>
        /// An empty array turns filtering off, so every history record is kept; any ids given keep
        /// only records with a matching ReportTypeid.
        /// </summary>
        [Parameter] public int[] ReportFilter { get; set; } = Array.Empty<int>();
        public List<ReportRetrivalHistoryView> HistoryData { get; set; } = new List<ReportRetrivalHistoryView>();
        public string ModuleCode { get { return "PRSRH"; } }
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        protected override async Task OnInitializedAsync()
        {
           
            await GetPosDownloadsHistory();
            langDictionary = await dictionaryService.GetDictionary(1335);
            // IsRender becomes true only after both awaits finish, so an exception in either load
            // leaves it false.
            IsRender = true;

        }

        public async Task GetPosDownloadsHistory()
        {
            
            // Each call fetches the full history again and replaces HistoryData as a whole rather
            // than appending to it.
            var Result = await posReportRetrivalRecService.GetRetrivalHistory();
            if(HistoryData == null)
            {
                HistoryData = new List<ReportRetrivalHistoryView>();
            }
            if (ReportFilter.Count() == 0)
            {
                HistoryData = Result.ToList();
            }
            else
            {
                // For example, with ReportFilter {2, 5}, records with ReportTypeid 2 or 5 are kept
                // and records with ReportTypeid 3 are dropped.
                HistoryData = Result.Where(v => ReportFilter.Contains(v.ReportTypeid)).ToList();
            }

        }

    }
}
