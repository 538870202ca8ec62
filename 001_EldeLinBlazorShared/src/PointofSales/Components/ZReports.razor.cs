/*
 * Loads shift history into a Syncfusion grid by building an API path from report filter values. On
 * initialization it reads the active company's date format, loads dictionary 305 into
 * langDictionary, runs ShowGrid with filter value 6, and only then sets IsRender. ShowGrid
 * rebuilds Url from the filter's selection, text and date, refreshes the grid, re-renders, and
 * sets ShowResult.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Grids;


namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public partial class ZReports : ComponentBase
    {
        [Parameter] public string PageUrl { get; set; } = string.Empty;

        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public PosShiftService PosShiftService { get; set; }
        [Inject] public PosPermissionService posPermissionService { get; set; }

        [Inject]
        private SharedAuthService SharedAuthService { get; set; }
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        public string DateFormat { get; set; }

        public string Url { get; set; } = string.Empty;
        public SfGrid<ShiftView> ReportGrid { get; set; } = new SfGrid<ShiftView>();
        public bool ShowResult { get; set; } = false;
        /// <summary>
        /// Becomes true only after the first ShowGrid call in OnInitializedAsync has finished.
        /// </summary>
        public bool IsRender { get; set; } = false;

        protected override async Task OnInitializedAsync()
        {
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            ReportFilterDataView InitialFilterDate = new ReportFilterDataView();
            // The first load uses filter selection 6 with no text, so the name segment falls back
            // to "SH".
            InitialFilterDate.SelectReportFilterValue = 6;
            langDictionary = await dictionaryService.GetDictionary(305);
            await ShowGrid(InitialFilterDate);
            IsRender = true;
        }

        public async Task ShowGrid(ReportFilterDataView Data)
        {
            // An empty or null TextboxValue becomes "SH"; for example, "A B" is escaped to
            // "A%20B".
            string name = string.IsNullOrEmpty(Data.TextboxValue) ? "SH" : Data.TextboxValue;
            string value = Uri.EscapeDataString(name);
            // Escaping turns any "/" in the date text into "%2F", so the path keeps exactly three
            // segments after History.
            string value2 = Uri.EscapeDataString(Data.DateSelectionValue.ToString());
            // With selection 6 and no text, this gives "api/Shifts/History/6/SH/" followed by the
            // escaped date.
            Url = $"api/Shifts/History/{Data.SelectReportFilterValue}/{value}/{value2}";
            try
            {
                 await ReportGrid.Refresh();
                 await ReportGrid.Refresh();
            }
            catch(Exception ex) { }
            StateHasChanged();


            ShowResult = true;
        } 
    }
}
