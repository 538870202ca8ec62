/*
 * Code-behind for a point-of-sale customers screen. It loads the company currency format, a
 * translation dictionary, the customer list and per-profile currencies, then sets IsRender so the
 * view can display. Handlers set flags that open a points-history panel or a customer editor for
 * one customer, or fetch an invoice by barcode into InvoiceBase64 before opening a dialog. Two
 * ReloadList overloads refresh the grid after changes, either merging supplied customers or
 * refetching them all, and both sort by descending Id.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{

    [Authorize()]
    public partial class Customers
    {
        [Parameter]
        public string Module { get; set; } = String.Empty;

        [Parameter]
        public string ScreenCode { get; set; } = "DBRHB";

        [Inject]
        public IDictionaryService? dictionaryService { get; set; }

        [Inject] public LanguageHelper _languageHelper { get; set; }
        public string DialogBoxMesage { get; set; } = string.Empty;
        public string Barcode { get; set; } = string.Empty;
        [Inject] public PosCustomersService posCustomersService { get; set; }
        [Inject] public ConcilReportService concilReportService { get; set; }
        [Inject] public IToastService toastService { get; set; }

        [Inject] public PosInvoiceLookupService posInvoiceLookupService { get; set; }

        public string InvoiceBase64 { get; set; } = string.Empty;
        public string DialogContent { get; set; } = string.Empty;
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        public int pageSize { get; set; } = 100;
        public int HistoryPageSize { get; set; } = 20;
        public bool ShowDialogBox { get; set; }
        public bool ShowProgressBox { get; set; }

        public bool IsRender { get; set; }


        public bool ShowAddNew { get; set; }

        public bool ShowPtsHistory { get; set; }

        public List<PosCustomerView> CustomersList { get; set; } = new List<PosCustomerView>();

        public SfGrid<PosCustomerView> CustomersGrid { get; set; } = new SfGrid<PosCustomerView>();

        public PosCustomerView SelectedCustomer { get; set; } = new PosCustomerView();

        public int SelectedCustomerId { get; set; }

        public bool ShowCustomerEdit { get; set; }

        public CompanyCurrencyView CurrencyFormat { get; set; } = new CompanyCurrencyView();
        public Dictionary<short, CompanyCurrencyView> ProfileCurrencies { get; set; } = new Dictionary<short, CompanyCurrencyView>();

        protected override async Task OnInitializedAsync()
        {
            // The loads run one after another, and IsRender becomes true only after all four
            // succeed; if any await throws, IsRender stays false.
            CurrencyFormat = await concilReportService.GetCompanyCurrrency();
            // Later lookups use English text as keys into this dictionary, and GetValueOrDefault
            // returns null for a key that is missing.
            this.langDictionary = await dictionaryService!.GetDictionary(1332);
            CustomersList = (await posCustomersService.GetCustomers()).ToList();
            this.ProfileCurrencies = await concilReportService.GetProfileCurrencies();
            IsRender = true;
        }

        /// <summary>
        /// Only stores the customer and raises the flag; the panel reads SelectedCustomer when it
        /// is shown.
        /// </summary>
        public void openPtsHistory(PosCustomerView CustomerInfo)
        {
            SelectedCustomer = CustomerInfo;
            ShowPtsHistory = true;
        }

        SfDialog? Dialog;

        /// <summary>
        /// The Barcode parameter hides the Barcode property, so the property is neither read nor
        /// changed here.
        /// </summary>
        public async Task GetA4Invoice(string Barcode)
        {
            try
            {
                this.ShowProgressBox = true;
                DialogContent = this.langDictionary!.GetValueOrDefault("Loading Invoice.. Just a moment");
                // CheckBarcode must finish before GetInvoice runs; if either call throws, the
                // catch only hides the progress box, so the dialog is never opened.
                await posInvoiceLookupService.CheckBarcode(Barcode).ConfigureAwait(true);
                DialogContent = this.langDictionary!.GetValueOrDefault("Loading Invoice.. Please wait!");
                InvoiceBase64 = await posInvoiceLookupService.GetInvoice(Barcode).ConfigureAwait(true);
                this.ShowProgressBox = false;
                // The dialog opens only after the progress box is hidden and InvoiceBase64 holds
                // the fetched invoice.
                await this.Dialog!.ShowAsync();
            }
            catch (Exception)
            {
                this.ShowProgressBox = false;
            }
        }

        /// <summary>
        /// A null or empty argument skips the merge but still re-sorts and refreshes the grid.
        /// </summary>
        public async Task ReloadList(IEnumerable<PosCustomerView> CustomerViewModels)
        {
            if (this.CustomersList == null) this.CustomersList = new List<PosCustomerView>();
            if (CustomerViewModels != null && CustomerViewModels.Any())
            {
                // A warning and early return happen only when every incoming Id is already listed.
                // If some are new, all incoming items are added: with Ids {1,2} and incoming
                // {2,3}, the list becomes {1,2,2,3}.
                if (CustomerViewModels.All(vm => CustomersList.Any(customer => vm.Id == customer.Id)))
                {
                    this.toastService.ShowWarning(this.langDictionary!.GetValueOrDefault("Customer Details Are Already Present")!);
                    return;
                }
                CustomersList.AddRange(CustomerViewModels);
            }

            // Highest Id first, so {1,5,3} becomes {5,3,1}.
            CustomersList = CustomersList.OrderByDescending(v => v.Id).ToList();
            await CustomersGrid.Refresh();
            // InvokeAsync runs StateHasChanged on the component's renderer context, so this works
            // when called from a child callback.
            await InvokeAsync(StateHasChanged);
        }

        public async Task ReloadList(PosCustomerMinimalView CustomerMinimalViewModel)
        {
            // Replaces the whole list with a fresh fetch rather than merging the argument.
            CustomersList = (await posCustomersService.GetCustomers()).ToList();
            if (CustomersList == null) CustomersList = new List<PosCustomerView>();
            CustomersList = CustomersList.OrderByDescending(v => v.Id).ToList();
            await CustomersGrid.Refresh();
            await CustomersGrid.Refresh();
            await InvokeAsync(StateHasChanged);
        }

        public void EditCustomer(int CustomerId)
        {
            SelectedCustomerId = CustomerId;
            ShowCustomerEdit = true;
        }
    }
}
