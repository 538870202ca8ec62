/*
 * Builds a two-part financial report page that shows either a balance sheet or an income
 * statement, depending on FinancialReportTypeParam. SetReportParameters chooses the titles and the
 * root account id, and it seeds ReportParameters with the active company's period. Filter fetches
 * lines through financialReportViewModel and splits them into FirstReport and SecondReport by that
 * root id. It then totals the leaf lines and re-renders the page. The PDF and Excel exports call
 * Filter again, build page or sheet headers, and export through DefaultGrid, while the query-cell
 * and aggregate handlers rewrite cells during export. PrintReport instead asks the same fetch for
 * a ready-made base64 PDF.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.PdfExport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PdfDashStyle = Syncfusion.Blazor.Grids.PdfDashStyle;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    [Authorize]
    [Route("/BalanceSheet")]
    [Layout(typeof(AccountsLayout))]
    public partial class BalanceSheet : ComponentBase
    {
        #region Injections
        /// <summary>
        /// Services supplied by dependency injection; SharedAuthService.ActiveCompany must be
        /// non-null when SetReportParameters reads its dates and date format.
        /// </summary>
        [Inject] CostCenterSevice CostCenterSevice { get; set; }
        [Inject] SharedAuthService SharedAuthService { get; set; }
        [Inject] ReportTemplateService ReportTemplateService { get; set; }
        [Inject] public IDictionaryService DictionarySrv { get; set; }
        #endregion



        #region Parameters
        /// <summary>
        /// Only FinancialReportType.BalanceSheet selects the balance sheet layout; every other
        /// value falls through to the income statement branch.
        /// </summary>
        [Parameter] public FinancialReportType FinancialReportTypeParam { get; set; }

        #endregion

        #region Properties

        public Dictionary<string, string> BDictionary { get; set; }
        public bool dic { get; set; }
        private IEnumerable<CostCenterView> CostCenters { get; set; }
        /// <summary>
        /// Both exports go through this grid reference, so the markup must have bound it before
        /// PDFExport or ExcelExport is called; a null reference here throws at the export call.
        /// </summary>
        private SfGrid<FinancialReportView> DefaultGrid;
        public SfDialog LedgerDialog;
        private string DateFormat { get; set; }
        public string CurrencyFormat { get; set; }
        public bool CurrentLangISDefault { get; set; }

        /// <summary>
        /// Rebuilt on every Filter call: FirstReport gets lines whose RootAccountId equals RootId,
        /// and SecondReport gets all the rest.
        /// </summary>
        private List<FinancialReportView> FirstReport;
        private List<FinancialReportView> SecondReport;
        private readonly string arabicFont = "";
        /// <summary>
        /// Applied to the header and account-name cells that the PDF handlers rewrite when the
        /// language is right-to-left.
        /// </summary>
        private PdfStringFormat StringFormat;

        public SfGrid<FinancialReportView> FirstGridRef { get; set; }
        public SfGrid<FinancialReportView> SecondGridRef { get; set; }
        public string CompanyLangCode { get; set; }
        public int ReportTypeId { get; set; }
        /// <summary>
        /// Root account id that splits the report into its two grids: 1 for the balance sheet, 4
        /// for the income statement. Filter depends on it being set first.
        /// </summary>
        public byte RootId { get; set; }
        public int custId { get; set; }
        public int SelectedId { get; set; }
        /// <summary>
        /// Receives the base64 PDF produced by PrintReport.
        /// </summary>
        public ViewModels.ReportPDFView PDF { get; set; } = new ViewModels.ReportPDFView();
        public string ReportName { get; set; }
        public string FirstGridTitle { get; set; }
        public string SecondGridTitle { get; set; }
        /// <summary>
        /// Shared by Filter, both exports and PrintReport; it is created up front so the
        /// cost-centre handler can write into it before SetReportParameters runs.
        /// </summary>
        public ReportParams ReportParameters { get; set; } = new ReportParams();
        public List<ReportTemplate> Templates { get; set; } = new List<ReportTemplate>();

        #endregion

        #region Methods
        /// <summary>
        /// Sets the report id, name, grid titles and RootId from the report type. It then resets
        /// the date range to the company's start and end dates.
        /// </summary>
        private void SetReportParameters()
        {
            if (FinancialReportTypeParam == FinancialReportType.BalanceSheet)
            {
                ReportTypeId = 1;
                ReportName = "Balance Sheet";
                FirstGridTitle = "Assets";
                SecondGridTitle = "Liabilities & Equities";
                RootId = 1;
            }
            else
            {
                ReportTypeId = 2;
                ReportName = "Income Statement";
                FirstGridTitle = "Revenues";
                SecondGridTitle = "Expenses";
                RootId = 4;
            }

            // Calling this again overwrites any DateFrom and DateTo the user picked with the
            // active company's period.
            ReportParameters.FinancialReportType = FinancialReportTypeParam;
            ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
            ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
            DateFormat = SharedAuthService.ActiveCompany.DateFormat;
        }
        /// <summary>
        /// Totals only lines whose IsGroup is false. For example, lines (group, Debit 500), (leaf,
        /// 200) and (leaf, 300) give a DebitTotal of 500. An empty set of leaves gives 0.
        /// </summary>
        private void CalculateSummery()
        {

            var lines = FinancialReport.Where(x => x.IsGroup == false);

            financialReportViewModel.DebitTotal = lines.Sum(x => x.Debit);
            financialReportViewModel.CreditTotal = lines.Sum(x => x.Credit);
        }

        /// <summary>
        /// Refreshes the data: it fetches lines for the current ReportParameters, splits them by
        /// RootId, recomputes the totals and asks for a re-render.
        /// </summary>
        private async Task Filter()
        {
            await financialReportViewModel.GetTBReport(ReportParameters);
            // When the fetch leaves Lines null, the previous FinancialReport is kept, so the grids
            // keep showing the last result.
            FinancialReport = financialReportViewModel.Lines is not null ? financialReportViewModel.Lines : FinancialReport;
            // Every line lands in exactly one list. With RootId 1, lines with roots 1 go to
            // FirstReport, while roots 2 and 3 go to SecondReport.
            FirstReport = FinancialReport.Where(x => x.RootAccountId == RootId).ToList();
            SecondReport = FinancialReport.Where(x => x.RootAccountId != RootId).ToList();
            CalculateSummery();
            // InvokeAsync runs StateHasChanged on the renderer's context, since this method can be
            // awaited from export handlers.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Adds a group-account or leaf-account CSS class to each row according to IsGroup, after
        /// setting PreventRender on the event.
        /// </summary>
        internal void OnRowDataBound(RowDataBoundEventArgs<FinancialReportView> args)
        {
            args.PreventRender = true;

            if (args.Data.IsGroup)
                args.Row.AddClass(new string[] { "group-account" });
            else
                args.Row.AddClass(new string[] { "leaf-account" });
        }

        /// <summary>
        /// Stores the chosen cost centre's id and name. The exports add a cost-centre header line
        /// only once CostCentreId has a value. A null costCenter throws here.
        /// </summary>
        public void HandleCostCenterSelected(CostCenterView costCenter)
        {
            ReportParameters.CostCentreId = costCenter.Id;
            ReportParameters.CostCentreName = costCenter.CostCentreName;
        }

        /// <summary>
        /// Calls Filter first, so the exported rows and the totals used by the aggregate handlers
        /// match the current parameters. It then lays out header lines at Y 10 to 110 and exports
        /// through DefaultGrid.
        /// </summary>
        internal async Task PDFExport()
        {
            await Filter();
            PdfGridFont font = new PdfGridFont { IsTrueType = true, FontSize = 8, FontFamily = arabicFont };
            // A null CompanyName becomes empty. The string is then reversed character by
            // character, so "ab c" becomes "c ba", and Latin parts are reversed as well.
            string companyText = CompanyName ?? "";
            // Reverse the text for correct RTL
            companyText = new string(companyText.ToCharArray().Reverse().ToArray());

            // Header Content
            List<PdfHeaderFooterContent> Headercontent = new List<PdfHeaderFooterContent>
               {
                new PdfHeaderFooterContent
                {
                    Type = ContentType.Text,
                    Value = companyText,
                    IsTrueType = true,
                    Font = arabicFont,
                    Position =new PdfPosition{X=0,Y=10},
                    Style = new PdfContentStyle
                    {
                      TextPenColor = "#000080",
                      FontSize = 14
                    }
                },
                 new PdfHeaderFooterContent
                 {
                      Type = ContentType.Line,
                      Points = new PdfPoints { X1 = 0, Y1 =30 , X2 = 685, Y2 =30 },
                      Style = new PdfContentStyle { PenColor = "#000080", DashStyle = PdfDashStyle.Solid }
                 },
                 new PdfHeaderFooterContent
                 {
                      Type = ContentType.Text,
                      Value = "Trial Balance",
                      Position =new PdfPosition{ X=0, Y=50 },
                      Style = new PdfContentStyle
                      {
                          TextPenColor = "#000000",
                          FontSize = 12,
                          HAlign = PdfHorizontalAlign.Center,
                      },
                 },
                 new PdfHeaderFooterContent
                 {
                     Type = ContentType.Text,
                     Value =$"Period: {ReportParameters.DateFrom:d} - { ReportParameters.DateTo:d}",
                     Position =new PdfPosition{ X=0,Y=70 },
                     Style= new PdfContentStyle
                     {
                           TextBrushColor = "#000000",
                           FontSize = 10,
                     }
                 },
                  new PdfHeaderFooterContent
                 {
                     Type = ContentType.Text,
                     Value ="Currency: "+CurrencyName,
                     Position =new PdfPosition{X=0,Y=90},
                     Style= new PdfContentStyle
                     {
                           TextBrushColor = "#000000",
                           FontSize = 10,
                     }
                 }
            };

            // The optional cost-centre line sits at Y=110, which the header height of 130 set
            // below leaves room for.
            if (ReportParameters.CostCentreId.HasValue)
                Headercontent.Add(new PdfHeaderFooterContent
                {
                    Type = ContentType.Text,
                    Value = ReportParameters.CostCentreName ?? "",
                    Position = new PdfPosition { X = 0, Y = 110 },
                    Style = new PdfContentStyle
                    {
                        TextBrushColor = "#000000",
                        FontSize = 10,
                    }
                });


            // Footer Content
            List<PdfHeaderFooterContent> Footercontent = new List<PdfHeaderFooterContent>
                         {
                         new PdfHeaderFooterContent
                         {
                             Type = ContentType.Text,
                             Value = $"Date Printed: {DateTime.Now}",
                             Position =new PdfPosition{ X=0,Y=20 },
                             Style= new PdfContentStyle
                             {
                                   TextBrushColor = "#000000",
                                   FontSize = 10,
                             }
                         }
                    };

            // The header repeats on every page. Landscape is used when IncludeOpening is set, and
            // portrait otherwise.
            PdfExportProperties ExportProperties = new PdfExportProperties
            {
                FileName = "TrialBalance.pdf",
                Theme = new PdfTheme
                {
                    Header = new PdfThemeStyle
                    {
                        FontName = "Calibri",
                        FontSize = 12,
                        Bold = true,
                        Font = font
                    },
                    Record = new PdfThemeStyle
                    {
                        FontName = "Calibri",
                        FontSize = 12,
                        Font = font,
                    },
                    Caption = new PdfThemeStyle
                    {
                        FontColor = "#64FA50",
                        FontName = "Calibri",
                        FontSize = 12,
                        Bold = true,
                        Font = font
                    }
                },
                AllowHorizontalOverflow = false,
                IncludeTemplateColumn = true,
                Header = new PdfHeader
                {
                    FromTop = 0,
                    Height = 130,
                    Contents = Headercontent,
                },
                IsRepeatHeader = true,
                DisableAutoFitWidth = false,
                Footer = new PdfFooter
                {
                    Height = 40,
                    Contents =      Footercontent
                },
                PageOrientation = ReportParameters.IncludeOpening ? PageOrientation.Landscape : PageOrientation.Portrait
            };

            // The grid raises PdfHeaderQueryCellInfoHandler, PdfQueryCellInfoHandler and
            // PdfAggregateTemplateInfoHandler during this call if the markup wires them.
            await DefaultGrid.ExportToPdfAsync(ExportProperties);
        }

        /// <summary>
        /// Calls Filter, builds four title rows spanning five columns (company, title, period,
        /// currency) and adds a fifth row when a cost centre is set. It then exports through
        /// DefaultGrid.
        /// </summary>
        internal async Task ExcelExport()
        {
            ExcelExportProperties ExcelExportProperties = new ExcelExportProperties { FileName = "TrialBalance.xlsx" };

            await Filter();
            ExcelHeader Header = new ExcelHeader
            {
                HeaderRows = 4
            };

            //Headercontent-Company Name
            List<ExcelCell> cell1 = new List<ExcelCell>
            {
                 new ExcelCell
                { RowSpan = 1, ColSpan = 5, Value = CompanyName ?? "",
                Style = new ExcelStyle{ Bold = true, FontSize = 14, Italic = true } }
            };

            List<ExcelCell> cell2 = new List<ExcelCell>
            {
                new ExcelCell
                { RowSpan = 1, ColSpan = 5, Value = "Trial Balance",
                Style = new ExcelStyle{ Bold = true, FontSize = 14, Italic = true } }
            };
            List<ExcelCell> cell3 = new List<ExcelCell>
            {
                new ExcelCell
                { RowSpan = 1, ColSpan = 5, Value = $"Period:{ReportParameters.DateFrom:d} - {ReportParameters.DateTo:d}",
                Style= new ExcelStyle{ Bold = true, FontSize = 10, Italic = true } }
            };

            List<ExcelCell> cell4 = new List<ExcelCell>
            {
                 new ExcelCell { RowSpan = 1, ColSpan = 5, Value = "Currency:"+CurrencyName,
                 Style = new ExcelStyle{ Bold = true, FontSize = 10, Italic = true } }
            };
            // Row indexes 0 to 3 must line up with HeaderRows = 4 set above.
            List<ExcelRow> rows = new List<ExcelRow>
            {
                new ExcelRow
                {Cells = cell1,Index= 0},
                new ExcelRow{Cells = cell2,Index= 1},
                new ExcelRow{Cells = cell3,Index= 2 },
                new ExcelRow{Cells = cell4,Index= 3 }
            };

            if (ReportParameters.CostCentreId.HasValue)
            {
                List<ExcelCell> cell5 = new List<ExcelCell>
                   { new ExcelCell { Value = ReportParameters.CostCentreName ?? "", ColSpan = 5, RowSpan = 1,
                   Style = new ExcelStyle { Bold = true, FontSize = 13, Italic = true } } };
                // HeaderRows is raised together with the added row at index 4. If only one of them
                // changes, the header count and the rows fall out of step.
                Header.HeaderRows = 5;
                rows.Add(new ExcelRow { Cells = cell5, Index = 4 });

            }
            Header.Rows = rows;

            ExcelExportProperties.IncludeTemplateColumn = true;
            ExcelExportProperties.Header = Header;
            await DefaultGrid.ExportToExcelAsync(ExcelExportProperties);
        }

        /// <summary>
        /// Widens the AccountName column to 180 in the PDF. In right-to-left mode it also replaces
        /// the header text with a fixed Arabic label and applies StringFormat.
        /// </summary>
        public void PdfHeaderQueryCellInfoHandler(PdfHeaderQueryCellInfoEventArgs args)
        {
            if (args.Column.Field == "AccountName" )
            {
                args.PdfGridColumn.Width = 180;
                if (_languageHelper.IsRTL)
                {
                    args.Cell.Value = "اسم الحساب";
                    args.Cell.StringFormat = StringFormat;
                }
            }
        }

        /// <summary>
        /// In right-to-left mode, AccountName cells show the code and the second-language name; for
        /// example, code 1101 gives "1101 - " followed by AccountName2. Other fields keep the
        /// grid's value.
        /// </summary>
        public void PdfQueryCellInfoHandler(PdfQueryCellInfoEventArgs<FinancialReportView> args)
        {
            switch (args.Column.Field)
            {
                case "AccountName":
                    if (_languageHelper.IsRTL)
                    {
                        args.Cell.Value = args.Data.AccountCode
                        + " - " + args.Data.AccountName2;
                        args.Cell.StringFormat = StringFormat;
                    }
                    break;
            }
            // Group rows get bold 12-point Times Roman in every language, not only right-to-left.
            if (args.Data.IsGroup)
            {
                PdfFont font = new PdfStandardFont(PdfFontFamily.TimesRoman, 12, PdfFontStyle.Bold);
                args.Cell.Style.Font = font;
            }
        }

        /// <summary>
        /// Replaces the PDF footer aggregates for Debit, Credit and Balance with the view model's
        /// totals, formatted by CurrencyFormat. Other columns keep the grid's own aggregate.
        /// </summary>
        public void PdfAggregateTemplateInfoHandler(PdfAggregateEventArgs args)
        {
            switch (args.Column.Field)
            {
                case "Debit":
                    // DebitTotal comes from CalculateSummery, which Filter ran at the start of
                    // PDFExport.
                    args.Cell.Value = financialReportViewModel.DebitTotal.ToString(CurrencyFormat);
                    break;
                case "Credit":
                    args.Cell.Value = financialReportViewModel.CreditTotal.ToString(CurrencyFormat);
                    break;
                // BalanceTotal is not set in CalculateSummery; it is used as the view model holds
                // it after GetTBReport.
                case "Balance":
                    args.Cell.Value = financialReportViewModel.BalanceTotal.ToString(CurrencyFormat);
                    break;
            }
        }

        /// <summary>
        /// Does the same as the PDF aggregate handler for Excel exports, so both formats show
        /// identical totals.
        /// </summary>
        public void ExcelAggregateTemplateInfoHandler(ExcelAggregateEventArgs args)
        {
            switch (args.Column.Field)
            {
                case "Debit":
                    args.Cell.Value = financialReportViewModel.DebitTotal.ToString(CurrencyFormat);
                    break;
                case "Credit":
                    args.Cell.Value = financialReportViewModel.CreditTotal.ToString(CurrencyFormat);
                    break;
                case "Balance":
                    args.Cell.Value = financialReportViewModel.BalanceTotal.ToString(CurrencyFormat);
                    break;
            }
        }

        /// <summary>
        /// Sets PrintReport before the fetch so GetTBReport fills pdfBase64, then clears it so
        /// later Filter calls fetch plain lines. If GetTBReport throws, the reset is skipped and
        /// the flag stays true.
        /// </summary>
        public async Task PrintReport()
        {
            ReportParameters.PrintReport = true;
            await financialReportViewModel.GetTBReport(ReportParameters);
            // Only the base64 PDF is taken here; FinancialReport, the split lists and the totals
            // are left as they were.
            PDF.Data = financialReportViewModel.pdfBase64;
            ReportParameters.PrintReport = false;
        }
        #endregion
    }
}
