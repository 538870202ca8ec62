/*
 * Runs a page that manages banks and their accounts in two Syncfusion grids. On start-up it loads
 * banks, bank accounts, currencies, accounts and account types from the injected services, picks
 * the account-type field for the layout direction, and builds the toolbars from the caller's
 * permissions. The grid action-begin handlers catch save and delete requests, call the matching
 * service, reload the whole bank or account list and show a toast. Toast text comes from
 * CDictionary. The lists, SaveButtonText and validationpassed are shared state: the header,
 * validation and handler methods read and overwrite them. Exceptions go to the cascading Error
 * component.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Threading.Tasks;
using EldeLin.Application.Shared.Extensions;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
    public class BanksBase: ComponentBase
    {
        #region Parameters
        public int screenid { get; set; } = 66;

        /// <summary>
        /// Used by both handlers' catch blocks, with the current layout direction.
        /// </summary>
        [CascadingParameter]
        public Error Error { get; set; } = new Error();

        public List<BankDto> BankDtos { get; set; } = new List<BankDto>();
        public List<BankAccDto> BankAccDtos { get; set; } = new List<BankAccDto>();
        public IEnumerable<Currencies>? currencies { get; set; }
        public IEnumerable<ReceivablePayableDto>? Accounts { get; set; }
        public IEnumerable<BankAccountsTypeDto>? BankAccountsTypeDtos { get; set; }
        /// <summary>
        /// Both header-text methods overwrite this, so it holds whatever the last header computed.
        /// </summary>
        public string SaveButtonText { get; set; } = string.Empty;
        public SfGrid<BankDto>? BankGrid { get; set; }
        public SfGrid<BankAccDto>? BankAccGrid { get; set; }
        /// <summary>
        /// Both toolbars start empty and get an "Add" entry only in OnInitializedAsync, when Perms
        /// has an ADD key.
        /// </summary>
        public List<string>? ToolbarAdd { get; set; } = new List<string>();
        public List<string>? ToolbarBankAcc { get; set; } = new List<string>();
        /// <summary>
        /// Every message goes through this dictionary; its indexer throws KeyNotFoundException when
        /// a key is absent.
        /// </summary>
        [Parameter] public Dictionary<string, string>? CDictionary { get; set; }
        [Parameter] public bool rendbank { get; set; }
        [Parameter] public Dictionary<string, string>? Perms { get; set; }
        [Parameter] public Dictionary<string, string>? TPerms { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IBankService BankService { get; set; }
        [Inject] public IBankAccService BankAccService { get; set; }
        [Inject] public ICurrencyService CurrencyService { get; set; }
        [Inject] public IChartOfAccountsService AccountsService { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IAuthService authService { get; set; }

        /// <summary>
        /// validateBank resets this to true and then clears it on any failed rule; BankBeginHandler
        /// reads it right after.
        /// </summary>
        public bool validationpassed { get; set; } = true;

        #endregion

        public byte companyId { get; set; }
        public short id { get; set; }
        public bool ShowTransferDialog { get; set; }

        protected override async Task OnInitializedAsync()
        {

            // Each load is awaited in turn, so a failing service stops the rest of initialisation.
            TPerms = await authService.GetUserScreenPerms("BFT");
            BankDtos = (await BankService.GetBanks()).ToList();
            BankAccDtos = (await BankAccService.GetBankAccounts()).ToList();
            currencies = await CurrencyService.GetCurrencies();
            Accounts = (await AccountsService.GetAccountsByType(2)).ToList();
            BankAccountsTypeDtos = (await BankAccService.GetBankAccountsTypes()).ToList();
            // Needs only _languageHelper, so it does not depend on the loads above.
            SetTypeLang();
            #region permissions
            TPerms.ContainsKey("VIEW");
            if (Perms.ContainsKey("ADD"))
            {
                ToolbarAdd.Add("Add");
                ToolbarBankAcc.Add("Add");
            }
            #endregion

            // Set only after every load and toolbar step above has completed.
            rendbank = true;
        }

        public async Task Cancel()
        {
            await this.BankGrid.CloseEditAsync();
        }

        public async Task Save()
        {
            // Ending the edit makes the grid raise its save action, which BankBeginHandler
            // intercepts.
            await this.BankGrid.EndEditAsync();
        }

        public async Task CancelAcc()
        {
            await BankAccGrid.CloseEditAsync();
        }

        public async Task SaveAcc()
        {
            await BankAccGrid.EndEditAsync();
        }

        /// <summary>
        /// An Id of 0 marks an unsaved bank; for example Id 0 gives the "Add New Bank" text, while
        /// Id 5 named X gives the "Edit" text followed by " X".
        /// </summary>
        public string GetHeaderText(BankDto BankDto)
        {
            if (BankDto.Id == 0)
            {
                SaveButtonText = CDictionary["Add"];
                return CDictionary["Add New Bank"];
            }
            else
            {
                SaveButtonText = CDictionary["Update"];
                return CDictionary["Edit"] + " " + BankDto.BankName;
            }
        }

        /// <summary>
        /// Same rule as GetHeaderText, but a new account's header ends with the given bank name.
        /// </summary>
        public string GetHeaderAccText(BankAccDto BankAccDto,string Bank)
        {
            if (BankAccDto.Id == 0)
            {
                SaveButtonText = CDictionary["Add"];
                return CDictionary["Add New Bank Account in"] + " " + Bank;
            }
            else
            {
                SaveButtonText = CDictionary["Update"];
                return CDictionary["Edit"] + " " + BankAccDto.BankAccName;
            }
        }

        #region Bank
        public void ToolbarClickHandler(ClickEventArgs args)
        {
            // Matches either the English label or the Arabic one, so the button works in both
            // layouts; any other item does nothing.
            if (args.Item.Text == "Transfer" || args.Item.Text == "تحويل مصرفي")
            {
                // Navigates in place without a full reload and adds a history entry rather than
                // replacing the current one.
                NavigationManager.NavigateTo("BankTransfers", false, false);
            }
        }
        #endregion
        /// <summary>
        /// Scans the in-memory account list and stops at the first match; it only sees accounts
        /// from the last load, and an empty list gives false.
        /// </summary>
        public bool BankHasAcc(short BankId)
        {
            foreach (BankAccDto B in BankAccDtos)
            {
                if (B.BankId == BankId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every rule is checked, so one save can show several warnings at once.
        /// </summary>
        public void validateBank(BankDto bank)
        {
            validationpassed = true;
            // For a null field the null-conditional Count() yields null, which is never greater
            // than the limit, so null passes; a 101-character address fails.
            if (bank.Address?.Count() > 100 && bank.Address != null)
            {
                toastService.ShowWarning(CDictionary["Address Should not exceeds 100 characters!"]);
                validationpassed = false;
            }
            if (bank.BankName.IsNullOrEmpty())
            {
                toastService.ShowWarning(CDictionary["Bank name Should not be null"]);
                validationpassed = false;
            }
            // Limit is 11 characters: an 11-character value passes and a 12-character one fails.
            if (bank.Bic?.Count() > 11 && bank.Bic != null)
            {
                toastService.ShowWarning(CDictionary["BIC Should not exceeds 11 characters!"]);
                validationpassed = false;
            }
            if (bank.Phone?.Count() > 15 && bank.Phone != null)
            {
                toastService.ShowWarning(CDictionary["Phone Should not exceeds 15 characters!"]);
                validationpassed = false;
            }
            if (bank.Email?.Count() > 50 && bank.Email != null)
            {
                toastService.ShowWarning(CDictionary["Email Should not exceeds 50 characters!"]);
                validationpassed = false;
            }
        }

        /// <summary>
        /// The handler is async void, so the grid continues as soon as the first incomplete await
        /// is reached.
        /// </summary>
        public async void BankBeginHandler(ActionEventArgs<BankDto> args)
        {

            try
            {
                if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    validateBank(args.Data);
                    // Set before any await so the grid sees it at once; the grid's own save never
                    // runs, and the record is stored only through the service. When validation
                    // fails, nothing closes the edit form.
                    args.Cancel = true;
                    if (validationpassed)
                    {
                        validationpassed = true;
                        // The grid's action string tells a new record from an edit.
                        if (args.Action == "Add")
                        {
                            await this.BankService.AddBank(args.Data);
                            // The full list is reloaded from the service instead of patching the
                            // local copy.
                            BankDtos = (await BankService.GetBanks()).ToList();
                            await BankGrid.AddRecordAsync();
                            toastService.ShowSuccess(CDictionary["Bank Saved Successfully!"]);
                            await this.Cancel();

                        }

                        else
                        {
                            await this.BankService.UpdateBank(args.Data);
                            BankDtos = (await BankService.GetBanks()).ToList();
                            await this.BankGrid.UpdateRowAsync(args.RowIndex, args.Data);
                            toastService.ShowSuccess(CDictionary["Bank Saved Successfully!"]);
                            await this.Cancel();

                        }
                    }
                }
                if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // Deletion is refused while any loaded account still points at this bank.
                    if (BankHasAcc(args.Data.Id))
                    {
                        args.Cancel = true;
                        toastService.ShowInfo(CDictionary["Can not delete this bank because it is associated with bank accounts"]);
                    }
                    else
                    {
                        // Here the grid's own delete is not cancelled, so it proceeds alongside
                        // the service call.
                        var success = await BankService.DeleteBank(args.Data.Id);
                        if (success)
                        {
                            BankDtos = (await BankService.GetBanks()).ToList();
                            toastService.ShowSuccess(CDictionary["Bank deleted Successfully!"]);
                        }
                        else
                        {
                            // When the key is missing, FirstOrDefault returns a default pair with
                            // a null Value, so the key text itself is shown.
                            toastService.ShowError(CDictionary.FirstOrDefault(r => r.Key == "Bank Cant deleted").Value ?? "Bank Cant deleted");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// BankId comes from the caller and is written into new accounts so they belong to that
        /// bank. Unlike banks, no field validation runs, and the grid's save is not cancelled.
        /// </summary>
        public async void BankAccBeginHandler(ActionEventArgs<BankAccDto> args, short BankId)
        {
            try
            {
                if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    if (args.Action == "Add")
                    {
                        args.Data.BankId = BankId;
                        await this.BankAccService.AddBankAccount(args.Data);
                        BankAccDtos = (await BankAccService.GetBankAccounts()).ToList();
                        await this.BankAccGrid.AddRecordAsync();
                        toastService.ShowSuccess(CDictionary["Bank Account Saved Successfully!"]);
                    }

                    else
                    {
                        await BankAccService.UpdateBankAccount(args.Data);
                        BankAccDtos = (await BankAccService.GetBankAccounts()).ToList();
                        await this.BankAccGrid.UpdateRowAsync(args.RowIndex, args.Data);
                        toastService.ShowSuccess(CDictionary["Bank Account Saved Successfully!"]);
                    }
                }
                if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // An account marked as having a transaction cannot be deleted.
                    if (args.Data.HasTransaction == true)
                    {
                        args.Cancel = true;
                        toastService.ShowInfo(CDictionary["Can not delete this bank account because it is associated with a transaction"]);
                    }
                    else
                    {
                        // The grid's own delete is cancelled; the row goes when the reloaded
                        // list is rendered.
                        args.Cancel = true;
                        var success = await BankAccService.DeleteBankAccount(args.Data.Id);
                        if (success)
                        {
                            BankAccDtos = (await BankAccService.GetBankAccounts()).ToList();
                            // Re-render first, then refresh the grid so it redraws from the
                            // reloaded list.
                            StateHasChanged();
                            await BankAccGrid.Refresh();
                            toastService.ShowSuccess(CDictionary["Bank Account deleted Successfully!"]);
                        }
                    }
                }
            }
            catch (ApplicationException ex)
            {
                // An ApplicationException's message is used as a dictionary key; GetValueOrDefault
                // gives null when the key is absent. This clause is checked before the general
                // one.
                toastService.ShowError(CDictionary.GetValueOrDefault(ex.Message));
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public async void OnInput(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            // Runs a grid search on every input event with the current text.
            await BankGrid.SearchAsync(args.Value);
        }

        public string AccType { get; set; } = string.Empty;
        /// <summary>
        /// Chooses "BankAccType2" for right-to-left layouts and "BankAccType" otherwise.
        /// </summary>
        public void SetTypeLang()
        {
            if (_languageHelper.IsRTL == true)
                AccType = "BankAccType2";
            else
                AccType = "BankAccType";
        }
    }
}
