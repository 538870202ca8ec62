/*
 * Lists pro-forma invoices in a Syncfusion grid of InvoiceHeaderView rows, loaded from a request
 * path built from the selected filter, date and barcode. The page loads its language dictionary on
 * start. The path in url is rebuilt only at start and when Enter runs, so changing the filter or
 * date does nothing until Enter rebuilds url and refreshes the grid. Double-clicking a row opens
 * that invoice's page.
 */
using BlazorInputFile;

using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;

using Microsoft.AspNetCore.Components;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

using System.Web;

namespace EldeLin.Blazor.Shared.PointofSales
{
    /// <summary>Page listing the pro-forma invoices</summary>
    public partial class PerformaInvoices
    {
        /// <summary>Gets or sets the language dictionary of the page</summary>
        public Dictionary<string, string> langDictionary { get; set; }

        [Inject]
        private LanguageHelper _languageHelper { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public PosPermissionService posPermissionService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Holds an ID from FilterData; the default of 1 is the "Deliveries Today" entry.
        /// </summary>
        public int SelectedFilter { get; set; } = 1;
        public string Barcode { get; set; } = string.Empty;
        /// <summary>
        /// Sent in the path as yyyy-MM-dd, so only the calendar day counts and the time of day is
        /// dropped.
        /// </summary>
        public DateTime SelectedDate { get; set; } = DateTime.Now;
        /// <summary>
        /// The grid's data path; it stays stale until Enter rebuilds it.
        /// </summary>
        public string url { get; set; } = string.Empty;
        public SfGrid<InvoiceHeaderView> InvoicesGrid { get; set; }


        /// <summary>Initializes the page</summary>
        protected override async Task OnInitializedAsync()
        {


            // With an empty Barcode the path ends in a bare slash after the date, so the filter
            // and date segments alone choose the rows.
            url = Uri.EscapeUriString($"api/PosInvoices/AllPerformaInvoices/{SelectedFilter}/{SelectedDate.ToString("yyyy-MM-dd")}/{Barcode}");


            langDictionary = await dictionaryService.GetDictionary(294);

        }

        /// <summary>
        /// IDs 1 to 5 are the values SelectedFilter can take; only 4 is handled specially here, by
        /// changesInFilter.
        /// </summary>
        private List<Filters> FilterData = new List<Filters>
        {
                 new Filters
                    {
                        ID = 1,
                        Text = "Deliveries Today"

                    },
                    new Filters
                    {
                        ID = 2,
                        Text = "All Future Deliveries"

                    },
                    new Filters
                    {
                        ID = 3,
                        Text = "Search By Specific Date"
                    },
                    new Filters
                    {
                        ID = 4,
                        Text = "Search By Invoice Barcode"
                    },
                    new Filters
                    {
                        ID = 5,
                        Text = "All Pending Deliveries"
                    },
        };

        /// <summary>
        /// Barcode is kept only when SelectedFilter is 4. The barcode box itself only appears when
        /// SelectedFilter is 4.
        /// </summary>
        public void changesInFilter()
        {
            // Clearing keeps an old barcode out of the path that Enter builds next.
            if (SelectedFilter != 4)
            {
                Barcode = string.Empty;
            }

            StateHasChanged();
        }

        public async void Enter()
        {
            try
            {
                // Built from the current filter, date and barcode, so the refresh below loads the
                // newly chosen rows.
                url = Uri.EscapeUriString($"api/PosInvoices/AllPerformaInvoices/{SelectedFilter}/{SelectedDate.ToString("yyyy-MM-dd")}/{Barcode}");

                if (InvoicesGrid != null)
                {
                    await InvoicesGrid.Refresh();
                }
                await InvoicesGrid.Refresh();
            }
            catch (Exception)
            {

            }
            // Re-renders the page even when the refresh throws.
            StateHasChanged();
        }

        /// <summary>
        /// An ID and label pair for one filter option.
        /// </summary>
        public class Filters
        {
            public int ID { get; set; }
            public string Text { get; set; }
        }

        public void OnDblClick(RecordDoubleClickEventArgs<InvoiceHeaderView> args)
        {
            // The route uses the row's Id, and forceLoad false navigates in-app without reloading
            // the page.
            NavigationManager.NavigateTo($"/PerformaInvoice/{args.RowData.Id}", forceLoad: false);
        }


    }

}
