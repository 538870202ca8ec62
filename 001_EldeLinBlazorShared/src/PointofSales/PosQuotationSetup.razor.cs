/*
 * Loads and edits a company's point-of-sale quotation settings for authorized users. On
 * initialization it fetches a language dictionary, the company info and the stored settings. If no
 * settings exist, it creates a default record from the company info through the service. It then
 * snapshots the result into TempPosQuotationSettings. Edits change PosQuotationSettings directly,
 * and ChangeHasOccured re-checks them to set ChangeOccured. Save and Discard only show a localized
 * confirmation, while ConfirmSave persists and re-snapshots and ConfirmDiscard restores from the
 * snapshot.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.PointofSales.Components;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Blazored.Toast.Services;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.PointofSales
{
    [Authorize]
    [Route("/POS/QuotationSetup")]
    [Layout(typeof(PointofSalesLayout))]
    public partial class PosQuotationSetup : ComponentBase
    {
        #region Properties
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        [Inject] public PosQuotationSettingsService posQuotationSettingsService { get; set; }

        [Inject] public IToastService toastService { get; set; }
        public string Message { get; set; } = string.Empty;
        public CompanyInfoView CompanyInfo { get; set; } = new();
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public bool ShowNoDenominations { get; set; }
        public bool ShowDiscardDialogBox { get; set; } = false;
        public bool ChangeOccured { get; set; } = false;
        public bool IsRender { get; set; } = false;
        public bool IsRenderSettings { get; set; } = false;
        public bool ShowConfirmationDialogBox { get; set; } = false;
        public PosQuotationSettingView PosQuotationSettings { get; set; } = new();
        public PosQuotationSettingView TempPosQuotationSettings { get; set; } = new();
        #endregion

        protected override async Task OnInitializedAsync()
        {

            // CompanyInfo must be loaded before InitializeRoyaltyProgram runs, because a default
            // settings record copies its id, names, address and TRN.
            langDictionary = await dictionaryService.GetDictionary(3380);
            CompanyInfo = await posQuotationSettingsService.GetCompanyInfo();
            var settings = await posQuotationSettingsService.GetPosQuotationSettings();
            await InitializeRoyaltyProgram(settings);
        }

        private async Task InitializeRoyaltyProgram(PosQuotationSettingView? settings)
        {

            // A null result means nothing is stored yet, so a record with Id 0 is sent to the
            // service and the record it returns is kept, so later updates act on the service's
            // copy.
            if (settings == null)
            {
                var newSettings = new PosQuotationSettingView()
                {
                    Id = 0,
                    CompanyId = CompanyInfo.Id,
                    CompanyName = CompanyInfo.CompanyName,
                    CompanyForeignName = CompanyInfo.ForeignCompanyName,
                    Address = CompanyInfo.CompanyAddress ?? string.Empty,
                    Trn = CompanyInfo.TRN ?? string.Empty,
                    HeaderColour = "#FAFAFA"
                };

                PosQuotationSettings = await posQuotationSettingsService.AddPosQuotationSettings(newSettings);
            }
            else
            {
                PosQuotationSettings = settings;
            }
         
            IsRender = true;
            IsRenderSettings = true;
            // The snapshot is taken only after PosQuotationSettings is assigned, so a later
            // discard returns to the loaded or newly created state.
            CopySettings();

        }
        public void CopySettings()
        {
            TempPosQuotationSettings = PosQuotationSettings.Clone();
        }

        public void Discard()
        {
            // This only sets the prompt text and shows the dialog; the settings stay as edited
            // until ConfirmDiscard runs.
            Message = langDictionary.GetValueOrDefault("Are You Sure? You Want To Discard The Changes.");
            ShowDiscardDialogBox = true;
        }

        public void ConfirmDiscard()
        {
            ChangeOccured = false;
            // Edits are reverted by replacing the current settings with a clone of the last
            // snapshot rather than with the snapshot object itself.
            PosQuotationSettings = TempPosQuotationSettings.Clone();
            StateHasChanged();
        }

        public void Save()
        {
            Message = langDictionary.GetValueOrDefault("Are You Sure? You Want To Save The Changes.");
            ShowConfirmationDialogBox = true;
        }

        public async Task ConfirmSave()
        {
            ChangeOccured = false;
            // The settings returned by the update replace the edited ones, and CopySettings then
            // makes them the new point that Discard restores to.
            PosQuotationSettings = await posQuotationSettingsService.UpdatePosQuotationSettings(PosQuotationSettings);
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Has been Saved Successfully"));
            CopySettings();
            StateHasChanged();
        }

        public void ChangeHasOccured()
        {

            // ChangeOccured becomes true only when company name, address, contact and header
            // colour are all non-blank and the colour is a hex code, so a blank contact keeps it
            // false whatever else was edited.
            if (!IsValidString(PosQuotationSettings.CompanyName) 
                || !IsValidString(PosQuotationSettings.Address) 
                || !IsValidString(PosQuotationSettings.Contact)
                || !IsValidString(PosQuotationSettings.HeaderColour) || !IsValidHexColor(PosQuotationSettings.HeaderColour))
            {
                ChangeOccured = false;
                StateHasChanged();
                return;
            }
            ChangeOccured = true;
            StateHasChanged();
        }

        private bool IsValidHexColor(string colorCode)
        {
            if (string.IsNullOrWhiteSpace(colorCode) || string.IsNullOrEmpty(colorCode))
            {
                return false;
            }
            // Accepts # followed by exactly 3 or 6 hex digits in either case: "#FAFAFA" and "#fff"
            // match, while "#FAFA" and "FAFAFA" do not.
            string pattern = @"^#([0-9A-Fa-f]{3}|[0-9A-Fa-f]{6})$";
            return System.Text.RegularExpressions.Regex.IsMatch(colorCode, pattern);
        }

        private bool IsValidString(string input)
        {
            // True only for text with at least one non-whitespace character, so null, "" and "   "
            // all give false.
            return !string.IsNullOrWhiteSpace(input) && !string.IsNullOrEmpty(input);
        }
    }
}
