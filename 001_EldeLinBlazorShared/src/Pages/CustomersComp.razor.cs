/*
 * Fetches the user's permissions for screen SCUS and the page dictionary, builds the grid toolbar
 * from them, and keeps Customers filled with the service's list narrowed by SearchString. Every
 * change, whether a search input, a grid delete, or a save or update reported by the dialog,
 * fetches the full list again and filters it on the client. Adding and editing are handed to
 * CustomerDialog through its Open method. Deletes run in the grid's ActionBegin and are cancelled
 * in the grid if the service call fails.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// The customer list that the accounting (CallerId 1), inventory (2) and sales pages share:
    /// search, add and edit through AddCustomerDialog, delete from the grid.
    /// </summary>
    public partial class CustomersComp : ComponentBase
    {
        [CascadingParameter] public Error Error { get; set; } = new();
        [Parameter] public int CallerId { get; set; } = 1;

        [Inject] public ICustomerService CustomerService { get; set; }
        [Inject] public IAuthService authService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        public SfGrid<CustomerDto> CustomersGrid { get; set; }
        public AddCustomerDialog CustomerDialog { get; set; }
        public List<CustomerDto> Customers { get; set; } = new();
        public Dictionary<string, string> CDictionary { get; set; } = new();
        public Dictionary<string, string> Perms { get; set; } = new();
        public List<object> Toolbar { get; set; } = new();
        public bool Render { get; set; }
        public string SearchString { get; set; } = string.Empty;

        /// <summary>
        /// The module home the breadcrumb leads back to.
        /// </summary>
        public string HomeLink => CallerId == 2 ? "/INV" : CallerId == 1 ? "/ACC" : "/SAL";

        protected override async Task OnInitializedAsync()
        {
            try
            {
                Perms = await authService.GetUserScreenPerms("SCUS");
                CDictionary = await DictionaryService.GetDictionary(19);
                // The Add button appears only with the ADD permission. The toolbar is built once
                // here and never re-checked.
                if (Perms.ContainsKey("ADD"))
                {
                    Toolbar.Add(new ItemModel { Id = "Add", Text = CDictionary.GetValueOrDefault("Add"), PrefixIcon = "e-add" });
                }
                await LoadCustomers();
                // Render turns true only after permissions, the dictionary and the customers have
                // all loaded. On any failure it stays false.
                Render = true;
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        public async Task LoadCustomers()
        {
            var all = await CustomerService.GetCustomers();
            // Each call fetches the whole list. A blank or whitespace-only SearchString keeps
            // every customer, and any other value keeps those matching in name, code, phone or
            // email.
            Customers = string.IsNullOrWhiteSpace(SearchString)
                ? all.ToList()
                : all.Where(c => Contains(c.CustomerName) || Contains(c.CustomerCode) || Contains(c.Phone) || Contains(c.Email)).ToList();

            // Null fields never match. The comparison ignores case, so the search "ab" matches the
            // name "ABC".
            bool Contains(string text) => text?.Contains(SearchString, StringComparison.OrdinalIgnoreCase) == true;
        }

        public async Task OnSearch(InputEventArgs args)
        {
            SearchString = args.Value;
            await LoadCustomers();
        }

        public async Task ToolbarClickHandler(ClickEventArgs args)
        {
            if (args.Item.Id == "Add")
            {
                // Id 0 opens an empty form. The third argument is true only on this add path and
                // false on both edit paths.
                await CustomerDialog.Open(0, true, true);
            }
        }

        public async Task OnRecordDoubleClick(RecordDoubleClickEventArgs<CustomerDto> args)
        {
            // A double-click passes the EDIT permission as the second argument, while the Edit
            // command column always passes true.
            await CustomerDialog.Open(args.RowData.Id, Perms.ContainsKey("EDIT"), false);
        }

        public async Task CommandClickedHandler(CommandClickEventArgs<CustomerDto> args)
        {
            // Only the command column whose title is exactly "Edit" is handled here.
            if (args.CommandColumn.Title == "Edit")
            {
                await CustomerDialog.Open(args.RowData.Id, true, false);
            }
        }

        public async Task ActionBeginHandler(ActionEventArgs<CustomerDto> args)
        {
            try
            {
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    // The service delete runs before the grid completes its own delete, and the
                    // list is then reloaded from the service.
                    await CustomerService.DeleteCustomer(args.Data.Id);
                    ToastService.ShowSuccess(CDictionary.GetValueOrDefault("Customer deleted successfully"));
                    await LoadCustomers();
                }
            }
            catch (Exception e)
            {
                // Cancelling the grid action keeps the row on screen when the service call or the
                // reload fails.
                args.Cancel = true;
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// The saved customer is ignored. The list is simply fetched again and re-filtered by the
        /// current search.
        /// </summary>
        public async Task CustomerSaved(CustomerDto customer)
        {
            await LoadCustomers();
        }

        /// <summary>
        /// The currency flag is ignored as well, and the handler only reloads.
        /// </summary>
        public async Task CustomerUpdated(bool currencyChanged)
        {
            await LoadCustomers();
        }
    }
}
