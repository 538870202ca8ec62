/*
 * Code-behind for the chart-of-accounts page, which shows every account in a tree. On start it
 * loads the screen's translation dictionary, then the flat account list from the API.
 * `AccountList` is bound to the tree, and `TempList` keeps the last full load so search can filter
 * from it and restore it. Adding and editing go through the `AccountsEditComp` dialog, and
 * deleting runs `DeleteAccount`'s checks, then the confirmation modal, then `ConfirmDelete`. Drag
 * and drop moves an account under a new group parent through the service.
 */
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using EldeLin.Blazor.Shared.Enums;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/AccountChart")]
    public partial class AccountsTreeView
    {
        /// <summary>
        /// Date range and account for the ledger dialog; `ViewLedger` overwrites all three before
        /// showing it.
        /// </summary>
        [Parameter]
        public ReportParams ReportParameters { get; set; } = new ReportParams();
        private SfDialog LedgerDialog;
        [CascadingParameter]
        public Error Error { get; set; } = new();
        [Inject] private LanguageHelper _languageHelper { get; set; }
        [Inject]
        internal HttpClientHelper HttpClientHelper { get; set; }
        [Inject]
        private AuthProvider.SharedAuthService SharedAuthService { get; set; }
        [Inject]
        public IToastService Toasting { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        [Inject]
        internal IChartOfAccountsService ChartOfAccountsService { get; set; }
        /// <summary>
        /// Filled in `OnInitializedAsync`. Its indexer throws `KeyNotFoundException` for a missing
        /// key, while `TranslateTxt` returns null instead.
        /// </summary>
        public Dictionary<string, string> OPDictionary { get; set; }
        public string TranslateTxt(string Txt)
        {
            return OPDictionary.GetValueOrDefault(Txt);
        }
        /// <summary>
        /// Only its keys are read: the "EACT" key lets the edit dialog change the account type.
        /// </summary>
        public Dictionary<string, string> PermsDict { get; set; }
        public string ToastContent { get; set; } = string.Empty;
        public bool SpinnerVisible { get; set; }

        private AccountsEditComp DialogRef { get; set; }
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        /// <summary>
        /// True when the active company's language code, lowercased, equals the current language
        /// code; search then matches the primary code-and-name text.
        /// </summary>
        public bool CurrentLangISDefault { get; set; }
        public bool EnableACCType { get; set; }
        /// <summary>
        /// Also holds the delete target, because `DeleteAccount` writes the chosen id into it.
        /// </summary>
        public AccountsTree SelectedAccount { get; set; } = new();
        #region Drag and Drop
        /// <summary>
        /// Snapshot of the last full load and the same list object as `AccountList` at that moment;
        /// search reads from it and restores it when the box is cleared.
        /// </summary>
        private List<AccountsTree> TempList;
        /// <summary>
        /// Opens the dialog in create mode. Id 0 marks a new account, which takes the parent's id,
        /// code, root account and debit flag.
        /// </summary>
        private async Task AddChild(AccountsTree treeData)
        {
            DialogRef.DialoagParameters = new AccountsEditComp.DialoagParams
            {
                Id = 0,
                ParentId = treeData.Id,
                ParentCode = treeData.AccountCode,
                RootAccountId = treeData.RootAccountId,
                IsDebitAccount = treeData.IsDebitAccount,
                IsEditMode = false,
                HeaderText = OPDictionary["Add Account From"] + ": " + treeData.AccountName
            };
            EnableACCType = true;
            await DialogRef.OpenDialog();

        }
        /// <summary>
        /// Only the id and name are passed, so the dialog has to load the rest of the account
        /// itself.
        /// </summary>
        private async Task EditChild(int id, string accountName)
        {
            DialogRef.DialoagParameters = new AccountsEditComp.DialoagParams
            {
                Id = id,
                IsEditMode = true,
                HeaderText = OPDictionary["Edit Account"] + ": " + accountName
            };
            EnableACCType = PermsDict.ContainsKey("EACT");
            await DialogRef.OpenDialog();
        }
        /// <summary>
        /// Three checks run in order, and the first failure shows a toast and stops. Only when all
        /// three pass does the confirmation modal open; the actual delete happens in
        /// `ConfirmDelete`.
        /// </summary>
        private async void DeleteAccount(int id)
        {
            SelectedAccount.Id = id;
            try
            {
                // Check whether this node can be deleted
                var nodeToRemove = AccountsTreeRef.GetTreeData(SelectedAccount.Id.ToString()).ElementAt(0);
                // An account that is the parent of any account in the current list can't be
                // removed.
                if (AccountList.Any(a => a.ParentId == nodeToRemove.Id))
                {
                    // Outside right-to-left languages the message is the English literal;
                    // otherwise it is the dictionary's "DeleteFailure" entry.
                    ToastContent = !_languageHelper.IsRTL ? "Cannot delete this account because it is associated with a child component" : OPDictionary["DeleteFailure"];
                    Toasting.ShowInfo(ToastContent);
                    return;
                }
                if (nodeToRemove.HasTransaction)
                {
                    ToastContent = !_languageHelper.IsRTL ? "Cannot delete this account because it is associated with a transaction" : OPDictionary["DeleteFailure"];
                    Toasting.ShowInfo(ToastContent);
                    return;
                }

                // The server check comes last because it is the only one that needs a request.
                if ((await ChartOfAccountsService.CheckAccountInUse(nodeToRemove.Id)))
                {
                    ToastContent = !_languageHelper.IsRTL ? "Cannot delete this account because it is associated to another entity (Supplier, Customer, Service, Category .. etc)" : OPDictionary["DeleteFailure"];
                    Toasting.ShowInfo(ToastContent);
                    return;
                }
                DeleteConfirmation.Show();
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
        private async Task Delete()
        {
            try
            {
                // The tree node is fetched before the request so the same object can be removed
                // from `AccountList` afterwards.
                var nodeToRemove = AccountsTreeRef.GetTreeData(SelectedAccount.Id.ToString()).ElementAt(0);


                ToastContent = await DialogRef.ChartOfAccountsService.DeleteAccount(SelectedAccount.Id);
                // The account is removed from the local list only after the service call returns
                // without throwing.
                AccountList.Remove(nodeToRemove);
                Toasting.ShowSuccess(!_languageHelper.IsRTL ? ToastContent : "تم حذف الحساب بنجاح");
            }
            catch (HttpRequestException) { }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            if (deletConfirmed)
            {
                await Delete();
            }
        }
        private async Task ViewLedger(int AccountId)
        {


            // For example, opened on the 31st, the range starts on the 1st of the same 31-day
            // month and ends now.
            ReportParameters.DateFrom = DateTime.Now.AddDays(-30);
            ReportParameters.DateTo = DateTime.Now;
            ReportParameters.SearchAccount = AccountId;

            await LedgerDialog.ShowAsync();
        }



        public string DeleteMessage { get; set; } = "Are you sure you want to delete this account?";
        private AccountsTree PreviousSelectedAccount { get; set; } = new AccountsTree();


        /// <summary>
        /// After each selection `PreviousSelectedAccount` refers to the same object as
        /// `SelectedAccount`. The next selection therefore flips the old node's `Selected` from
        /// true to false before marking the new one.
        /// </summary>
        private void SelectNode(NodeSelectEventArgs args)
        {
            if (SelectedAccount != null)
            {
                PreviousSelectedAccount.Selected = !SelectedAccount.Selected;
            }
            // Throws if no account has the node's id.
            SelectedAccount = AccountList.Where(x => x.Id.ToString() == args.NodeData.Id).ToList().First();
            SelectedAccount.Selected = true;
            PreviousSelectedAccount = SelectedAccount;
            StateHasChanged();
        }

        /// <summary>
        /// Rejects unwanted drops in order. Setting `args.Cancel` keeps the tree from moving the
        /// node.
        /// </summary>
        private async Task AccDropped(DragAndDropEventArgs args)
        {
            try
            {
                Console.WriteLine(args.DropIndicator);
                // Cancel Dropping on the space under the tags
                if (args.DraggedNodeData.Id == args.DroppedNodeData.Id || args.DropIndicator == "e-drop-out")
                {
                    args.Cancel = true;
                    return;
                }
                // A drop between nodes is refused; only a drop onto a node reaches the reparenting
                // call.
                if (args.DropIndicator == "e-drop-next")
                {
                    args.Cancel = true;
                    Toasting.ShowWarning(TranslateTxt("To Succefully rearrange, please ensure the (+) icon is displayed"));
                    return;
                }
                // Accounts with no parent id are top-level and can't be moved.
                if (args.DraggedNodeData.ParentID.IsNullOrEmpty())
                {
                    args.Cancel = true;
                    Toasting.ShowWarning(TranslateTxt("Cannot Re-arrange The Main Accounts"));
                    return;
                }


                var AccToMove = AccountList.First(a => a.Id.ToString() == args.DraggedNodeData.Id);

                var NewParent = AccountList.First(a => a.Id.ToString() == args.DroppedNodeData.Id);
                if (!NewParent.IsGroup)
                {
                    args.Cancel = true;
                    Toasting.ShowWarning(TranslateTxt("Cannot Add Account under a parent that is not A Group"));
                    return;
                }
                // The server's returned account replaces the local one, so the success message
                // shows its updated code and name.
                AccToMove = await ChartOfAccountsService.ChangeAccountParent(AccToMove.Id, NewParent.Id);

                StateHasChanged();
                Toasting.ShowSuccess($"[{AccToMove.CodeAndName}] {TranslateTxt("was successfully moved under")} [{NewParent.CodeAndName}]");
            }
            catch (Exception)
            {
                // Any failure, including a service error, cancels the drop so the tree stays as it
                // was.
                args.Cancel = true;
            }
        }

        #endregion


        /// <summary>
        /// Working list that each search filters.
        /// </summary>
        private List<AccountsTree> AccountsDS = new List<AccountsTree>();
        public List<AccountsTree> AccountList = new List<AccountsTree>();
        private async Task<List<AccountsTree>> GetDataAsync()
        {
            return await HttpClientHelper.Get<List<AccountsTree>>("api/ChartOfAccounts/AccountsV3", true);

        }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                SpinnerVisible = true;
                // The dictionary is loaded first because `DeleteMessage` and later translations
                // read from it.
                OPDictionary = await DictionaryService.GetDictionary((int)LangScreen.AccChart);

                AccountList = await GetDataAsync();

                DeleteMessage = _languageHelper.IsRTL ? OPDictionary["DeletionMessage"] : DeleteMessage;
                await Task.Delay(1);
                SpinnerVisible = false;

                // With an empty load `TempList` stays null, and search falls back to an empty
                // list.
                if (AccountList.Any())
                {
                    TempList = AccountList;
                }
                CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;
            }
            catch (Exception e)
            {

                // On failure both lists are reset to empty, so the tree and search never see null.
                SpinnerVisible = false;
                TempList = new List<AccountsTree>();
                AccountList = new List<AccountsTree>();
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }
        }
        #region Search box

        /// <summary>
        /// Clearing the box restores the full list. Otherwise `TempList` is filtered
        /// case-insensitively, and each match's ancestors are added so the tree can show the path
        /// down to it.
        /// </summary>
        public void OnInput(InputEventArgs eventArgs)
        {
            if (string.IsNullOrEmpty(eventArgs.Value))
            {
                AccountList = TempList ?? new List<AccountsTree>();
                return;
            }
            Task.Delay(100);

            AccountsDS = TempList ?? new List<AccountsTree>();


            var filteredTree = AccountsDS.FindAll(e =>
            {
                // The primary text is matched when the current language is the company default or
                // the second name is empty; otherwise the second code-and-name is matched.
                if (CurrentLangISDefault || string.IsNullOrEmpty(e.AccountName2))
                {
                    return (e.CodeAndName ?? string.Empty).ToLower().Contains(eventArgs.Value.ToLower());
                }
                return (e.CodeAndName2 ?? string.Empty).ToLower().Contains(eventArgs.Value.ToLower());
            }
                );

            var parents = new List<AccountsTree>();
            foreach (var AcountTree in filteredTree)
            {
                // `Expanded` is set on the shared objects, so matched nodes stay expanded after
                // the search is cleared.
                AcountTree.Expanded = true;
                // For example, a path "/1/5/" splits to "1" and "5" once empty parts are dropped,
                // so accounts 1 and 5 are added as parents.
                var ids = AcountTree.AccountPath?.Split('/').Where(x => !x.IsNullOrEmpty()).ToList();
                if (ids != null)
                {
                    parents.AddRange(AccountsDS.Where(x => ids.Contains(x.Id.ToString())));
                }
            }
            foreach (var Account in parents)
            {
                Account.Expanded = true;
            }
            // `Union` drops repeats, so a parent shared by several matches appears once.
            var result = filteredTree.Union(parents);
            AccountList = result.ToList();
        }
        SfTextBox search;

        public async Task OnCreateSearch()
        {
            await search.AddIconAsync("append", "e-icons e-search");

        }
        #endregion

        /// <summary>
        /// In edit mode only the selected account's display text is updated. In create mode the
        /// account is appended unless its id is 0, meaning none was created.
        /// </summary>
        public Task UpdateAccountList(AccountsTree account)
        {
            if (DialogRef.DialoagParameters.IsEditMode)
                SelectedAccount.CodeAndName = account.CodeAndName;
            else if (AccountList != null)
                if (account.Id != 0)
                    AccountList.Add(account);

            return Task.CompletedTask;
        }


        /// <summary>
        /// Reloads the list, resets the search snapshot and the language flag, and renders through
        /// `InvokeAsync` so it can be called from outside the component's render context.
        /// </summary>
        public async Task RefreshState()
        {
            AccountList = await GetDataAsync();
            TempList = AccountList;
            CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Tree component reference; both delete paths look nodes up through it by id.
        /// </summary>
        internal SfTreeView<AccountsTree> AccountsTreeRef { get; set; }
    }
}
