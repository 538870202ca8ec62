/*
 * Shows suppliers in a grid and lets the user search, add, edit and delete them, with the Add
 * button and edit rights driven by the screen permissions loaded at start. Initialization fetches
 * permissions and labels, builds the toolbar, then loads the list. Every search, delete and save
 * refetches the whole list from the service and filters it in memory, so Suppliers always matches
 * the server plus the current SearchString. Add and edit go through SupplierDialog, which the
 * markup must bind before any handler that opens it runs.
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
    /// The supplier list that the accounting (CallerId 1), inventory (2) and purchase (3) pages
    /// share: search, add and edit through AddSupplierDialog, delete from the grid.
    /// </summary>
    public partial class SuppliersComp : ComponentBase
    {
        /// <summary>
        /// Falls back to a fresh Error instance, so the catch blocks still have something to call
        /// when no error handler is cascaded.
        /// </summary>
        [CascadingParameter] public Error Error { get; set; } = new();
        [Parameter] public int CallerId { get; set; } = 1;

        [Inject] public ISupplierService SupplierService { get; set; }
        [Inject] public IAuthService authService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        public SfGrid<SupplierDto> SuppliersGrid { get; set; }
        public AddSupplierDialog SupplierDialog { get; set; }
        public List<SupplierDto> Suppliers { get; set; } = new();
        public Dictionary<string, string> CDictionary { get; set; } = new();
        public Dictionary<string, string> Perms { get; set; } = new();
        public List<object> Toolbar { get; set; } = new();
        /// <summary>
        /// Stays false until permissions, labels and suppliers have all loaded without throwing.
        /// </summary>
        public bool Render { get; set; }
        public string SearchString { get; set; } = string.Empty;

        /// <summary>
        /// The module home the breadcrumb leads back to.
        /// </summary>
        public string HomeLink => CallerId == 2 ? "/INV" : CallerId == 3 ? "/PUR" : "/ACC";

        protected override async Task OnInitializedAsync()
        {
            try
            {
                Perms = await authService.GetUserScreenPerms("PSUP");
                CDictionary = await DictionaryService.GetDictionary(12);
                // The Add toolbar item exists only when the permission map holds an "ADD" key; its
                // value is not read.
                if (Perms.ContainsKey("ADD"))
                {
                    Toolbar.Add(new ItemModel { Id = "Add", Text = CDictionary.GetValueOrDefault("Add"), PrefixIcon = "e-add" });
                }
                await LoadSuppliers();
                Render = true;
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// The service is queried on every call, and the filtering happens here rather than on the
        /// server.
        /// </summary>
        public async Task LoadSuppliers()
        {
            var all = await SupplierService.GetSuppliers();
            // A blank or whitespace-only search shows every supplier.
            Suppliers = string.IsNullOrWhiteSpace(SearchString)
                ? all.ToList()
                : all.Where(s => Contains(s.SupplierName) || Contains(s.SupplierCode) || Contains(s.Phone) || Contains(s.Email)).ToList();

            // Matches case-insensitively anywhere in the field and treats a null field as no
            // match, so "ab" finds the name "Abc Trading" or an email containing "AB".
            bool Contains(string text) => text?.Contains(SearchString, StringComparison.OrdinalIgnoreCase) == true;
        }

        public async Task OnSearch(InputEventArgs args)
        {
            // Each input event replaces the term and refetches, so the grid follows the text as it
            // is typed.
            SearchString = args.Value;
            await LoadSuppliers();
        }

        public async Task ToolbarClickHandler(ClickEventArgs args)
        {
            if (args.Item.Id == "Add")
            {
                await SupplierDialog.Open(0, true);
            }
        }

        public async Task OnRecordDoubleClick(RecordDoubleClickEventArgs<SupplierDto> args)
        {
            // Double-click opens the dialog with editing allowed only when the permission map
            // holds "EDIT".
            await SupplierDialog.Open(args.RowData.Id, Perms.ContainsKey("EDIT"));
        }

        public async Task CommandClickedHandler(CommandClickEventArgs<SupplierDto> args)
        {
            if (args.CommandColumn.Title == "Edit")
            {
                await SupplierDialog.Open(args.RowData.Id, true);
            }
        }

        public async Task ActionBeginHandler(ActionEventArgs<SupplierDto> args)
        {
            try
            {
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    await SupplierService.DeleteSupplier(args.Data.Id);
                    ToastService.ShowSuccess(CDictionary.GetValueOrDefault("Supplier deleted successfully"));
                    await LoadSuppliers();
                }
            }
            catch (Exception e)
            {
                // Cancelling the grid action keeps the row on screen when the delete fails.
                args.Cancel = true;
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }

        public async Task SupplierSaved(SupplierDto supplier)
        {
            // Refetching instead of inserting the saved supplier keeps the current search filter
            // applied to it.
            await LoadSuppliers();
        }
    }
}
