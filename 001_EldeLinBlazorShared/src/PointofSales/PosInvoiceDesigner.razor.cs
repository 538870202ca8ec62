/*
 * Page for editing the point-of-sale invoice design, with save and discard steps that each need
 * confirmation. On load it fetches the localized labels, the company currency and the stored
 * design, then takes a snapshot of that design with Clone. Edits call ChangeHasOccured to set the
 * dirty flag. Save and Discard only raise confirmation flags. ConfirmSave refreshes the snapshot
 * and then persists the design, while ConfirmDiscard rebuilds the design from the snapshot.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using EldeLin.Blazor.Shared.Services.ECommerce;

namespace EldeLin.Blazor.Shared.PointofSales
{
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/Pos/InvoiceDesigner")]

    public partial class PosInvoiceDesigner : ComponentBase
    {


        [Inject]
        public EComSettingsService ECommerceService { get; set; }

        [CascadingParameter]
        public Error Error { get; set; } = new Error() { };


        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Inject]
        public helper.LanguageHelper _languageHelper { get; set; }

        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public PosInvoicedesignerService posInvoicedesignerService { get; set; }


        /// <summary>
        /// Set true only once the design has been fetched.
        /// </summary>
        public bool IsRender { get; set; } = false;

        public bool ShowSaveConfirmation { get; set; } = false;
        public bool ShowDiscardConfirmation { get; set; } = false;
        public bool ChangeOccured { get; set; } = false;


        public PosInvoiceDesignerView PosInvoiceDesign { get; set; }
        /// <summary>
        /// Snapshot of the design as last loaded or confirmed saved, which is the state
        /// ConfirmDiscard returns to.
        /// </summary>
        public PosInvoiceDesignerView TempPosInvoiceDesign { get; set; }

        public CompanyCurrencyView Currency { get; set; }


        protected override async Task OnInitializedAsync()
        {

            langDictionary = await dictionaryService.GetDictionary((int)DictonaryBlazor.Pos_Invoice_Fields_Name);

            Currency = await ECommerceService.GetCompanyCurrrency();


            PosInvoiceDesign = await posInvoicedesignerService.GetDesign();
            IsRender = true;
            // Must run after GetDesign, because Clone is called on PosInvoiceDesign.
            CopyDesignProfile();
        }



        public void CopyDesignProfile() => TempPosInvoiceDesign = PosInvoiceDesign.Clone();

        public void ChangeHasOccured()
        {
            ChangeOccured = true;
            StateHasChanged();
        }


        public void Save()
        {
            // Nothing is persisted here; the write happens only in ConfirmSave.
            ShowSaveConfirmation = true;

        }

        public async Task ConfirmSave()
        {
            // The snapshot and the dirty flag are updated before the service call, so if the
            // update throws, a later discard still returns to these unsaved edits.
            CopyDesignProfile();
            ChangeOccured = false;
            await posInvoicedesignerService.UpdateDesignProfile(PosInvoiceDesign);
            // GetValueOrDefault gives null when this key is missing from the dictionary.
            ToastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));



        }


        public void Discard()
        {
            // Only asks for confirmation; the design is left unchanged until ConfirmDiscard runs.
            ShowDiscardConfirmation = true;
        }

        public void ConfirmDiscard()
        {
            ChangeOccured = false;
            // Rebuilds the working design from a fresh Clone of the snapshot rather than pointing
            // it at the snapshot itself.
            PosInvoiceDesign = TempPosInvoiceDesign.Clone();
        }


    }
}
