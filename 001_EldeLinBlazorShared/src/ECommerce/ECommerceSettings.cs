/*
 * Blazor settings page for a company's e-commerce setup. It lets users edit countries and their
 * delivery locations, delete them, and save or discard the whole edit. On init it loads the
 * translation table, the settings and the company currency, then takes a snapshot copy. Edits go
 * to CompanyECommerceSettings, while TempCompanyECommerceSettings holds the state that discard
 * restores. Request methods like Save, Discard and DeleteRecord only raise a Show flag for a
 * confirmation dialog, and the matching Confirm method does the work. Child dialogs hand back new
 * countries or locations through ReloadList and ReloadCitiesList.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ECommerce.Component;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Neodynamic.Blazor.JSPrintManager;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Layouts;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Shared;

namespace EldeLin.Blazor.Shared.ECommerce
{

    [Authorize]
    [Layout(typeof(ECommerceLayout))]
    public partial class ECommerceSettings : ComponentBase
    {
        [Inject] public EComSettingsService ECommerceService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public PosCountryService countryService { get; set; }
        /// <summary>
        /// The cascaded error handler that both delete confirmations send exceptions to; the
        /// initializer gives a fresh instance when no ancestor cascades one.
        /// </summary>
        [CascadingParameter] public Error Error { get; set; } = new Error();
        public SfGrid<EComCountriesView> EComCountriesGrid { get; set; } = new SfGrid<EComCountriesView>();
        public SfGrid<EComLocationsView> EComLOcationsGrid { get; set; } = new SfGrid<EComLocationsView>();
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Set to true only once the dictionary, settings and currency have all been awaited in
        /// OnInitializedAsync.
        /// </summary>
        public bool IsRender { get; set; }
        public bool ShowAddNew { get; set; }
        public bool ShowAddNewCity { get; set; }
        public bool ShowDeleteConfirmation { get; set; }
        public bool ShowSaveConfirmation { get; set; }
        public bool ShowDiscardConfirmation { get; set; }
        public bool ShowLocationDeleteConfirmation { get; set; }
        public bool ChangeOccured { get; set; }
        public Component.AddNewCountry AddNewCountry { get; set; }
        public Component.AddNewCity AddNewCity { get; set; }
        public EComSettingsView CompanyECommerceSettings { get; set; }
        /// <summary>
        /// Snapshot of the last loaded or saved settings; ConfirmDiscard rebuilds the working copy
        /// from it.
        /// </summary>
        public EComSettingsView TempCompanyECommerceSettings { get; set; }
        public CompanyCurrencyView Currency { get; set; }
        public EcomDiscountCodes EcomDiscounts { get; set; }
        public EComCountriesView CountryDataToDelete { get; set; }
        public EComLocationsView LocationDataToDelete { get; set; }
        public EComCountriesView CountryDataToAddLocation { get; set; }

        public List<string> Cities { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // User-facing texts below are looked up with their English wording as the key, and
            // GetValueOrDefault gives null when a key is absent.
            langDictionary = await dictionaryService.GetDictionary(1354);

            CompanyECommerceSettings = await ECommerceService.GetEComSettings();
            Currency = await ECommerceService.GetCompanyCurrrency();

            IsRender = true;
            // Taken after loading so the first discard returns to the state as loaded.
            CopyProfile();
        }

        public void CopyProfile()
        {
            TempCompanyECommerceSettings = CompanyECommerceSettings.Clone();
            // The country list is rebuilt from per-item clones, so adding or removing countries in
            // one copy leaves the other list unchanged; a null list stays null.
            TempCompanyECommerceSettings.ECommerceCountries = CompanyECommerceSettings.ECommerceCountries?.Select(v => v.Clone()).ToList();
        }

        public void ChangeHasOccured()
        {
            ChangeOccured = true;
        }
        public async Task AddNewDeliveryLocation(EComCountriesView Country)
        {
            CountryDataToAddLocation = Country;
            var locations = Country.ECommerceLocations.ToList();

            Cities = countryService.GetCitiesForCountry(Country.Name);
            // Drops cities the country already has, compared by lower-cased name, so an existing
            // location "Paris" hides "paris" from the offered list.
            Cities = Cities.Where(a => !locations.Any(b => b.Name.ToLower() == a.ToLower())).ToList();
            await InvokeAsync(StateHasChanged);
            ShowAddNewCity = true;
        }
        public void Save()
        {
            ShowSaveConfirmation = true;
        }

        public async Task ConfirmSave()
        {
            // The snapshot is taken before the service call, so it matches exactly what is sent
            // for update.
            CopyProfile();
            ChangeOccured = false;
            await ECommerceService.UpdateEComSettings(CompanyECommerceSettings);
            ToastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));
        }

        public void Discard()
        {
            ShowDiscardConfirmation = true;
        }

        public void ConfirmDiscard()
        {
            ChangeOccured = false;
            // Restores from fresh clones rather than the snapshot itself, so the snapshot stays
            // independent and a later discard still works.
            CompanyECommerceSettings = TempCompanyECommerceSettings.Clone();
            CompanyECommerceSettings.ECommerceCountries = TempCompanyECommerceSettings.ECommerceCountries?.Select(v => v.Clone()).ToList();
        }

        public void ToolbarClickedHandler(ClickEventArgs args)
        {
            // Only the toolbar item with Id "AddCountry" is handled; clicks on any other item are
            // ignored.
            if (args.Item.Id == "AddCountry")
            {
                ShowAddNew = true;
            }
        }
        public async Task ReloadList(IEnumerable<EComCountriesView> EComCountriesViewModels)
        {
            // Makes sure the list exists before AddRange. A null or empty argument adds nothing,
            // but the grid is still refreshed.
            CompanyECommerceSettings.ECommerceCountries ??= new();
            if (EComCountriesViewModels != null && EComCountriesViewModels.Any())
            {
                CompanyECommerceSettings.ECommerceCountries.AddRange(EComCountriesViewModels);
            }
            await EComCountriesGrid.Refresh();
        }
        public async Task ReloadCitiesList(IEnumerable<EComLocationsView> EComLocationsViewModels)
        {
            CompanyECommerceSettings.ECommerceCountries ??= new();
            if (EComLocationsViewModels != null && EComLocationsViewModels.Any())
            {
                // Every passed location is added to the country whose Id matches the EComCountryId
                // of the first item.
                var country = CompanyECommerceSettings.ECommerceCountries.Where(v => v.Id == EComLocationsViewModels.FirstOrDefault().EComCountryId).FirstOrDefault();
                country.ECommerceLocations ??= new();
                country.ECommerceLocations.AddRange(EComLocationsViewModels);
            }
            // Locations belong to countries, so the countries grid is refreshed here as well.
            await EComCountriesGrid.Refresh();
        }
        public void DeleteRecord(EComCountriesView CountryRecord)
        {
            CountryDataToDelete = CountryRecord;
            ShowDeleteConfirmation = true;
        }


        public async Task Confirmdelete()
        {
            try
            {
                // The country is removed from the local list before the service delete. On an
                // exception, the error goes to Error.ProcessError with the current RTL setting,
                // and the toast and the clearing of CountryDataToDelete are skipped.
                CompanyECommerceSettings.ECommerceCountries.Remove(CountryDataToDelete);
                await ECommerceService.DeleteCountry(CountryDataToDelete);
                await EComCountriesGrid.Refresh();
                ToastService.ShowSuccess(langDictionary.GetValueOrDefault("The Country has been successfully deleted"));
                CountryDataToDelete = null;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public void DeleteLocationRecord(EComLocationsView LocationRecord)
        {
            LocationDataToDelete = LocationRecord;
            ShowLocationDeleteConfirmation = true;
        }


        public async Task ConfirmdeleteLocation()
        {
            try
            {
                // Finds the owning country by the location's EComCountryId and removes the
                // location from that country's list before the service delete runs.
                CompanyECommerceSettings.ECommerceCountries.Where(v => v.Id == LocationDataToDelete.EComCountryId).FirstOrDefault().ECommerceLocations.Remove(LocationDataToDelete);
                await ECommerceService.DeleteLocation(LocationDataToDelete);
                await EComCountriesGrid.Refresh();
                ToastService.ShowSuccess(langDictionary.GetValueOrDefault("The location has been successfully deleted"));
                CountryDataToDelete = null;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public async Task AddNewDiscountCodeHandler()
        {
            // Starts a new row in the grid of the discount-codes component; when EcomDiscounts or
            // its Grid is null, the null-conditional chain yields null.
            await EcomDiscounts?.Grid?.AddRecordAsync();
        }
    }
}
