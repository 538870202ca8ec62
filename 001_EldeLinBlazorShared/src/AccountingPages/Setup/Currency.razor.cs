/*
 * Backs the currency setup page. On start it loads the user's permissions for this screen, the
 * translated strings, the currency list and the active company's main currency, then builds the
 * grid toolbar. Grid saves go straight to the currency service. Grid deletes are cancelled and
 * sent through a confirmation modal instead, and Confirmdelete checks for transactions before it
 * deletes and reloads the list. ActionBeginHandler stores the row in DataToDelete for
 * Confirmdelete to use, so that value must be set before the modal is shown.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;

using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    public class CurrencyBase : ComponentBase
    {
        internal const string BodyPropertyName = "Body";
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public ICurrencyService CurrencyService { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [Parameter]
        public RenderFragment Body { get; set; }
        public IEnumerable<Currencies> CurrencyViewModel { get; set; }

        public SfGrid<Currencies> CurrencyGrid { get; set; }
        public bool IsVisible { get; set; }
        public Dictionary<string, string> CDictionary { get; set; }
        public Dictionary<string, string> Perms { get; set; }//object containts permissions list from server
        [Inject] public IDictionaryService DictionaryService { get; set; }
        [Inject] public IAuthService authService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        public bool SpinnerVisible { get; set; } = true;
        public bool Cdic { get; set; }

        /// <summary>
        /// Passes the typed text to the grid's own search on every input. Nothing here trims or
        /// debounces it.
        /// </summary>
        public async void OnInput(InputEventArgs args)
        {
            await CurrencyGrid.SearchAsync(args.Value);
        }

        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        /// <summary>
        /// Screen code sent to the server to fetch this page's permissions for Perms.
        /// </summary>
        public string screencode { get; set; } = "ACURR";
        [Inject]
        public AuthProvider.SharedAuthService SharedAuthService { get; set; }
        public byte? MainCurrencyId { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // If any awaited call throws, the remaining steps are skipped: SpinnerVisible
                // stays true, Cdic stays false and the message only goes to the console.
                Perms = await authService.GetUserScreenPerms(screencode);
                CDictionary = await DictionaryService.GetDictionary((int)Enums.Dictionary.Currency);
                CurrencyViewModel = await CurrencyService.GetCurrencies();
                // The column chooser is always in the toolbar. "Add" is appended only when the
                // permissions dictionary contains the key "ADD".
                ToolbarAdd = new() { "ColumnChooser" };
                MainCurrencyId = SharedAuthService.ActiveCompany.MainCurrencyId;
                if (Perms.ContainsKey("ADD"))
                {
                    ToolbarAdd.Add("Add");
                }
                SpinnerVisible = false;
                Cdic = true;
            }
            catch (Exception E)
            {
                Console.WriteLine(E.Message);
            }
        }

        public List<string> ToolbarAdd { get; set; }

        public async Task ActionBeginHandler(ActionEventArgs<Currencies> Args)
        {
            try
            {
                if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
                {
                    if (Args.Action == "Add")
                    {
                        // Replaces the row's data with the object that AddCurrency returns, so the
                        // grid holds the service's result rather than what was typed.
                        Args.Data = await CurrencyService.AddCurrency(Args.Data);
                        toastService.ShowSuccess(CDictionary["New Currency has been Added successfully"]);
                    }
                    else
                    {
                        // For edits, the list is fetched again, and the row at Args.RowIndex is
                        // replaced before the grid is redrawn.
                        await CurrencyService.UpdateCurrency(Args.Data);
                        CurrencyViewModel = await CurrencyService.GetCurrencies();
                        await CurrencyGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        await CurrencyGrid.Refresh();
                        // Messages are read with the dictionary indexer, so a key missing from
                        // CDictionary throws, and the catch below passes that exception to
                        // Error.ProcessError.
                        toastService.ShowSuccess(CDictionary["Selected Currency Updated successfully"]);
                    }
                }
                else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    // The grid's own delete is cancelled, so the row stays until Confirmdelete
                    // runs with the user's answer.
                    Args.Cancel = true;
                    DataToDelete = Args.Data;
                    DeleteConfirmation.Show();
                }
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        public Currencies DataToDelete { get; set; }
        /// <summary>
        /// Receives the modal's answer. When it is false, nothing happens. When it is true, the
        /// transaction check runs first, and a currency with transactions only gets a warning and
        /// no delete call. If DeleteCurrency returns false, no toast appears, but the modal still
        /// closes and the list is still reloaded.
        /// </summary>
        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                if (deletConfirmed)
                {
                    if (await CurrencyService.CurrencyHasTransactions(DataToDelete.Id))
                    {
                        toastService.ShowWarning(CDictionary["Currency cannot be deleted as it has transaction"]);
                    }
                    else if (await CurrencyService.DeleteCurrency(DataToDelete.Id))
                    {
                        toastService.ShowSuccess(CDictionary["One Currency has been Deleted successfully"]);
                    }
                    DeleteConfirmation.close();
                    CurrencyViewModel = await CurrencyService.GetCurrencies();
                }
            }
            catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); }
        }
    }
    
}
