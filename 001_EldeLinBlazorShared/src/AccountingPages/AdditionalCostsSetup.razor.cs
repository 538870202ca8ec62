/*
 * Backs the additional-costs setup page, where each setup row pairs a cost name with a debit and a
 * credit account from the chart of accounts. On load it reads permissions for screen code "AACS"
 * and all setups. It then fetches both accounts of each setup one after another to fill in their
 * codes and names, and finally loads the dictionary for screen 74. Accounts are picked in two
 * TableModal pickers: a Show method stores the row in CurrAdditionalCostsViewModel, and the
 * matching Change method writes the chosen account into that row. Grid saves are validated and
 * then sent to the service. A grid delete is cancelled and replaced by a confirmation modal, whose
 * answer reaches Confirmdelete with the id held in IdToDelete.
 */
using System.ComponentModel.DataAnnotations;
using Blazored.Toast.Services;
using EldeLin.Application.Shared.Custom_Exceptions;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.AccountingPages;

public class AdditionalCostsSetupBase : ComponentBase
{
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IAdditionalCostService AdditionalCostService { get; set; }
    [Inject] public IChartOfAccountsService ChartOfAccountsService { get; set; }
    [Inject] public IDictionaryService DictionaryService { get; set; }

    [Inject] public IToastService toastService { get; set; }
    [Inject] public IAuthService authService { get; set; }
    [Inject] public LanguageHelper _LanguageHelper { get; set; }
    [CascadingParameter] public Error Error { get; set; } = new Error();
    /// <summary>
    /// Starts empty, so the indexer lookups below throw until the screen 74 dictionary has loaded.
    /// </summary>
    public Dictionary<string, string> OPDictionary { get; set; } = new Dictionary<string, string>();
    /// <summary>
    /// Becomes true only when every loading step succeeds; any exception in OnInitializedAsync
    /// leaves it false.
    /// </summary>
    public bool Render { get; set; }
    public List<AdditionalCostsViewModel> additionalCostsViews { get; set; } = new List<AdditionalCostsViewModel>();
    public string ErrorMessage { get; set; } = string.Empty;
    public DeleteConfirmModal DeleteConfirmation { get; set; }


    public AdditionalCostsViewModel CurrAdditionalCostsViewModel { get; set; } = new AdditionalCostsViewModel();
    public VoucherDetail CurrVoucherDetails { get; set; } = new VoucherDetail();

    public bool SpinnerVisible { get; set; } = true;
    /// <summary>
    /// Credit account picker; Debitmodal is the debit one. Both work on the row held in
    /// CurrAdditionalCostsViewModel.
    /// </summary>
    public TableModal<AccountChartDto> modal { get; set; } = new TableModal<AccountChartDto>();
    public TableModal<AccountChartDto> Debitmodal { get; set; } = new TableModal<AccountChartDto>();
    /// <summary>
    /// Holds the row's Id between the grid's delete request and the user's answer in the
    /// confirmation modal.
    /// </summary>
    public byte IdToDelete { get; set; }
    public SfGrid<AdditionalCostsViewModel> AdditionalCostsViewModelGrid { get; set; } = new SfGrid<AdditionalCostsViewModel>();
    public int screenid { get; set; } = 74;
    public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
    /// <summary>
    /// ColumnChooser is always present; "Add" is appended once during initialization for users with
    /// the permission.
    /// </summary>
    public List<string> Toolbar { get; set; } = new List<string>()
    {
        "ColumnChooser"

    };


