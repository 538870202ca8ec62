/*
 * Backs a page for editing the company's e-commerce policies, with confirm steps for saving and
 * discarding. On load it fetches the text dictionary, the policies and the company currency, then
 * keeps a cloned snapshot of the policies. Edits go to the live list, and confirming a save either
 * blocks with a warning or updates the snapshot and sends the list to the service. Confirming a
 * discard rebuilds the live list from clones of the snapshot.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.RichTextEditor;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Security.Claims;

namespace EldeLin.Blazor.Shared.ECommerce;

[Authorize]
[Layout(typeof(ECommerceLayout))]
[Route("/ECom/Policy")]

public partial class ECommercePolicies
{
    [Inject] public EComCompanyPoliciesService eComCompanyPoliciesService { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public IToastService ToastService { get; set; }
    [Inject] public EComSettingsService ECommerceService { get; set; }
    [Inject] public EComInvoicesService eComInvoicesService { get; set; }
    [CascadingParameter] public Error Error { get; set; } = new Error();
    public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
    public List<EComCompanyPoliciesView> EComCompanyPolicies { get; set; } = new List<EComCompanyPoliciesView>();
    /// <summary>
    /// Snapshot of the last loaded or saved policies, held as clones so edits to the live list
    /// leave it unchanged.
    /// </summary>
    public List<EComCompanyPoliciesView> TempEComCompanyPolicies { get; set; } = new List<EComCompanyPoliciesView>();
    public SfGrid<EComCompanyPoliciesView> EComCompanyPoliciesGrid { get; set; } = new SfGrid<EComCompanyPoliciesView>();
    public bool IsRender {  get; set; }
    public bool ShowSaveConfirmation {  get; set; }
    public bool ShowDiscardConfirmation {  get; set; }
    public bool ChangeOccured {  get; set; }
    public CompanyCurrencyView Currency { get; set; }
    protected override async Task OnInitializedAsync()
    {
        langDictionary = await dictionaryService.GetDictionary(1369);
        EComCompanyPolicies = (await eComCompanyPoliciesService.GetCompanyPolicies()).ToList();

        Currency = await ECommerceService.GetCompanyCurrrency();
        IsRender = true;
        // Taken after loading so a discard before any save has a state to return to.
        CopyProfile();
    }
    public void CopyProfile()
    {
        TempEComCompanyPolicies = EComCompanyPolicies.Select(v => v.Clone()).ToList();
    }
    public void ChangeHasOccured()
    {
        ChangeOccured = true;
    }
    /// <summary>
    /// Only opens the confirmation; ConfirmSave does the work.
    /// </summary>
    public void Save() => ShowSaveConfirmation = true;
    public async Task ConfirmSave()
    {
        // Compares whether policy 1 is active in the live list and in the snapshot, e.g. live true
        // and snapshot false differ, so the pending stock update is checked.
        if(EComCompanyPolicies.Any(v=>v.EComPolicyId == 1 && v.IsActive)!= TempEComCompanyPolicies.Any(v => v.EComPolicyId == 1 && v.IsActive))
        {
            if(await eComInvoicesService.ShowStockUpdate())
            {
                // Returning here sends nothing and leaves the confirmation open and ChangeOccured
                // set.
                ToastService.ShowWarning(langDictionary.GetValueOrDefault("Stock update pending finalization")); return;
            }
        }
        // Makes the values being saved the new baseline for later discards.
        CopyProfile();
        ChangeOccured = false;
        ShowSaveConfirmation = false;
        await eComCompanyPoliciesService.UpdateCompanyPolicies(EComCompanyPolicies);
        ToastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));
    }
    public void Discard()=>ShowDiscardConfirmation = true;
    public void ConfirmDiscard()
    {
        ChangeOccured = false;
        ShowDiscardConfirmation = false;
        // Clones again so further edits don't change the snapshot.
        EComCompanyPolicies = TempEComCompanyPolicies.Select(v=>v.Clone()).ToList();
    }

}
