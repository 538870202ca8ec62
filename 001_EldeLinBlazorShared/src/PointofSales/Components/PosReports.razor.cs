/*
 * Drives a point-of-sale report screen where the user picks a report, then a detail type for
 * invoice details, then a filter, and finally asks for results. Each selection handler first
 * clears the visibility flags of later steps and then turns on only the controls its choice needs,
 * so changing an earlier choice resets what follows. OnInitializedAsync loads the company currency
 * and a language dictionary. ShowGrid later reads that dictionary for the print header. It then
 * builds the history request path from the selected report, filter, shift text and date, refreshes
 * the result grid and shows it.
 */
using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.SignalR.Client;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Services.POSServices;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Services.Contracts;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Authorization;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public partial class PosReports
    {
        /// <summary>
        /// The Id values are what CheckReport and ShowGrid compare SelectReportValue against: 1
        /// leads straight to the filter step, 2 to the invoice-detail type step first.
        /// </summary>
        private List<PosReport> PosReportList = new List<PosReport>
        {
            new PosReport { Id = 1, Description = "Z Report", ForeignDescription = "تقرير نهاية اليوم (Z)" },
            new PosReport { Id = 2, Description = "Invoice Details", ForeignDescription = "تفاصيل الفاتورة" },
        };


        /// <summary>
        /// Ids 1 to 5 match the cases in CheckReportFilter and are sent unchanged as the first
        /// variable segment of the request path built in ShowGrid.
        /// </summary>
        private List<PosReportFilter> PosReportFilterList = new List<PosReportFilter>
        {
            new PosReportFilter { Id = 1, Description = "Report Of Specific Shift" },
            new PosReportFilter { Id = 2, Description = "Report Of Specific Day" },
            new PosReportFilter { Id = 3, Description = "Report Of Specific Week" },
            new PosReportFilter { Id = 4, Description = "Report Of Specific Month" },
            new PosReportFilter { Id = 5, Description = "Report From Specific Date Till Today" },
        };

        [Inject]
        private NavigationManager Navigation { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Parameter]
        public string PageUrl { get; set; } = string.Empty;

        [Inject]
        public PosLiveSalesService posLiveSalesService { get; set; }
        [Inject]
        public Services.Contracts.IDictionaryService dictionaryService { get; set; }

        public string TextboxValue { get; set; } = string.Empty;

        public string PrintHeaderText { get; set; } = string.Empty;

        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        public DateTime DateSelectionValue { get; set; } = DateTime.Now;


        public string CssClass { get; set; } = "e-popup-expand";

        public string Url { get; set; } = string.Empty;



        public int SelectReportValue { get; set; }
        public int SelectInvoiceDetailsTypeValue { get; set; }

        public int SelectReportFilterValue { get; set; }

        public int SelectShiftValue { get; set; } = -1;

        public bool ShowReportType { get; set; }


        public bool ShowFilterType { get; set; }

        public bool ShowTextBox { get; set; }

        public bool ShowCalender { get; set; }

        public bool ShowWeekCalender { get; set; } = false;

        public bool ShowMonthCalender { get; set; } = false;

        public bool ShowFromDateCalender { get; set; } = false;

        public bool ShowResult { get; set; }

        public SfGrid<ShiftView> ReportGrid { get; set; }  
        /// <summary>
        /// Holds a default instance until OnInitializedAsync replaces it with the service result.
        /// </summary>
        public CompanyCurrencyView CurrencyFormat { get; set; } = new CompanyCurrencyView();


        public Dictionary<string, string> langDictionary { get; set; }


        protected override async Task OnInitializedAsync()
        {
           

            CurrencyFormat = await posLiveSalesService.GetCompanyCurrrency();


            // ShowGrid indexes this dictionary with fixed keys, so it must be loaded and contain
            // those keys before ShowGrid runs, or the lookup fails.
            langDictionary = await dictionaryService.GetDictionary(303);
        }

        public void CheckReport(ChangeEventArgs<int, PosReport> args)
        {
            // args.Value is the Id of the chosen PosReport.
            var item = args.Value;
            // Every step flag, the date and the chosen filter are reset so that nothing from the
            // previous report stays visible or is sent.
            ShowReportType = false;
            ShowFilterType = false;
            ShowTextBox = false;
            ShowCalender = false;
            DateSelectionValue = DateTime.Now;
            ShowWeekCalender = false;
            ShowMonthCalender = false;
            ShowFromDateCalender = false;
            ShowResult = false;
            SelectReportFilterValue = 0;

            switch (item)
            {
                // The Z report skips the type step, and the shift text is cleared so an older
                // entry is not reused.
                case 1:
                    TextboxValue = string.Empty;
                    ShowFilterType = true;
                    break;
                case 2:
                    ShowReportType = true;
                    break;
            }
        }

        /// <summary>
        /// Stores the invoice-detail type, where 1, 2 and 3 are the values ShowGrid maps to a print
        /// header. It also resets the filter step, so a filter must be picked again for the new
        /// type.
        /// </summary>
        public void CheckInvoiceDetailsReportType(int Value)
        {
            ShowFilterType = false;
            ShowTextBox = false;
            ShowCalender = false;
            ShowWeekCalender = false;
            ShowMonthCalender = false;
            ShowFromDateCalender = false;
            ShowResult = false;
            SelectReportFilterValue = 0;
            SelectInvoiceDetailsTypeValue = Value;
            ShowFilterType = true;
        }

        public void CheckReportFilter(ChangeEventArgs<int, PosReportFilter> args)
        {
            var item = args.Value;
            // Only the input controls are reset here; the chosen report, type and ShowResult stay
            // as they are.
            ShowTextBox = false;
            ShowCalender = false;
            ShowWeekCalender = false;
            ShowMonthCalender = false;
            ShowFromDateCalender = false;

            switch (item)
            {
                case 1:
                    ///show Shift TextBox
                    ShowTextBox = true;
                    break;
                case 2:
                    ///show Shift Calender
                    ShowCalender = true;
                    break;
                // The week, month and from-date filters each show the calendar plus one flag that
                // tells which kind of date picker applies.
                case 3:
                    ShowCalender = true;
                    ShowWeekCalender = true;
                    ///show Shift Calender
                    break;
                case 4:
                    ShowCalender = true;
                    ShowMonthCalender = true;
                    ///show Shift Calender
                    break;
                case 5:
                    ShowCalender = true;
                    ShowFromDateCalender = true;
                    break;
            }
            // Queues a re-render so the new flags take effect.
            StateHasChanged();
        }


        /// <summary>
        /// Returns the week of the year under the current culture's calendar, week rule and first
        /// weekday, or -1 for null. For example, under the FirstDay rule 1 January is always week
        /// 1, whatever weekday it falls on.
        /// </summary>
        public int GetWeekNumber(DateTime? date)
        {
            if (date != null)
            {
                CultureInfo ciCurr = CultureInfo.CurrentCulture;
                System.Globalization.Calendar myCal = ciCurr.Calendar;

                // Gets the DTFI properties required by GetWeekOfYear
                CalendarWeekRule myCWR = ciCurr.DateTimeFormat.CalendarWeekRule;
                DayOfWeek myFirstDOW = ciCurr.DateTimeFormat.FirstDayOfWeek;

                return myCal.GetWeekOfYear((DateTime)date, myCWR, myFirstDOW);
            }
            else
            {
                return -1;
            }
        }

        public async Task ShowGrid()
        {
            // Without shift text the fixed segment "SH" is sent, so the path keeps all four
            // segments.
            var shiftId = !string.IsNullOrEmpty(TextboxValue) ? TextboxValue : "SH";


            // The header key depends on the report, and for report 2 also on the detail type. An
            // unknown type leaves the previous header text in place.
            if (SelectReportValue == 1)
            {
                PrintHeaderText = langDictionary["Print Z Report"];
            }
            else if (SelectReportValue == 2)
            {

                switch (SelectInvoiceDetailsTypeValue)
                {
                    case 1:
                        PrintHeaderText = langDictionary["Print Sold & Return items Report"];
                        break;
                    case 2:
                        PrintHeaderText = langDictionary["Print Canceled Invoices Report"];
                        break;
                    case 3:
                        PrintHeaderText = langDictionary["Print Voided Items Report"];
                        break;
                    default:
                        break;
                }
            }

            // The date is formatted with the current culture's default format and then escaped,
            // because characters such as '/' in it would otherwise split the path.
            var Date = @Uri.EscapeDataString(DateSelectionValue.ToString());
            var DateFilter = @Uri.EscapeDataString(shiftId);

            // For example, filter 2, report 1 and empty shift text give
            // api/Shifts/ShiftsHistory/2/1/SH/ followed by the escaped date.
            Url = $"api/Shifts/ShiftsHistory/{SelectReportFilterValue}/{SelectReportValue}/{DateFilter}/{Date}";

            // Exceptions from the grid refresh are caught and ignored, so ShowResult is still set
            // to true afterwards.
            try
            {
                if (ReportGrid != null)
                {
                    ReportGrid ??= new SfGrid<ShiftView>();
                    await ReportGrid.Refresh();
                }

                await ReportGrid.Refresh();

            }
            catch (Exception)
            {

            }
            ShowResult = true;

        }

        /// <summary>
        /// Item type for the report selector; ForeignDescription holds the Arabic label alongside
        /// the English Description.
        /// </summary>
        public class PosReport
        {
            public int Id { get; set; }

            public string Description { get; set; } = string.Empty;

            public string ForeignDescription { get; set; } = string.Empty;
        }

        /// <summary>
        /// Item type for the filter selector; its Id is the filter code used by CheckReportFilter
        /// and in the request path.
        /// </summary>
        public class PosReportFilter
        {
            public int Id { get; set; }

            public string Description { get; set; } = string.Empty;
        }
    }
}