    protected override async Task OnInitializedAsync()
    {
        try
        {
            Perms = await authService.GetUserScreenPerms("AACS"); ;
            additionalCostsViews = (await AdditionalCostService.GetAllSetups()).ToList();
            // Two chart-of-accounts calls are made per setup, in sequence, so 10 setups mean 20
            // awaited calls before the spinner hides.
            foreach (var setup in additionalCostsViews)
            {
                var Debitdto = await ChartOfAccountsService.GetChartOfAccount(setup.DebitAccount);
                var dto = await ChartOfAccountsService.GetChartOfAccount(setup.CreditAccount);
                // If either lookup returns null, this dereference throws, the catch passes the
                // error to Error, and Render stays false.
                setup.CreditAccountCode = dto.AccountCode;
                setup.CreditAccountName = dto.AccountName;
                setup.DebitAccountCode = Debitdto.AccountCode;
                setup.DebitAccountName = Debitdto.AccountName;
            }

            if (Perms.ContainsKey("ADD"))
            {
                Toolbar.Add("Add");
            }
            SpinnerVisible = false;
            OPDictionary = await DictionaryService.GetDictionary(74);
            Render = true;
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _LanguageHelper.IsRTL);
        }
    }
    public async Task Cancel()
    {
        await AdditionalCostsViewModelGrid.CloseEditAsync();
    }

    /// <summary>
    /// Stores the row first so that ChangeCreditAccount, called when an account is picked, writes
    /// into this row.
    /// </summary>
    public void ShowAccountModel(AdditionalCostsViewModel voucherDetails)
    {
        CurrAdditionalCostsViewModel = voucherDetails;
        modal.Open();
    }
    public void ShowDebitAccountModel(AdditionalCostsViewModel voucherDetails)
    {
        CurrAdditionalCostsViewModel = voucherDetails;
        Debitmodal.Open();
    }
    /// <summary>
    /// Closes only the credit picker; Debitmodal is not touched.
    /// </summary>
    public void HideAccountModal()
    {
        modal.Close();
    }
    /// <summary>
    /// Same as ChangeCreditAccount, but the target row is passed in directly instead of coming from
    /// an earlier ShowAccountModel call.
    /// </summary>
    public async Task ChangeCreditAccountWrapper(AccountChartDto accountChartDto, AdditionalCostsViewModel Curr)
    {
        try
        {
            CurrAdditionalCostsViewModel = Curr;
            await ChangeCreditAccount(accountChartDto);
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _LanguageHelper.IsRTL);
        }
    }
    public async Task ChangeCreditAccount(AccountChartDto accountChartDto)
    {
        try
        {
            // A null selection changes nothing.
            if (accountChartDto != null)
            {
                CurrAdditionalCostsViewModel.CreditAccount = accountChartDto.Id;
                CurrAdditionalCostsViewModel.CreditAccountName = accountChartDto.AccountName;
                CurrAdditionalCostsViewModel.CreditAccountCode = accountChartDto.AccountCode;
                // Id 0 marks a row not yet saved; its account values stay on the model and are
                // saved later with the grid's Add.
                if (CurrAdditionalCostsViewModel.Id != 0)
                {
                    await AdditionalCostService.UpdateSetup(CurrAdditionalCostsViewModel);
                }
            }
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _LanguageHelper.IsRTL);
        }
    }
    public async Task ChangeDebitAccountWrapper(AccountChartDto accountChartDto, AdditionalCostsViewModel Curr)
    {
        try
        {
            CurrAdditionalCostsViewModel = Curr;
            await ChangeDebitAccount(accountChartDto);
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _LanguageHelper.IsRTL);
        }
    }
    public async Task ChangeDebitAccount(AccountChartDto accountChartDto)
    {
        try
        {
            if (accountChartDto != null)
            {
                CurrAdditionalCostsViewModel.DebitAccount = accountChartDto.Id;
                CurrAdditionalCostsViewModel.DebitAccountName = accountChartDto.AccountName;
                CurrAdditionalCostsViewModel.DebitAccountCode = accountChartDto.AccountCode;
                if (CurrAdditionalCostsViewModel.Id != 0)
                {
                    await AdditionalCostService.UpdateSetup(CurrAdditionalCostsViewModel);
                }
            }
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _LanguageHelper.IsRTL);
        }
    }
    public async void OnInput(InputEventArgs args)
    {
        try
        {
            await AdditionalCostsViewModelGrid.SearchAsync(args.Value);
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _LanguageHelper.IsRTL);
        }
    }
    /// <summary>
    /// A false answer does nothing; any exception during deletion is caught with no toast or error
    /// display.
    /// </summary>
    public async Task Confirmdelete(bool deletConfirmed)
    {
        try
        {
            if (deletConfirmed)
            {
                await AdditionalCostService.DeleteSetup(IdToDelete);
                additionalCostsViews = (await AdditionalCostService.GetAllSetups()).ToList();
                // The modal closes only after the delete and the reload have both succeeded.
                DeleteConfirmation.close();
                await AdditionalCostsViewModelGrid.Refresh();
                toastService.ShowSuccess(OPDictionary["The record was deleted successfully"]);
            }
        }
        catch (Exception)
        {
        }
    }
    public async void ActionBeginHandler(ActionEventArgs<AdditionalCostsViewModel> Args)
    {
        try
        {
            if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
            {
                // Runs before any await, so when it throws, the catch below sets Cancel while the
                // grid still waits on the handler's synchronous part.
                IsValidCost(Args.Data);
                if (Args.Action == "Add")
                {
                    await AdditionalCostService.AddSetup(Args.Data);
                    toastService.ShowSuccess(OPDictionary["The record was added successfully"]);
                }
                else
                {
                    await AdditionalCostService.UpdateSetup(Args.Data);
                    toastService.ShowSuccess(OPDictionary["The record was updated successfully"]);
                }
                // The bound list is replaced from the service after both add and update, so values
                // typed in the grid are replaced by the saved data.
                additionalCostsViews = (await AdditionalCostService.GetAllSetups()).ToList();
                await AdditionalCostsViewModelGrid.Refresh();
                await AdditionalCostsViewModelGrid.Refresh();

            }
            if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                IdToDelete = Args.Data.Id;
                // The grid's own delete is stopped; the record is removed only if Confirmdelete
                // receives true.
                Args.Cancel = true;
                DeleteConfirmation.Show();
                await AdditionalCostsViewModelGrid.Refresh();
            }
        }
        catch (Exception ex)
        {
            // Validation and service errors are shown as a warning toast using the exception's
            // message.
            toastService.ShowWarning(ex.Message);
            Args.Cancel = true;
        }
    }
    public string TranslateTxt(string input)
    {

        // Returns null for a key that is not in the dictionary, instead of throwing like the
        // indexer.
        return OPDictionary.GetValueOrDefault(input);
    }
    /// <summary>
    /// A value of 0 means no account was chosen: CreditAccount 5 with DebitAccount 0 throws. If the
    /// message key is missing, the KeyNotFoundException from the indexer is thrown instead.
    /// </summary>
    public void IsValidCost(AdditionalCostsViewModel aCost)
    {
        if (aCost.CreditAccount == 0 || aCost.DebitAccount == 0 || String.IsNullOrEmpty(aCost.CostsName))
        {
            throw new Exception(OPDictionary["Please input all fields"]);
        }
    }
}
