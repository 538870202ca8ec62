/*
 * Backs a Blazor dialog that adds or edits one chart-of-accounts entry. After the first render it
 * loads the currency and account-type lists. The parent sets DialoagParameters and then calls
 * OpenDialog, which either loads the existing account or builds a new one with the company's main
 * currency. OkClick saves the account and turns the result into an AccountsTree node. It then
 * shows a toast and passes the node to UpdateTreeList so the parent can refresh its tree.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    public partial class AccountsEditComp : ComponentBase
    {
        [Inject] private IToastService ToastService { get; set; } = null!;
        [Inject] private SharedAuthService? SharedAuthService { get; set; }
        [Inject] internal IChartOfAccountsService ChartOfAccountsService { get; set; } = null!;
        [Inject] LanguageHelper _languageHelper { get; set; } = null!;
        [Inject] public IToastService toastService { get; set; }

        [Parameter]
        public Dictionary<string, string> CPDictionary { get; set; } = new Dictionary<string, string>();

        [Parameter]
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();

        [Parameter]
        public List<AccountsTree> AccountList { get; set; } = new List<AccountsTree>();

        [CascadingParameter]
        public Error Error { get; set; } = new Error();
        public string ToastContent { get; set; } = string.Empty;
        internal AccountChartDto AccountToEdit { get; set; } = new AccountChartDto();
        internal List<Currencies> Currencies { get; set; } = new List<Currencies>();
        internal List<AccountTypesView> AccountTypesViewModel { get; set; } = new List<AccountTypesView>();
        /// <summary>
        /// Must be assigned by the parent before OpenDialog or OkClick, since both read it without
        /// a null check.
        /// </summary>
        internal DialoagParams DialoagParameters { get; set; } = null!;
        internal SfToast SuccessToast = null!;
        internal SfToast ErrorToast = null!;
        internal SfToast WarningToast = null!;
        private SfDialog? EditAccountDialog;
        /// <summary>
        /// Set only in add mode by OpenDialog; SaveAsync reuses these two values to reset the form
        /// after every save.
        /// </summary>
        private int currencyId;
        private decimal curencyRate;
        [Inject] internal ICurrencyService CurrencyService { get; set; } = null!;
        [Parameter]
        public EventCallback<AccountsTree> UpdateTreeList { get; set; }
        internal string AccountTypeCss { get; set; } = null!;
        [Inject] internal IAccountTypesService AccountTypesService { get; set; } = null!;
        [Parameter]
        public bool EnableACCType { get; set; } 
        public string displaytype { get; set; } = "TypeName";
        /// <summary>
        /// For add mode it carries the placement (parent, root, debit side) copied onto the new
        /// account; for edit mode it carries the Id to load.
        /// </summary>
        internal class DialoagParams
        {
            internal int Id { get; set; }
            internal int? ParentId { get; set; }
            internal string ParentCode { get; set; } = null!;
            internal byte? RootAccountId { get; set; }
            internal bool IsDebitAccount { get; set; }
            internal bool IsEditMode { get; set; }
            internal string HeaderText { get; set; } = null!;
            internal string SaveTitle { get; set; } = string.Empty;
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Loading only on the first render keeps later re-renders from fetching the lists
            // again.
            if (firstRender)
            {
                await PoubulateDataAsync();
            }

        }

        private async Task PoubulateDataAsync()
        {
            try
            {
                var currencyList = await CurrencyService.GetCurrencies();
                Currencies = currencyList.ToList();
                AccountTypesViewModel = (await AccountTypesService.GetAccountTypes()).ToList();
                // displaytype names the account-type field shown as text, so Arabic users see
                // TypeName2 instead of TypeName.
                if (_languageHelper.LangCode == "ar")
                {
                    displaytype = "TypeName2"; 
                }
            }
            catch (Exception e)
            {

                // Load failures go to the cascaded Error handler, which is given the layout
                // direction.
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        internal async Task OpenDialog()
        {
            if (DialoagParameters.IsEditMode)
            {
                DialoagParameters.SaveTitle = CPDictionary["Save"];
                // Edit mode replaces the form with a fresh copy of the stored account fetched by
                // Id.
                AccountToEdit = await ChartOfAccountsService.GetChartOfAccount(DialoagParameters.Id);
            }
            else // in case we are not in edit mode
            {
                DialoagParameters.SaveTitle = CPDictionary["Add"];
                // Falls back to currency 1 when there is no auth service. If the chosen currency
                // is not in Currencies, for example Id 3 with only 1 and 2 loaded, the rate falls
                // back to 1.
                currencyId = SharedAuthService?.ActiveCompany.MainCurrencyId ?? 1;
                curencyRate = Currencies.FirstOrDefault(x => x.Id == currencyId)?.Rate ?? 1;
                AccountToEdit = new AccountChartDto { CurrencyId = currencyId, CurrencyRate = curencyRate };
            }
            await EditAccountDialog!.ShowAsync();
        }

        internal async Task CancelClick()
        {
            await EditAccountDialog!.HideAsync();
        }

        internal async Task OkClick() => await SaveAsync();

        private AccountsTree AccountItem { get; set; } = new AccountsTree();
        private async Task SaveAsync()
        {
            try
            {
                AccountChartDto? result;
                // Duplicate checks run only when adding; edits are sent without them.
                if (!DialoagParameters.IsEditMode)
                {
                    if (AccountList.Any(x => x.AccountCode == AccountToEdit?.AccountCode))
                    {
                        // A matching code throws only when the new code is not null, so an empty
                        // code never counts as a duplicate.
                        if (AccountToEdit?.AccountCode != null)
                        {
                            throw new ApplicationException(CPDictionary["Code already exists"]);
                        }
                    }
                
                    // Names are compared case-insensitively, so "Cash" is rejected when "cash"
                    // already exists. If the dictionary lacks the key, the English fallback text
                    // is used.
                    if (AccountList.Any(x => x.AccountName.ToLower() == AccountToEdit?.AccountName.ToLower()))
                    {
                        throw new ApplicationException(CPDictionary.FirstOrDefault(r => r.Key == "Name already Exist").Value ?? "Name aleady Exist");
                    }
                    AccountToEdit!.ParentId = DialoagParameters.ParentId;
                    AccountToEdit!.ParentCode = DialoagParameters.ParentCode;
                    AccountToEdit!.RootAccountId = DialoagParameters.RootAccountId;
                    AccountToEdit!.IsDebitAccount = DialoagParameters.IsDebitAccount;
                    result = await ChartOfAccountsService.AddAccount(AccountToEdit!);
                    // Unlike edit mode, the dialog is not hidden here, so it stays open with the
                    // reset form.
                    ToastContent = CPDictionary["Account Added Successfully!!"];
                }
                else
                {
                    result = await ChartOfAccountsService.UpdateAccount(AccountToEdit!);
                    await EditAccountDialog!.HideAsync();
                    ToastContent = CPDictionary["Account Saved Successfully!!"];
                }
                // The form is cleared but keeps the currency remembered from the last add-mode
                // OpenDialog.
                AccountToEdit = new AccountChartDto { CurrencyId = currencyId, CurrencyRate = curencyRate };
                // Only the fields the tree shows are copied from the saved account that the
                // service returns.
                AccountItem = new AccountsTree()
                {
                    Id = result.Id,
                    IsGroup = result.IsGroup,
                    ParentId = result.ParentId,
                    AccountCode = result.AccountCode,
                    AccountName = result.AccountName,
                    CodeAndName = result.CodeAndName,
                    Remarks = result.Remarks,
                    HasTransaction = result.HasTransaction
                };
               
                ToastService.ShowSuccess(ToastContent);
                // Raised after the toast, with the new or updated node, so the parent can insert
                // or replace it in its tree.
                await UpdateTreeList.InvokeAsync(AccountItem);
            }
            catch (ApplicationException ex)
            {
                // ApplicationException carries the validation messages thrown above. It is shown
                // as a warning and the dialog keeps its current values.
                ToastService.ShowWarning(ex.Message); // Error Exist
            }
            catch (Exception e)
            {
                // Any other failure goes to the cascaded Error handler instead of a toast.
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        public void SetCurrencyRate(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EldeLin.Blazor.Shared.ViewModels.Accounting.Currencies> args)
        {
            // Copies the selected currency's stored rate into the form whenever the currency
            // dropdown changes.
            AccountToEdit.CurrencyRate = args.ItemData.Rate;
        }

        internal void IsGroupChanged(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            // A checked box hides the account-type field with a CSS class; an unchecked or null
            // value shows it again.
            if ((bool?)args.Value == true)
            {
                AccountTypeCss = "e-custom-hide";
            }
            else
            {
                AccountTypeCss = "";
            }

        }
        internal string AccountStatus
        {
            // The label is derived from IsActive on each read; the dictionary indexer throws if
            // the "Active" or "Blocked" key is missing.
            get => AccountToEdit.IsActive ? CPDictionary["Active"]??"" : CPDictionary["Blocked"]??"";
            set { }
        }
        internal void ValueChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<Boolean> args)
        {
            AccountStatus = args.Checked ? "Active" : "Blocked";
        }
    }
}
