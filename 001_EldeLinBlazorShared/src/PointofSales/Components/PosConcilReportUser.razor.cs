/*
 * Drives one cashier's end-of-shift cash reconciliation screen. Each time parameters are set, it
 * clears its state and loads the shift user, company currency settings, shift, dictionary, profile
 * and POS currencies. It then loads the reconciliation rows: rows with Id 0 are new and get
 * prefilled actual values or zero-count denomination lines. Edits go through Changehappend or
 * CountDenomination, which recompute the row's gain/loss and the running total.
 * TempCashHandoverRecord keeps clones of the last loaded or saved rows so a discard can restore
 * them, and FundsSave saves and then reports the row to the parent.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Cards;

namespace EldeLin.Blazor.Shared.PointofSales.Components;

[Authorize]
public partial class PosConcilReportUser
{
    /// <summary>
    /// These three values identify the cashier's shift record and are passed to the service calls
    /// below; ValidateParameters navigates to /POS when any of them is zero.
    /// </summary>
    [Parameter] public int Id { get; set; }
    [Parameter] public int ShiftId { get; set; }
    [Parameter] public int ShiftUserId { get; set; }
    #region Property
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public ConcilReportService concilReportService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public PosShiftService posShiftService { get; set; }
    [Inject] public PosProfileService posProfileService { get; set; }
    [Inject] public CurrencyDenominationService currencyDenominationService { get; set; }
    [Inject] public IToastService toastService { get; set; }

    public ConcilReportView ConcilReportData { get; set; } = new ConcilReportView();
    public CompanyCurrencyView CompanyInfo { get; set; } = new CompanyCurrencyView();
    public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
    public ShiftView ShiftInfo { get; set; } = new ShiftView();

    public PosProfileView Profile { get; set; } = new PosProfileView();
    public List<CurrencyView> ActivePosDenominations { get; set; } = new List<CurrencyView>();
    public IEnumerable<UserReconciliation>? lastRecord { get; set; }

    public CurrencyView SelectedPosDenomination { get; set; } = new CurrencyView();
    public ShiftUserView CashierInfo { get; set; } = new ShiftUserView();
    public List<UserReconciliation> CashHandoverRecord { get; set; } = new List<UserReconciliation>();
    /// <summary>
    /// Snapshot of the rows as last loaded or saved, refreshed by CloneData; ConfirmDiscard copies
    /// it back into CashHandoverRecord.
    /// </summary>
    public List<UserReconciliation> TempCashHandoverRecord { get; set; } = new List<UserReconciliation>();
    public IEnumerable<CurrencyView> Currencies { get; set; }

    public CurrencyView SelectedCurrency { get; set; } = new CurrencyView();
    /// <summary>
    /// Index into CashHandoverRecord of the row whose denominations are being counted;
    /// ShowDenomination sets it and CountDenomination reads it.
    /// </summary>
    public int SelectedIndex { get; set; } = 1;

    /// <summary>
    /// Sum of every row's GainLoss, with ThirdCurrency rows multiplied by their exchange rate
    /// first.
    /// </summary>
    public double TotalGainLoss { get; set; } = 0;
    public double TotalSelectedCurrency { get; set; } = 0;
    public double TotalDiscount { get; set; } = 0;
    public double TotalReturns { get; set; } = 0;
    /// <summary>
    /// Set by Changehappend and cleared by ConfirmSave and ConfirmDiscard.
    /// </summary>
    public bool ChangeOccured { get; set; } = false;
    public bool ShowButtons { get; set; } = false;
    public bool SavedStatus { get; set; } = false;
    public bool IsEditPage { get; set; } = false;
    public bool IsRender { get; set; } = false;

    /// <summary>
    /// When true, a row's ActualValue comes from denomination counts instead of being typed or
    /// prefilled.
    /// </summary>
    public bool OpeningBalnaceBydenomination { get; set; } = false;
    
    /// <summary>
    /// For example, ShiftId 7 gives "ConcilReport/7".
    /// </summary>
    public string NavgationUrl => $"ConcilReport/{ShiftId}";

    public string ShiftSequence { get; set; } = string.Empty;

    public bool ShowCurrencyDenominationDialogBox { get; set; } = false;
    public bool ShowDiscardDialogBox { get; set; } = false;
    public bool ShowConfirmationDialog { get; set; } = false;
    /// <summary>
    /// Set to false only when stored rows already carry denomination counts.
    /// </summary>
    public bool PopulateActualValue { get; set; } = true;

    public string ConfirmationMessage { get; set; } = "Are You Sure? You Want To Discard The Changes.";

    [Parameter] public ShiftUserView SelectedRow { get; set; } = new ShiftUserView();
    /// <summary>
    /// Invoked by FundsSave with SelectedRow after its StatusId is changed.
    /// </summary>
    [Parameter] public EventCallback<ShiftUserView> ShiftUser { get; set; } = EventCallback<ShiftUserView>.Empty;

    #endregion
    protected override async Task OnParametersSetAsync()
    {
        try
        {

            ValidateParameters();

            // OnParametersSetAsync runs again whenever the parent passes new parameters, so state
            // from the previous cashier is cleared before reloading.
            SavedStatus = false;
            IsEditPage = false;
            OpeningBalnaceBydenomination = false;

            
            ActivePosDenominations = new();
            ConcilReportData = new ConcilReportView();
            CashHandoverRecord = new List<UserReconciliation>();
            TempCashHandoverRecord = new List<UserReconciliation>();

            PopulateActualValue = true;

            CashierInfo = await posShiftService.GetUserShift(Id, ShiftId, ShiftUserId);
            // CompanyInfo must be loaded before the currency check, which looks up its
            // MainCurrencyId.
            CompanyInfo = await concilReportService.GetCompanyInfo();
            ShiftInfo = await posShiftService.GetShift(ShiftId);
            ShiftSequence = ShiftInfo.SequenceName;

            langDictionary = await dictionaryService.GetDictionary(244);

            Profile = await posProfileService.GetUserLocationProfile();
            Currencies = await currencyDenominationService.GetPosCurrencies();

            // With no POS currencies, or none matching the main currency, the method redirects and
            // warns, and it returns before IsRender is set.
            if (Currencies.IsNullOrEmpty() || !Currencies.Any(v => v.Id == CompanyInfo.MainCurrencyId))
            {
                NavigationManager.NavigateTo(NavgationUrl);
                toastService.ShowWarning("Please First Import Currencies to the Point-of-Sale");
                return;
            }

            CashHandoverRecord = (await concilReportService.GetUserReconciliation(ShiftId, Id, ShiftUserId)).ToList();

            // Every row having a nonzero Id means the rows were saved before, so later saves edit
            // them rather than post them.
            if (!CashHandoverRecord.Any(v => v.Id == 0))
            {
                IsEditPage = true;
                // Stored denomination counts on any row switch the screen into counting mode for
                // the whole reconciliation.
                if (CashHandoverRecord.Any(v => v.ActualValueDenomination.Any()))
                {
                    OpeningBalnaceBydenomination = true;
                    PopulateActualValue = false;
                }

            }
            else
            {
                // For new rows, counting mode depends on whether policy 30 is active in the user's
                // location profile.
                if (Profile.PosProfilePolicies.Any(V => (V.PolicyId == 30 && V.IsActive)))
                {
                    OpeningBalnaceBydenomination = true;
                }
                // Only Local and ThirdCurrency rows are prefilled; other payment types keep their
                // loaded values.
                foreach (var item in CashHandoverRecord
                    .Where(v => v.PaymentTypeId == PaymentType.Local ||
                          v.PaymentTypeId == PaymentType.ThirdCurrency))
                {
                    // For example, with BookValue 150 the row gets ActualValue 150 and GainLoss 0;
                    // in counting mode it gets ActualValue 0 and GainLoss -150 until denominations
                    // are counted.
                    item.ActualValue = OpeningBalnaceBydenomination ? 0 : item.BookValue;

                    item.ActualValueDenomination ??= new();
                    if (OpeningBalnaceBydenomination == true)
                    {
                        // Appends one zero-count line for each denomination of the row's currency
                        // and links it to the row's Id and payment type; CurrencyId and
                        // PaymentTypeId must have values.
                        item.ActualValueDenomination.AddRange(Currencies.Where(v => v.Id == item!.CurrencyId)
                                                                        .SelectMany(v => v.PosCurrencyDenominations)
                                                                        .Select(v => new UserReconciliationDenominationView
                                                                        {
                                                                            Id = 0,
                                                                            UserReconciliationId = item.Id,
                                                                            PosCurrenciesId = item.CurrencyId.Value,
                                                                            PosCurrencyDenominationsId = v.Id,
                                                                            DenominationValue = v.DenominationValue,
                                                                            DenominationUnit = v.DenominationUnit,
                                                                            PaymentTypeId = item.PaymentTypeId.Value,
                                                                            Count = 0
                                                                        }));
                    }
                    item.GainLoss = item.ActualValue - item.BookValue;
                }
            }

            // The report is loaded after the rows; its discount and returns are rounded to the
            // company's decimal places.
            ConcilReportData = await concilReportService.GetUserConcilreport(ShiftId, Id, ShiftUserId);
            TotalDiscount = Math.Round(ConcilReportData.Discount, CompanyInfo.DecimalPlaces);
            TotalReturns = Math.Round(ConcilReportData.Returns, CompanyInfo.DecimalPlaces);

            IsRender = true;
            // The snapshot is taken after prefilling, so a discard returns to these initial
            // values.
            CloneData();
            TotalGainLossCalculation();
        }
        catch (Exception)
        {
            // A bare throw rethrows the exception with its original stack trace.
            throw;
        }
    }
    #region Validation and Helpers

    private void ValidateParameters()
    {
        if (Id == 0 || ShiftId == 0 || ShiftUserId == 0)
        {
            NavigationManager.NavigateTo("/POS");
        }
    }

    private void AddDenominationsIfNeeded(UserReconciliation record, CurrencyView currency)
    {
        // Outside counting mode the record's existing denomination list is left unchanged.
        if (OpeningBalnaceBydenomination)
        {
            // Replaces the list instead of appending to it, with one zero-count entry for each of
            // the currency's denominations.
            record.ActualValueDenomination = currency.PosCurrencyDenominations
                .Select(denomination => CreateDenominationView(denomination, currency))
                .ToList();
        }
    }

    private UserReconciliationDenominationView CreateDenominationView(PosCurrencyDenominationView denomination, CurrencyView currency)
    {
        return new UserReconciliationDenominationView
        {
            Id = 0,
            UserReconciliationId = 0,
            PosCurrencyDenominationsId = denomination.Id,
            PosCurrenciesId = currency.Id,
            Count = 0,
            DenominationUnit = denomination.DenominationUnit,
            DenominationValue = denomination.DenominationValue
        };
    }
    #endregion

    #region Data Operations

    public void CloneData()
    {
        // Each row is cloned, so the snapshot is not built from the same row objects that later
        // edits change.
        TempCashHandoverRecord = CashHandoverRecord.Select(v => v.Clone()).ToList();
    }
    public void Discard()
    {
        // The message is set again each time before the discard dialog is shown.
        ConfirmationMessage = "Are You Sure? You Want To Discard The Changes.";
        ShowDiscardDialogBox = true;
    }
    public void ConfirmDiscard()
    {
        //Returning the data from the last save
        CashHandoverRecord = TempCashHandoverRecord.Select(v => v.Clone()).ToList();
        // The restored rows are clones, so the snapshot stays unchanged for a later discard; the
        // total is recomputed because the rows were replaced.
        TotalGainLossCalculation();
        StateHasChanged();
        ChangeOccured = false;
    }

    public async Task ConfirmSave()
    {

        // IsEditPage, set during load or after the first post, chooses between editing the stored
        // rows and posting new ones.
        if (IsEditPage)
        {
            await concilReportService.EditUserData(CashHandoverRecord, ShiftId, Id);
        }
        //Post
        else
        {
            var response = await concilReportService.SaveUserData(CashHandoverRecord, ShiftId);
            // Only this cashier's rows are kept from the response, so the rows now hold
            // server-side ids; the next save then edits them.
            CashHandoverRecord = response.UserReconciliations.Where(v => v.ShiftUserId == ShiftUserId).ToList();
            IsEditPage = true;

        }

        // The snapshot is refreshed after saving, so a discard returns to the saved state.
        CloneData();
        SavedStatus = true;
        ChangeOccured = false;

    }

    public async Task FundsSave()
    {
        await ConfirmSave();
        // Saving runs first; only then is the row marked with status 3 and passed back to the
        // parent.
        SelectedRow.StatusId = 3;
        await ShiftUser.InvokeAsync(SelectedRow);

    }

    #endregion

    #region Calculations
    public void Changehappend(int i)
    {
        // A Local row without an exchange rate is measured against the report's cash plus opening
        // balance. For example, with Cash 500, OpeningBalance 100 and ActualValue 580, GainLoss is
        // -20.
        if (CashHandoverRecord[i].PaymentTypeId == PaymentType.Local && CashHandoverRecord[i].ExchangeRate == null)
        {
            CashHandoverRecord[i].GainLoss = CashHandoverRecord[i].ActualValue -
                                             (ConcilReportData.Cash + ConcilReportData.OpeningBalance);
        }
        else if (CashHandoverRecord[i].PaymentTypeId == PaymentType.Local &&
                 CashHandoverRecord[i].ExchangeRate != null)
        {
            // A Local row that has an exchange rate uses its own BookValue, as the other payment
            // types do.
            CashHandoverRecord[i].GainLoss = CashHandoverRecord[i].ActualValue -
                                             CashHandoverRecord[i].BookValue;
        }
        else
        {
            CashHandoverRecord[i].GainLoss = CashHandoverRecord[i].ActualValue -
                                             CashHandoverRecord[i].BookValue;
        }

        TotalGainLossCalculation();
        // The total is rounded here; TotalGainLossCalculation itself does not round.
        TotalGainLoss = Math.Round(TotalGainLoss, CompanyInfo.DecimalPlaces);
        ChangeOccured = true;
    }

    public void TotalGainLossCalculation()
    {
        TotalGainLoss = 0;
        foreach (var item in CashHandoverRecord)
        {
            if (item.PaymentTypeId == PaymentType.ThirdCurrency)
            {
                // ?? binds more loosely than *, so this adds GainLoss times ExchangeRate, or 0
                // when the product is null. For example, GainLoss -10 at rate 3.75 adds -37.5.
                TotalGainLoss += item.GainLoss * item.ExchangeRate ?? 0;
            }
            else
            {
                TotalGainLoss += item.GainLoss;
            }
        }
    }
    
    public void ShowDenomination(int CurrencyId, int index)
    {
        // A CurrencyId of 0 stands for the company's main currency, which must have a value.
        byte Currencyid = CurrencyId == 0 ? CompanyInfo.MainCurrencyId.Value : (byte)CurrencyId;
        // When no currency matches, FirstOrDefault returns null and SelectedCurrency becomes null.
        SelectedCurrency = Currencies.FirstOrDefault(v => v.Id == Currencyid)!;
        SelectedIndex = index;
        // The row's actual value is recomputed from its current counts before the dialog opens.
        CountDenomination();
        ShowCurrencyDenominationDialogBox = true;
    }

    public void CountDenomination()
    {
        TotalSelectedCurrency = 0;
        // For example, three 50 notes and four 10 notes give 3 × 50 + 4 × 10 = 190, which becomes
        // the row's ActualValue.
        foreach (UserReconciliationDenominationView currency in CashHandoverRecord[SelectedIndex].ActualValueDenomination)
        {
            TotalSelectedCurrency += currency.DenominationValue * currency.Count;
        }
        CashHandoverRecord[SelectedIndex].ActualValue = TotalSelectedCurrency;
        // Changehappend then updates the row's gain/loss and the total and marks the screen as
        // changed.
        Changehappend(SelectedIndex);
        StateHasChanged();
    }
    public void Enter(KeyboardEventArgs e)
    {
        // Both the main Enter key and the numeric keypad Enter trigger a recount.
        if (e.Code is "Enter" or "NumpadEnter")
            CountDenomination();
    }
    public void MinusorPlusCurrencyCount(UserReconciliationDenominationView Currency, int value)
    {
        // A negative value decrements the count; a recount follows, so the row's total and the
        // gain/loss stay in step.
        Currency.Count = Currency.Count + value;
        CountDenomination();
        StateHasChanged();
    }
    #endregion
}
