/*
 * Code-behind for a point-of-sale report filter component. On initialization it preselects the
 * first entry of the filter list and loads a language dictionary. A change of filter type runs
 * CheckReportFilter, which sets the Show flags that decide which input is visible. Retrieve then
 * passes FilterData to the parent through the ShowReportGrid callback.
 */
using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    [Authorize]
    public partial class ReportsFilter
    {
        [Inject]
        private LanguageHelper _languageHelper { get; set; } = default!;
        [Inject]
        public IDictionaryService dictionaryService { get; set; } = default!;

        /// <summary>
        /// The order matters: the first entry (Id 6) becomes the default selection. Ids 1 to 5 map
        /// to cases in CheckReportFilter, while Id 6 matches none, so it shows no extra input.
        /// </summary>
        private List<PosReportFilter> PosReportFilterList = new List<PosReportFilter>()
        {
            new PosReportFilter
            {
                Id=6,
                Description="All Report"
            },
            new PosReportFilter
            {
                Id=1,
                Description="Report Of Specific Shift"
            },
            new PosReportFilter
            {
                Id=2,
                Description="Report Of Specific Day"
            },
            new PosReportFilter
            {
                Id=3,
                Description="Report Of Specific Week"
            },
            new PosReportFilter
            {
                Id=4,
                Description="Report Of Specific Month"
            },
            new PosReportFilter
            {
                Id=5,
                Description="Report From Specific Date Till Today"
            }
        };


        [Parameter]
        public EventCallback<ReportFilterDataView> ShowReportGrid { get; set; }

        /// <summary>
        /// The same instance is handed to the parent on every Retrieve, so it carries whatever the
        /// inputs last set.
        /// </summary>
        public ReportFilterDataView FilterData { get; set; } = new ReportFilterDataView();

        public class PosReportFilter
        {
            public int Id { get; set; }

            public string Description { get; set; } = string.Empty;
        }
        public Dictionary<string, string> langDictionary { get; set; }
        public bool ShowReportType { get; set; }

        public bool ShowFilterType { get; set; }
        public bool ShowTextBox { get; set; }

        public bool ShowCalender { get; set; }
        public bool ShowWeekCalender { get; set; }

        public bool ShowMonthCalender { get; set; }

        public bool ShowFromDateCalender { get; set; }

        public bool ShowResult { get; set; }


        public string CssClass { get; set; } = "e-popup-expand";

        protected override async Task OnInitializedAsync()
        {
            // Because "All Report" is listed first, this yields 6; an empty list would yield 0
            // instead.
            FilterData.SelectReportFilterValue = PosReportFilterList.Select(x => x.Id).FirstOrDefault();
            // langDictionary stays null until this await completes, so anything reading it during
            // the first render sees null.
            langDictionary = await dictionaryService.GetDictionary(326);
        }

        public void CheckReportFilter(ChangeEventArgs<int, PosReportFilter> args)
        {
            int SelectedReportFilterValue = args.Value;

            // Every input flag is cleared first. For example, switching from month (4) to day (2)
            // leaves only ShowCalender true, with no stale month picker.
            ShowTextBox = false;
            ShowCalender = false;
            ShowWeekCalender = false;
            ShowMonthCalender = false;
            ShowFromDateCalender = false;

            // Cases 3, 4 and 5 set ShowCalender together with their own picker. Id 6, or any
            // unlisted value, falls through with every flag false.
            switch (SelectedReportFilterValue)
            {
                case 1:
                    ShowTextBox = true;
                    break;
                case 2:
                    ShowCalender = true;
                    break;
                case 3:
                    ShowCalender = true;
                    ShowWeekCalender = true;
                    break;
                case 4:
                    ShowCalender = true;
                    ShowMonthCalender = true;
                    break;
                case 5:
                    ShowCalender = true;
                    ShowFromDateCalender = true;
                    break;
            }

            // This re-renders the component so the new flag values take effect.
            StateHasChanged();
        }

        /// <summary>
        /// Week numbering follows the current culture's calendar, week rule and first day of week,
        /// so the same date can number differently per culture. A null date returns -1.
        /// </summary>
        public int GetWeekNumber(DateTime? date)
        {
            if (date != null)
            {
                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                Calendar calendar = currentCulture.Calendar;
                CalendarWeekRule weekRule = currentCulture.DateTimeFormat.CalendarWeekRule;
                DayOfWeek firstDayOfWeek = currentCulture.DateTimeFormat.FirstDayOfWeek;
                return calendar.GetWeekOfYear((DateTime)date, weekRule, firstDayOfWeek);
            }
            return -1;
        }

        public void Retrieve()
        {
            // The returned task is not awaited, so Retrieve returns without waiting for the
            // parent's handler.
            ShowReportGrid.InvokeAsync(FilterData);
        }

    }
}
