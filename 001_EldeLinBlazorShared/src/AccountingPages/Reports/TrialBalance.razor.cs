/*
 * Code-behind for the trial balance report page, which loads report templates, cost centres and
 * the first report for the active company's financial year when the page initialises. Filter
 * re-runs the report with the current ReportParameters, copies the returned lines into the grid
 * source and recomputes the balanced/unbalanced status of the opening, current and closing
 * columns. The Excel export, the PDF print and the ledger dialog all reuse the same
 * ReportParameters object, so a cost centre or account chosen in one place shapes the next request
 * made by the others.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Shared;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/TrialBalance")]
    public partial class TrialBalance : ComponentBase
    {
        [Inject]
        TrialBalanceViewModel trialBalanceViewModel { get; set; }
        [Inject]
        LanguageHelper _languageHelper { get; set; }

        SfGrid<TrialBalanceView> DefaultGrid;
        public SfDialog LedgerDialog;
        [Inject]
        CostCenterSevice CostCenterSevice { get; set; }
        [Inject]
        SharedAuthService SharedAuthService { get; set; }
        [Inject]
        private ReportTemplateService ReportTemplateService { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Defaults to a new Error so ProcessError can be called even when no cascading value is
        /// supplied.
        /// </summary>
        [CascadingParameter]
        public Error Error { get; set; } = new Error();
        public Dictionary<string, string> TDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Set to true only after every load step in the try has succeeded, including the
        /// dictionary fetch.
        /// </summary>
        public bool Dic { get; set; }
        [Inject]
        public IDictionaryService DictionarySrv { get; set; }
        public List<ReportTemplate> Templates { get; set; } = new List<ReportTemplate>();
        private IEnumerable<CostCenterView> CostCenters { get; set; }
        /// <summary>
        /// Static, so the value is held on the type and kept across instances of this page rather
        /// than per instance.
        /// </summary>
        public static string CurrencyName { get; set; } = null;
        private string DateFormat { get; set; }
        public ReportParams ReportParameters { get; set; } = new ReportParams();
        public ReportPDFView PDF { get; set; } = new ReportPDFView();
        public string CurrencyFormat { get; set; }
        /// <summary>
        /// The default period is the active company's start and end dates, so the first report
        /// covers the whole financial year.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            CompanyName = SharedAuthService.ActiveCompany.CompanyName;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
            // True when the company's language code, lowercased, matches the helper's current
            // language code.
            CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;
            try
            {
                // Only templates whose type id is 3 are kept; the template marked Default becomes
                // the selection, or 0 when none is marked.
                Templates = (await ReportTemplateService.GetReportTemplates()).Where(r => r.ReportTypeId == 3).ToList();
                ReportParameters.ReportTemplateId = Templates.FirstOrDefault(r => r.Default)?.Id ?? 0;
                CostCenters = await CostCenterSevice.GetCostCenters(null);

                await trialBalanceViewModel.GetTBReport(ReportParameters);
                CurrencyName = trialBalanceViewModel.CurrencyName;
                CurrencyFormat = trialBalanceViewModel.CurrencyFormat;
                // A null Lines result keeps the previous rows instead of clearing the grid.
                TrialBalanceReport = trialBalanceViewModel.Lines ?? TrialBalanceReport;
                CalculateSummery();
                TDictionary = await DictionarySrv.GetDictionary(79);
                Dic = true;
            }
            catch (Exception er)
            {
                await Error.ProcessError(er, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Sets a CSS class per column group from its difference: exactly zero gives "balanced",
        /// anything else (for example 0.01 or -5) gives "unbalanced".
        /// </summary>
        private void CalculateSummery()
        {
            if (trialBalanceViewModel.OpeningDifference == 0)
            {
                trialBalanceViewModel.OpeningClass = "balanced";
            }
            else
            {
                trialBalanceViewModel.OpeningClass = "unbalanced";
            }

            if (trialBalanceViewModel.CurrentDifference == 0)
            {
                trialBalanceViewModel.CurrentClass = "balanced";
            }
            else
            {
                trialBalanceViewModel.CurrentClass = "unbalanced";
            }

            if (trialBalanceViewModel.ClosingDifference == 0)
            {
                trialBalanceViewModel.ClosingClass = "balanced";
            }
            else
            {
                trialBalanceViewModel.ClosingClass = "unbalanced";
            }
        }
        /// <summary>
        /// Static grid source, shared on the type like CurrencyName and CompanyName, and replaced
        /// by each successful Filter call.
        /// </summary>
        static IEnumerable<TrialBalanceView> TrialBalanceReport = new List<TrialBalanceView>();
        /// <summary>
        /// Re-runs the report with the current parameters and then asks Blazor to re-render through
        /// InvokeAsync, so it can be awaited from any context.
        /// </summary>
        async Task Filter()
        {
            await trialBalanceViewModel.GetTBReport(ReportParameters);
            TrialBalanceReport = trialBalanceViewModel.Lines ?? TrialBalanceReport;
            CalculateSummery();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Tags each grid row with group-account or leaf-account depending on IsGroup, so parent
        /// accounts and posting accounts can be styled differently.
        /// </summary>
        internal void OnRowDataBound(RowDataBoundEventArgs<TrialBalanceView> args)
        {
            args.PreventRender = true;

            if (args.Data.IsGroup)
            {
                args.Row.AddClass(new string[] { "group-account" });
            }
            else
            {
                args.Row.AddClass(new string[] { "leaf-account" });
            }
        }
        /// <summary>
        /// Only stores the selection; the report changes on the next Filter or export. The name is
        /// reused as a header line in the Excel file.
        /// </summary>
        public void HandleCostCenterSelected(CostCenterView costCenter)
        {
            ReportParameters.CostCentreId = costCenter.Id;
            ReportParameters.CostCentreName = costCenter.CostCentreName;
        }




        internal async Task ExcelExport()
        {
            var ExcelExportProperties = new ExcelExportProperties()
            {
                FileName = $"TrialBalance.xlsx"
            };

            // Refreshes the data first so the exported rows and footer totals match the current
            // parameters.
            await Filter();

            // Four fixed header rows: company, report name, period and currency. Each cell spans 5
            // columns.
            var header = new ExcelHeader()
            {
                HeaderRows = 4
            };
            List<ExcelCell> CompanyCell = new List<ExcelCell>()
            {
                new ExcelCell{ RowSpan = 1, ColSpan = 5, Value= CompanyName ?? "",Style=new ExcelStyle {Bold=true,FontSize=14, Italic=true } },
            };
            List<ExcelCell> ReportNameCell = new List<ExcelCell>()
            {
                new ExcelCell{ RowSpan = 1, ColSpan = 5, Value= "Trial Balance",Style=new ExcelStyle {Bold=true,FontSize=14, Italic=true }},
            };
            List<ExcelCell> DateRangeCell = new List<ExcelCell>()
            {
                new ExcelCell{ RowSpan = 1, ColSpan = 5, Value= $"Period:{ReportParameters.DateFrom:d} - {ReportParameters.DateTo:d}",Style=new ExcelStyle {Bold=true,FontSize=10, Italic=true }},
            };
            List<ExcelCell> CurrencyCodeCell = new List<ExcelCell>()
            {
                new ExcelCell{ RowSpan = 1, ColSpan = 5, Value= $"Currency:"+CurrencyName,Style=new ExcelStyle {Bold=true,FontSize=10, Italic=true }},
            };
            List<ExcelRow> headerRow = new List<ExcelRow>()
            {
                new ExcelRow{ Cells = CompanyCell, Index=0 },
                new ExcelRow{ Cells = ReportNameCell,Index=1},
                new ExcelRow{ Cells = DateRangeCell,Index=2 },
                new ExcelRow{ Cells = CurrencyCodeCell,Index=3 }
            };

            // With a cost centre selected, a fifth row at index 4 holds its name and HeaderRows
            // goes from 4 to 5.
            if (ReportParameters.CostCentreId.HasValue)
            {
                List<ExcelCell> CostCetersCell = new List<ExcelCell>()
                {
                    new ExcelCell{ RowSpan = 1, ColSpan = 5, Value = ReportParameters.CostCentreName??"",Style=new ExcelStyle {Bold=true,FontSize=13, Italic=true }}
                };
                header.HeaderRows = 5;
                headerRow.Add(new ExcelRow { Cells = CostCetersCell, Index = 4 });
            }

            header.Rows = headerRow;

            ExcelExportProperties.IncludeTemplateColumn = true;
            ExcelExportProperties.Header = header;

            await DefaultGrid.ExportToExcelAsync(ExcelExportProperties);
        }
        public static string CompanyName { get; set; } = null;
        /// <summary>
        /// Fills the footer aggregate cells by column field: AccountName gets a label and each
        /// debit/credit column gets its total from the view model, formatted with CurrencyFormat.
        /// With a format of "N2", a total of 1234.5 would appear as "1,234.50". Columns not listed
        /// keep their value.
        /// </summary>
        public void ExcelAggregateTemplateInfoHandler(ExcelAggregateEventArgs args)
        {
            switch (args.Column.Field)
            {
                case "AccountName":
                    args.Cell.Value = "Status/Difference";
                    break;

                case "DebitOpening":
                    args.Cell.Value = trialBalanceViewModel.OpeningDebitTotal.ToString(CurrencyFormat);
                    break;

                case "CreditOpening":
                    args.Cell.Value = trialBalanceViewModel.OpeningCreditTotal.ToString(CurrencyFormat); ;
                    break;

                case "DebitCurrent":
                    args.Cell.Value = trialBalanceViewModel.DebitCurrentTotal.ToString(CurrencyFormat); ;
                    break;

                case "CreditCurrent":
                    args.Cell.Value = trialBalanceViewModel.CreditCurrentTotal.ToString(CurrencyFormat); ;
                    break;

                case "DebitClosing":
                    args.Cell.Value = trialBalanceViewModel.ClosingDebitTotal.ToString(CurrencyFormat); ;
                    break;

                case "CreditClosing":
                    args.Cell.Value = trialBalanceViewModel.ClosingCreditTotal.ToString(CurrencyFormat); ;
                    break;

                default:
                    break;
            }
        }

        public bool CurrentLangISDefault { get; set; }
        /// <summary>
        /// Sets the print flag so GetTBReport returns a PDF as base64, stores it in PDF.Data, then
        /// clears the flag so later Filter calls fetch normal report data.
        /// </summary>
        public async Task PrintReport()
        {
            ReportParameters.PrintReport = true;
            await trialBalanceViewModel.GetTBReport(ReportParameters);
            PDF.Data = trialBalanceViewModel.pdfBase64;
            ReportParameters.PrintReport = false;
        }

        /// <summary>
        /// Horizontal and vertical position values, both "center".
        /// </summary>
        private readonly string Xvalue = "center";
        private readonly string Yvalue = "center";
        public string dialogClass = "";
        public string SelectedAccountName { get; set; } = string.Empty;
        public int SelectedId { get; set; }
        /// <summary>
        /// Records the chosen account, puts its id into SearchAccount so the next request made with
        /// ReportParameters is scoped to it, and sets IsVisible to true.
        /// </summary>
        private void ViewLedger(int Id, string accName)
        {
            SelectedId = Id;
            SelectedAccountName = accName;
            ReportParameters.SearchAccount = Id;
            IsVisible = true;
        }
        private bool IsVisible { get; set; }
    }
}
