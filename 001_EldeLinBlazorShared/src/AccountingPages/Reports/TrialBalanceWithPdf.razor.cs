/*
 * Drives a trial balance report page. It fetches report lines through the trial balance view model
 * using the shared ReportParameters, shows them in a Syncfusion grid, exports that grid to PDF or
 * Excel, and can fetch a server-built PDF for printing. ReportParameters is the state everything
 * shares: initialization seeds it with the language and company name, and the cost center selector
 * and ledger drill-down write into it. Filter, both exports and PrintReport all pass it to
 * GetTBReport. Each export calls Filter first, so the grid rows and the totals the aggregate
 * handlers read match the current parameters when the file is written.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.PdfExport;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using static Syncfusion.Blazor.Grids.PdfHorizontalAlign;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/TrialBalanceWithPdf")]
    public partial class TrialBalanceWithPdf
    {
        /// <summary>
        /// Grid reference the exports depend on: PDFExport reads its visible columns, and both
        /// exports call its export methods, so it must be bound before either export runs.
        /// </summary>
        private SfGrid<TrialBalanceView> DefaultGrid;
        private SfDialog LedgerDialog;
        [Inject] private CostCenterSevice CostCenterSevice { get; set; }
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] private ReportTemplateService ReportTemplateService { get; set; }
        private IEnumerable<CostCenterView> CostCenters { get; set; }
        private string DateFormat { get; set; }
        /// <summary>
        /// Format string passed to ToString for every total written into the PDF and Excel
        /// aggregate cells.
        /// </summary>
        public string CurrencyFormat { get; set; }
        public bool CurrentLangISDefault { get; set; }

        /// <summary>
        /// Order matters here: ReportParameters must exist before the template lookup and Filter
        /// use it, and the template call finishes before the first report fetch.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            CurrentLangISDefault = _languageHelper.CurrentLangISDefault;
            DateFormat = FormProperities.DateFormat;
            CurrencyFormat = FormProperities.CurrencyFormat;
            // CompanyName set here is what the PDF header prints, and it prints as empty text when
            // null.
            ReportParameters = new TBReportFilterParameters
            {
                Languages = _languageHelper.CurrentLanguage?.LangCulture,
                CompanyName = await SharedAuthService.GetCompanyName(),
            };

            // Every cost center is loaded into the selector.
            CostCenters = await CostCenterSevice.GetCostCenters();
            // Awaited before Filter, so the first report fetch sees ReportParameters as they stand
            // after this call.
            await ReportTemplateService.GetReportTemplate("TrialBalance", ReportParameters);
            await Filter();
            await base.OnInitializedAsync();
        }
        /// <summary>
        /// Maps each of the three differences to a CSS class: exactly zero gives balanced, and any
        /// other value, positive or negative, gives unbalanced. For example, a ClosingDifference of
        /// 0.01 marks the closing figures unbalanced.
        /// </summary>
        private void CalculateSummery()
        {
            _ = (from x in TrialBalanceReport
             where !x.IsGroup
             select x);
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
        /// Fetches the report for the current ReportParameters, then refreshes the status classes
        /// and re-renders.
        /// </summary>
        private async Task Filter()
        {
            await trialBalanceViewModel.GetTBReport(ReportParameters);
            // When the view model returns null lines, the previous rows stay in the grid rather
            // than being replaced by null.
            TrialBalanceReport = trialBalanceViewModel.Lines ?? TrialBalanceReport;
            CalculateSummery();
            // InvokeAsync schedules StateHasChanged on the component's dispatcher, so the
            // re-render works from initialization and from the export handlers that await Filter.
            await InvokeAsync(StateHasChanged);
        }

        internal void OnRowDataBound(RowDataBoundEventArgs<TrialBalanceView> args)
        {
            // Set for every row so the grid skips re-rendering the row for this handler; only a
            // CSS class is added.
            args.PreventRender = true;
            //group
            if (args.Data.IsGroup)
            {
                // Group rows and leaf rows get different classes so the stylesheet can tell the
                // two kinds of line apart.
                args.Row.AddClass(new[] { "group-account" });
            }
            else
            {
                args.Row.AddClass(new[] { "leaf-account" });
            }
        }
        /// <summary>
        /// Only records the choice; the report is not refetched until Filter, an export or
        /// PrintReport runs. Both export headers add a cost center line whenever CostCentreId has a
        /// value.
        /// </summary>
        public void HandleCostCenterSelected(CostCenterView costCenter)
        {
            ReportParameters.CostCentreId = costCenter.Id;
            ReportParameters.CostCentreName = costCenter.CostCentreName;
        }

        /// <summary>
        /// Refreshes the data, builds the page header and footer, then exports only the visible
        /// grid columns.
        /// </summary>
        internal async Task PDFExport()
        {
            await Filter();
            // The header, record and caption theme styles all share this TrueType font at size 8.
            PdfGridFont pdfGridFont = new PdfGridFont() { IsTrueType = true, FontSize = 8, FontFamily = arabicFont };
            String num = ReportParameters.CompanyName ?? "";
            // Header items are placed by Y offset: company name at 10, a rule at 30, title at 50,
            // period at 70, currency at 90 and the optional cost center at 110. All of these sit
            // inside the 130-point header height set below.
            List<PdfHeaderFooterContent> PdfHeaderData = new List<PdfHeaderFooterContent>
            {
                    new PdfHeaderFooterContent
                    {
                        // Company name is drawn right to left and right aligned, matching the
                        // reversed column order used in RTL mode.
                        Type = ContentType.Text,
                        Value = num,
                        IsTrueType = true,
                        Font = arabicFont,
                        TextDirection=PdfTextDirection.RightToLeft,
                        Position = new PdfPosition() { X = 0, Y = 10 },
                        Style = new PdfContentStyle() { TextPenColor="#000080",FontSize=14, VAlign = PdfVerticalAlign.Bottom,HAlign=Right }
                    },
                    new PdfHeaderFooterContent
                    {
                        Type = ContentType.Line,
                        Points = new PdfPoints { X1 = 0, Y1 = 30, X2 = 685, Y2 = 30 },
                        Style = new PdfContentStyle() { PenColor = "#000080", DashStyle = PdfDashStyle.Solid }
                    },
            new PdfHeaderFooterContent
            {
                Type = ContentType.Text,
                Value = "Trial Balance",
                Position = new PdfPosition() { X = 0, Y = 50 },
                Style = new PdfContentStyle() { TextPenColor = "#000000", FontSize = 12, HAlign = PdfHorizontalAlign.Center }
            },
                    new PdfHeaderFooterContent
                    {
                        Type = ContentType.Text,
                        Value = $"Period: {ReportParameters.DateFrom:d} - {ReportParameters.DateTo:d}",
                        Position = new PdfPosition() { X = 0, Y = 70 },
                        Style = new PdfContentStyle() { TextBrushColor = "#000000", FontSize = 10 }
                    },
                    new PdfHeaderFooterContent
                    {
                        Type = ContentType.Text,
                        Value = "Currency: "+CurrencyName,
                        Position = new PdfPosition() { X = 0, Y = 90 },
                        Style = new PdfContentStyle() { TextBrushColor = "#000000", FontSize = 10 }
                    },
            };
            // The cost center line is added only when a cost center is selected; a null name
            // prints as an empty line.
            if (ReportParameters.CostCentreId.HasValue)
            {
                PdfHeaderData.Add(new PdfHeaderFooterContent
                {
                    Type = ContentType.Text,
                    Value =ReportParameters.CostCentreName??"",
                    Position = new PdfPosition() { X = 0, Y = 110 },
                    Style = new PdfContentStyle() { TextBrushColor = "#000000", FontSize = 10 }
                });

            }
            List<PdfHeaderFooterContent> FooterData = new List<PdfHeaderFooterContent>()
            {
                new PdfHeaderFooterContent
                {
                    // Print time comes from the clock of the machine running this code and is
                    // formatted with its current culture.
                    Type = ContentType.Text,Value = $"Date Printed: {DateTime.Now}",
                    Position = new PdfPosition() { X = 0, Y = 20 },
                    Style = new PdfContentStyle() { TextBrushColor = "#000000", FontSize = 10 }
                }
            };
            // The header repeats on every page. Page orientation switches to landscape only when
            // IncludeOpening is set, otherwise portrait.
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
                        Font = pdfGridFont
                    },
                    Record = new PdfThemeStyle
                    {
                        FontName = "Calibri",
                        FontSize = 12,Font = pdfGridFont
                    },
                    Caption = new PdfThemeStyle
                    {
                        FontColor = "#64FA50",
                        FontName = "Calibri",
                        FontSize = 12,
                        Bold = true,
                        Font = pdfGridFont
                    }
                },
                IncludeTemplateColumn = true,
                // Defines the header of the Grid
                Header = new PdfHeader { FromTop = 0, Height = 130, Contents = PdfHeaderData },
                IsRepeatHeader = true,
                DisableAutoFitWidth=false,
                //Defines the footer of the Grid
                Footer = new PdfFooter { Height = 40, Contents = FooterData },
                PageOrientation = ReportParameters.IncludeOpening ? PageOrientation.Landscape : PageOrientation.Portrait
            };
            // Hidden grid columns are left out of the export.
            List<GridColumn> columns = new List<GridColumn>();
            columns.AddRange(DefaultGrid.Columns.Where(x => x.Visible));
            // In RTL mode, reversing the visible columns makes the first grid column come out last
            // in the PDF. This matches the right-to-left header layout.
            if (_languageHelper.IsRTL)
            {
                columns.Reverse();
            }
            // Setting Columns explicitly makes the export follow this list and its order, which is
            // reversed in RTL mode.
            ExportProperties.Columns = columns;
            await this.DefaultGrid.ExportToPdfAsync(ExportProperties);
        }

        /// <summary>
        /// Refreshes the data, then places caption rows above the grid data in the workbook.
        /// </summary>
        internal async Task ExcelExport()
        {
            ExcelExportProperties ExcelExportProperties = new ExcelExportProperties { FileName = "TrialBalance.xlsx" };
            await Filter();
            // HeaderRows must match the number of caption rows added below: four by default, five
            // when a cost center is selected.
            ExcelHeader header = new ExcelHeader()
            {
                HeaderRows = 4,
            };
            List<ExcelCell> CaptionCell = new()
            {
                new ExcelCell()
                {
                    // Each caption cell spans five columns, so the caption text runs across the
                    // first five columns of the sheet.
                    RowSpan = 1,
                    ColSpan = 5,
                    Value = CompanyName ?? "",
                    Style = new ExcelStyle()
                    {
                        Bold = true,
                        FontSize = 14,
                        Italic = true
                    },
                },
            };
            List<ExcelCell> CaptionCell2 = new()
            {
                new ExcelCell()
                {
                    RowSpan = 1,
                    ColSpan = 5,
                    Value = "Trial Balance",
                    Style = new ExcelStyle()
                    {
                        Bold = true,
                        FontSize = 14,
                        Italic = true
                    },
                }
            };
            List<ExcelCell> CaptionCell3 = new()
            {
                new ExcelCell()
                {
                    RowSpan = 1,
                    ColSpan = 5,
                    Value = $"Period:{ReportParameters.DateFrom:d} - {ReportParameters.DateTo:d}",
                    Style = new ExcelStyle()
                    {
                        Bold = true,
                        FontSize = 10,
                        Italic = true
                    },
                }
            };
            List<ExcelCell> CaptionCell4 = new()
            {
                new ExcelCell()
                {
                    RowSpan = 1,
                    ColSpan = 5,
                    Value ="Currency:"+CurrencyName,
                    Style = new ExcelStyle()
                    {
                        Bold = true,
                        FontSize = 10,
                        Italic = true
                    },
                }
            };

            List<ExcelRow> Rows = new List<ExcelRow> {
                new ExcelRow{
                    Cells=CaptionCell,
                    Index=0
                },
                new ExcelRow{
                    Cells=CaptionCell2,
                    Index=1
                },
                new ExcelRow{
                    Cells=CaptionCell3,
                    Index=2
                },
                new ExcelRow{
                    Cells=CaptionCell4,
                    Index=3
                }
                };
            if (ReportParameters.CostCentreId.HasValue)
            {
                List<ExcelCell> CCCell1 = new()
                    {
                        new ExcelCell()
                        {
                            RowSpan = 1,
                            ColSpan = 5,
                            Value = ReportParameters.CostCentreName??"",
                            Style = new ExcelStyle()
                            {
                                Bold = true,
                                FontSize = 13,
                                Italic = true
                            },
                        },
                    };
                // Kept in step with the extra row added at index 4, so the header reserves room
                // for the cost center line.
                header.HeaderRows = 5;
                Rows.Add(new ExcelRow
                {
                    Cells = CCCell1,
                    Index = 4
                });

            }

            header.Rows = Rows;
            ExcelExportProperties.IncludeTemplateColumn = true;
            ExcelExportProperties.Header = header;
            await DefaultGrid.ExportToExcelAsync(ExcelExportProperties);
        }
        /// <summary>
        /// Applies the shared StringFormat field to every PDF header cell, whatever the language.
        /// </summary>
        public void PdfHeaderQueryCellInfoHandler(PdfHeaderQueryCellInfoEventArgs args)
        {
            args.Cell.StringFormat = StringFormat;
        }
        /// <summary>
        /// Only the CodeAndName column changes, and only in RTL mode; every other field, listed or
        /// not, is left untouched.
        /// </summary>
        public void PdfQueryCellInfoHandler(PdfQueryCellInfoEventArgs<TrialBalanceView> args)
        {
            switch (args.Column.Field)
            {
                case "CodeAndName":
                    if (_languageHelper.IsRTL)
                    {
                        args.Cell.StringFormat = StringFormat;
                    }

                    break;

                case "DebitOpening":
                    break;

                case "CreditOpening":
                    break;

                case "DebitCurrent":
                    break;

                case "CreditCurrent":
                    break;

                case "DebitClosing":
                    break;

                case "CreditClosing":
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Replaces each aggregate cell with the matching view model total formatted by
        /// CurrencyFormat; for example, an OpeningDebitTotal of 1234.5 with format N2 gives
        /// 1,234.50 in an en-US culture. The totals come from the last Filter call, which PDFExport
        /// runs just before exporting.
        /// </summary>
        public void PdfAggregateTemplateInfoHandler(PdfAggregateEventArgs args)
        {
            switch (args.Column.Field)
            {
                case "CodeAndName":
                    // The English label is set first and is overwritten with the RTL label and
                    // string format only in RTL mode.
                    args.Cell.Value = "Status/Difference";
                    if (_languageHelper.IsRTL)
                    {
                        args.Cell.Value = "الفوارق";
                        args.Cell.StringFormat = StringFormat;
                    }
                    break;

                case "DebitOpening":
                    args.Cell.Value = trialBalanceViewModel.OpeningDebitTotal.ToString(CurrencyFormat);

                    break;

                case "CreditOpening":
                    args.Cell.Value = trialBalanceViewModel.OpeningCreditTotal.ToString(CurrencyFormat);

                    break;

                case "DebitCurrent":
                    args.Cell.Value = trialBalanceViewModel.DebitCurrentTotal.ToString(CurrencyFormat);

                    break;

                case "CreditCurrent":
                    args.Cell.Value = trialBalanceViewModel.CreditCurrentTotal.ToString(CurrencyFormat);

                    break;

                case "DebitClosing":
                    args.Cell.Value = trialBalanceViewModel.ClosingDebitTotal.ToString(CurrencyFormat);

                    break;

                case "CreditClosing":
                    args.Cell.Value = trialBalanceViewModel.ClosingCreditTotal.ToString(CurrencyFormat);

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the same totals as the PDF handler, but the label goes into the AccountName
        /// column and has no RTL variant.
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
                    args.Cell.Value = trialBalanceViewModel.OpeningCreditTotal.ToString(CurrencyFormat);

                    break;

                case "DebitCurrent":
                    args.Cell.Value = trialBalanceViewModel.DebitCurrentTotal.ToString(CurrencyFormat);

                    break;

                case "CreditCurrent":
                    args.Cell.Value = trialBalanceViewModel.CreditCurrentTotal.ToString(CurrencyFormat);

                    break;

                case "DebitClosing":
                    args.Cell.Value = trialBalanceViewModel.ClosingDebitTotal.ToString(CurrencyFormat);

                    break;

                case "CreditClosing":
                    args.Cell.Value = trialBalanceViewModel.ClosingCreditTotal.ToString(CurrencyFormat);

                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Rendering the text at view and changes text alignment in each cell in case of RTL
        /// </summary>
        private void BeginCellEvent(object sender, PdfGridBeginCellLayoutEventArgs args)
        {
            // In RTL mode the whole cell style is replaced with a 10-point TrueType font read from
            // Stream; outside RTL mode the style is left as it is.
            if (_languageHelper.IsRTL)
            {
                args.Style = new PdfGridCellStyle()
                {
                    Font = new PdfTrueTypeFont(Stream, 10),
                    StringFormat = new PdfStringFormat()
                    {
                        TextDirection = PdfTextDirection.RightToLeft,
                        Alignment = PdfTextAlignment.Right,
                    }
                };

            }
        }
        /// <summary>
        /// Sets PrintReport so GetTBReport returns a server-built PDF, hands the base64 result to
        /// PDF.Data, then clears the flag so later Filter calls fetch grid data again.
        /// </summary>
        public async Task PrintReport()
        {
            ReportParameters.PrintReport = true;
            await trialBalanceViewModel.GetTBReport(ReportParameters);
            PDF.Data = trialBalanceViewModel.pdfBase64;
            ReportParameters.PrintReport = false;
        }

        /// <summary>
        /// Font family name shared by the PDF grid font and the company name header item.
        /// </summary>
        readonly string arabicFont = "NotoSansArabic";
        PdfStringFormat StringFormat;
        readonly MemoryStream Stream;

        public int SelectedId { get; set; }

        /// <summary>
        /// Records the clicked account and shows the ledger view. SearchAccount stays set on the
        /// shared ReportParameters, so later GetTBReport calls also receive it.
        /// </summary>
        private void ViewLedger(int Id, string accName)
        {
            SelectedId = Id;
            SelectedAccountName = accName;
            ReportParameters.SearchAccount = Id;
            IsVisible = true;
        }
        /// <summary>
        /// ViewLedger sets this to true; nothing in this class sets it back to false.
        /// </summary>
        private bool IsVisible { get; set; }
    }
}
