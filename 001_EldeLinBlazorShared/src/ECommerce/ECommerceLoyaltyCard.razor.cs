/*
 * A Blazor page for editing the company's loyalty card design. On first initialization it loads a
 * language dictionary, the company currency and the design profile, then keeps a cloned snapshot
 * of the design so edits can be rolled back. Save and Discard only raise confirmation flags;
 * ConfirmSave sends the edited design to the service and refreshes the snapshot, while
 * ConfirmDiscard restores the design from it. Image uploads carry the design id and SelectedOption
 * in both the upload URL and the form data.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ECommerce.Component;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ECommerce
{
    [Authorize]
    [Layout(typeof(ECommerceLayout))]
    [Route("/ECom/LoyaltyCard")]
    public partial class ECommerceLoyaltyCard : ComponentBase
    {
        [CascadingParameter]
        public Shared.Error Error { get; set; } = new Shared.Error();
        [Inject]
        public EComSettingsService ECommerceService { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public EComLoyaltyCardService eComLoyaltyCardService { get; set; }
        [CascadingParameter] public string ApiAddress { get; set; }
        public bool IsRender { get; set; } = false;
        /// <summary>
        /// A value of 1 selects the logo upload; ShowImageUploader treats any other value as the
        /// strip image.
        /// </summary>
        public int SelectedOption { get; set; } = 1;
        public bool ShowSaveConfirmation { get; set; }
        public bool ShowDiscardConfirmation { get; set; }
        public bool ChangeOccured { get; set; } = false;
        public bool ShowAddNewImg { get; set; } = false;

        public string UploadHeading { get; set; } = string.Empty;

        /// <summary>
        /// ApiAddress is joined directly to "api/…", so it needs a trailing slash, and
        /// LoyaltyCardDesign must already be loaded, since its Id is read here.
        /// </summary>
        public string UrlSave => $"{ApiAddress}api/LoyaltyCardDgn/AddDesignImage/{LoyaltyCardDesign.Id}/{SelectedOption}";

        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        public LoyaltyCardDesignView LoyaltyCardDesign { get; set; }
        /// <summary>
        /// Snapshot of the design as last loaded or confirmed as saved; ConfirmDiscard restores
        /// from it.
        /// </summary>
        public LoyaltyCardDesignView TempLoyaltyCardDesign { get; set; }
        public CompanyCurrencyView Currency { get; set; }


        protected override async Task OnInitializedAsync()
        {
            langDictionary = await dictionaryService.GetDictionary(1359);

            Currency = await ECommerceService.GetCompanyCurrrency();
            LoyaltyCardDesign = await eComLoyaltyCardService.GetDesignProfile();
            // IsRender turns true only after all three loads have finished.
            IsRender = true;

            // The snapshot is taken after loading, so a discard before any save returns to the
            // loaded design.
            CopyDesignProfile();
        }

        public void CopyDesignProfile()
        {
            TempLoyaltyCardDesign = LoyaltyCardDesign.Clone();
        }

        public async Task ChangeHasOccured()
        {
            // Flags unsaved edits until ConfirmSave or ConfirmDiscard clears it.
            ChangeOccured = true;
            StateHasChanged();
            StateHasChanged();
            await InvokeAsync(StateHasChanged);
        }

        public void Save()
        {
            ShowSaveConfirmation = true;
        }

        public async Task ConfirmSave()
        {
            CopyDesignProfile();
            ChangeOccured = false;
            await eComLoyaltyCardService.UpdateDesignProfile(LoyaltyCardDesign);
            // Toast text is looked up by its English key, so a missing key gives null text.
            ToastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));
        }

        public void Discard()
        {
            ShowDiscardConfirmation = true;
        }

        public void ConfirmDiscard()
        {
            ChangeOccured = false;
            // Cloning again keeps further edits from changing the snapshot itself.
            LoyaltyCardDesign = TempLoyaltyCardDesign.Clone();
        }

        public void ShowImageUploader(int ValueSelected)
        {
            SelectedOption = ValueSelected;

            if (ValueSelected == 1)
            {
                UploadHeading = langDictionary.GetValueOrDefault("Upload Logo");
            }
            else
            {
                UploadHeading = langDictionary.GetValueOrDefault("Upload Strip Image");
            }

            ShowAddNewImg = true;
        }

        private void OnFileSelect(SelectedEventArgs args)
        {
            // Sends the same id and option that UrlSave places in the URL.
            args.CustomFormData = new() { new { LoyaltyCardDesign.Id, SelectedOption } };
        }
        private async Task SuccessHandler(SuccessEventArgs args)
        {
            // Closes the uploader without reloading the design profile.
            ShowAddNewImg = false;
            ToastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));
            StateHasChanged();
            await InvokeAsync(StateHasChanged);
        }
    }
}
