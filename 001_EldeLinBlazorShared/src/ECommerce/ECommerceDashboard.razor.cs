/*
 * Blazor dashboard page, served at /ECO to authorized users, that on initialization loads a
 * language dictionary, dashboard values and chart data from injected services. It then totals the
 * chart values and configures an ApexCharts donut whose centre shows a localized label and the
 * series total. FormatNumberWithKAndM abbreviates counts for display.
 */
using ApexCharts;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;

namespace EldeLin.Blazor.Shared.ECommerce
{
    [Authorize]
    [Layout(typeof(ECommerceLayout))]
    [Route("/ECO")]
    public partial class ECommerceDashboard: ComponentBase
    {
        [Inject]
        public IEmployeeService EmployeeService { get; set; }
        [Inject]
        public EComDashboardService eComDashboardService { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        public EComDashboardView EComDashboardValues { get; set; } = new EComDashboardView();
         List<EComDashboardChartView> Orders { get; set; } = new List<EComDashboardChartView>();
         List<EComDashboardChartView> EComDashboardChart { get; set; } = new List<EComDashboardChartView>();


        public bool IsRender { get; set; }
        public int InvoicesUpdateCount { get; set; }
        ApexChartOptions<EComDashboardChartView> options = new ApexChartOptions<EComDashboardChartView>();

        protected override async Task OnInitializedAsync() 
        {
            // The dictionary must load before the chart options are built, because the donut's
            // total label is read from it; a missing TOTAL key yields null.
            langDictionary = await dictionaryService.GetDictionary(1360);
            EComDashboardValues = await eComDashboardService.GetEComDashboardvalues();
            EComDashboardChart = await eComDashboardService.GetEComDashboardChartvalues();
            // Sums every chart value; an empty list gives 0.
            InvoicesUpdateCount = EComDashboardChart.Sum(v => v.Value);
            // Set only after all three awaited loads have completed.
            IsRender = true;
            // The Formatter is JavaScript run by the chart in the browser; it adds the series
            // totals, starting from 0, to show the grand total in the donut centre.
            options.PlotOptions = new PlotOptions
            {
                Pie = new PlotOptionsPie
                {
                    Donut = new PlotOptionsDonut()
                    {
                        Labels = new DonutLabels
                        {
                            Total = new DonutLabelTotal()
                            {
                                FontWeight = "400",
                                Label = langDictionary.GetValueOrDefault("TOTAL"),
                                FontSize = "18px",
                                Color = "#D807B8",
                                Formatter = "function (w) {return w.globals.seriesTotals.reduce((a, b) => { return (a + b) }, 0)}"
                            }
                        }
                    }
                }
            };

        }

        /// <summary>
        /// Numbers from 1000 are abbreviated with up to two decimals, so 1500 gives "1.5k" and
        /// 2000000 gives "2M". Smaller and negative values use culture-specific grouping, so -5000
        /// gives "-5,000" in en-US.
        /// </summary>
        public string FormatNumberWithKAndM(int number)
        {
            if (number >= 1000000)
            {
                // Dividing by a double keeps the fractional part that integer division would drop.
                var value = number / 1000000.0;
                return value.ToString("0.##")+"M";
            }
            else if (number >= 1000)
            {
                var value = number / 1000.0;
                return value.ToString("0.##") + "k";
            }
            else
            {
                return number.ToString("N0");
            }
        }
        
    }
}
