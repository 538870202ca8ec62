/*
 * Backs the point-of-sale passbook page that edits loyalty program settings. On load it fetches
 * the translation dictionary, the company currency and the settings, then keeps a cloned snapshot
 * to fall back on. Save and Discard only set a localized message and open a confirmation dialog;
 * ConfirmSave and ConfirmDiscard do the work, either sending the settings to the loyalty service
 * or restoring the snapshot. The two calculation methods build display text showing what a number
 * of points is worth in currency.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.PointofSales;
[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/POS/PassBook")]
public partial class PosPassBookSetup
{
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public SharedAuthService sharedAuthService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    public bool ShowNoDenominations { get; set; }
    [Inject] public PosLoyaltyPgrmService posLoyaltyPgrmService { get; set; }
    public bool ShowDiscardDialogBox { get; set; }
    public bool ChangeOccured { get; set; } = false;
    public bool IsRender { get; set; } = false;
    public bool IsRenderSettings { get; set; } = false;
    public bool ShowConfirmationDialogBox { get; set; }
    [Inject] public IToastService toastService { get; set; }
    public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
    public LoyaltyPgrmSettingsView LoyaltyPgrmSettings { get; set; } = new LoyaltyPgrmSettingsView();
    public LoyaltyPgrmSettingsView TempLoyaltyPgrmSettings { get; set; } = new LoyaltyPgrmSettingsView();
    [Inject] public CurrencyDenominationService currencyDenominationService { get; set; }
    public CompanyCurrencyView CompanyCurrency { get; set; }
    public CurrencyView MainCurrencyDenominations { get; set; } = new CurrencyView();
    public string Message { get; set; } = string.Empty;
    public IsocurrencyView ISOCurrency { get; set; } = new IsocurrencyView();
    protected override async Task OnInitializedAsync()
    {
        // Any load failure is swallowed. IsRenderSettings and the snapshot are set only if all
        // three loads succeed, while IsRender below is set either way.
        try
        {
            langDictionary = await dictionaryService.GetDictionary(1333);
            CompanyCurrency = await posLoyaltyPgrmService.GetCompanyCurrrency();
            LoyaltyPgrmSettings = await posLoyaltyPgrmService.GetLoyaltyPgrmSettings();
            IsRenderSettings = true;
            CopySettings();
        }
        catch (Exception)
        {
        }
        IsRender = true;
    }
    public void CopySettings()
    {
        // The snapshot is the state that ConfirmDiscard restores, so it is retaken after load and
        // after every successful save.
        TempLoyaltyPgrmSettings = LoyaltyPgrmSettings.Clone();
    }
    public void Discard()
    {
        Message = langDictionary.GetValueOrDefault("Are You Sure? You Want To Discard The Changes.");
        ShowDiscardDialogBox = true;
    }
    public void ConfirmDiscard()
    {
        ChangeOccured = false;
        // Restores from a clone of the snapshot rather than the snapshot object itself.
        LoyaltyPgrmSettings = TempLoyaltyPgrmSettings.Clone();
        StateHasChanged();
    }
    public void Save()
    {
        Message = langDictionary.GetValueOrDefault("Are You Sure? You Want To Save The Changes.");
        ShowConfirmationDialogBox = true;
    }
    public async Task ConfirmSave()
    {
        // This flag is cleared before the save and set again in the catch block, so a failed save
        // leaves the page marked as changed.
        ChangeOccured = false;
        try
        {
            // A CompanyId of zero is filled in from the active company before sending.
            if (LoyaltyPgrmSettings.CompanyId == 0)
            {
                LoyaltyPgrmSettings.CompanyId = sharedAuthService.ActiveCompany.Id;
            }
            // The service's returned object replaces the edited one, and the next step snapshots
            // it.
            LoyaltyPgrmSettings = await posLoyaltyPgrmService.UpdateLoyaltyPgrmSettings(LoyaltyPgrmSettings);
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes has been Saved Successfully"));
            CopySettings();
            StateHasChanged();
        }
        catch
        {
            ChangeOccured = true;
        }
    }
    public void ChangeHasOccured()
    {
        ChangeOccured = true;
        // Both results are discarded here; the page shows the strings only when it renders.
        CalcualtePoints();
        CalcualteRedeemablePoints();
        StateHasChanged();
    }
    public string CalcualtePoints()
    {
        // The cast makes the division floating-point, so a zero CurrencyEquivBase gives infinity
        // or NaN rather than an exception. For example, 10 / 4 gives 2.5, which is then formatted
        // with the company's decimal-places string.
        var temp = Math.Round((double)LoyaltyPgrmSettings.BaseDenominationValue / LoyaltyPgrmSettings.CurrencyEquivBase, 3);
        var converted = temp.ToString(CompanyCurrency.DecimalPlacesString);
        return $"{LoyaltyPgrmSettings.BasePoint} {langDictionary.GetValueOrDefault("Point")} = {converted} {LoyaltyPgrmSettings.Currencylabel}";
    }
    public string CalcualteRedeemablePoints()
    {
        // The rate is rounded to three places before multiplying by MinRedeemLimit. For example, 1
        // / 3 becomes 0.333, and times 100 gives 33.3 rather than 33.333.
        var temp = Math.Round((double)LoyaltyPgrmSettings.BaseDenominationValue / LoyaltyPgrmSettings.CurrencyEquivBase, 3) * LoyaltyPgrmSettings.MinRedeemLimit;
        var converted = temp.ToString(CompanyCurrency.DecimalPlacesString);
        return $"{LoyaltyPgrmSettings.MinRedeemLimit} {langDictionary.GetValueOrDefault("Point")} = {converted} {LoyaltyPgrmSettings.Currencylabel}";
    }
}
