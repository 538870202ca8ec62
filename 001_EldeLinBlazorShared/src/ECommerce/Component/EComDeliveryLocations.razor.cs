/*
 * Manages a grid of e-commerce delivery countries and their locations, letting the user add
 * cities, edit locations and delete countries or locations. Deletions run in two steps:
 * DeleteRecord or DeleteLocationRecord stores the pending item and raises a confirmation flag,
 * then Confirmdelete or ConfirmdeleteLocation removes it from the local EComCountries list, calls
 * the service, refreshes the grid and shows a localized toast. AddNewDeliveryLocation prepares the
 * city choices for the chosen country. Failures in these handlers go to the cascaded Error
 * component along with the current text direction.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Syncfusion.Blazor.Grids;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Linq;

namespace EldeLin.Blazor.Shared.ECommerce.Component
{
	public partial class EComDeliveryLocations
	{
		[CascadingParameter]
		public EldeLin.Blazor.Shared.Shared.Error? Error { get; set; } = new();
		[Inject] public EComSettingsService? ECommerceService { get; set; } = default!;
		[Inject] public IDictionaryService? dictionaryService { get; set; } = default!;
		[Inject] public LanguageHelper? _languageHelper { get; set; } = default!;
		[Inject] public IToastService ToastService { get; set; } = default!;
		[Inject] public PosCountryService? countryService { get; set; } = default!;
		[Parameter] public bool AllowAdding { get; set; } = false;
		[Parameter] public bool AllowDeleting { get; set; } = false;
		[Parameter] public bool AllowUpdating { get; set; } = false;
		[Parameter] public byte CourierId { get; set; }

		[Parameter] public List<EComCountriesView> EComCountries { get; set; } = new();
		public SfGrid<EComCountriesView> EComCountriesGrid { get; set; } = new();
		public Dictionary<string, string> langDictionary { get; set; } = new();
		public bool IsRender { get; set; } = false;
		public bool ShowAddNew { get; set; } = false;
		public bool ShowAddNewCity { get; set; } = false;
		public AddNewCountry AddNewCountry { get; set; } = default!;
		public AddNewCity AddNewCity { get; set; } = default!;
		public CompanyCurrencyView Currency { get; set; } = default!;
		public bool ShowDeleteConfirmation { get; set; } = false;
		public bool ShowDiscardConfirmation { get; set; } = false;
		public bool ShowLocationDeleteConfirmation { get; set; } = false;
		public bool ChangeOccured { get; set; } = false;
		/// <summary>
		/// Pending items held between opening a dialog and confirming it; the confirm handlers read
		/// them with the null-forgiving operator, so they must be set first.
		/// </summary>
		public EComCountriesView? CountryDataToDelete { get; set; } = null;
		public EComLocationsView? LocationDataToDelete { get; set; } = null;
		public EComCountriesView? CountryDataToAddLocation { get; set; } = null;
		public List<string> Cities { get; set; } = default!;

		/// <summary>
		/// IsRender turns true only after both the dictionary and the currency load; if either call
		/// throws, it stays false.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			langDictionary = await dictionaryService!.GetDictionary(1354);
			Currency = await ECommerceService!.GetCompanyCurrrency();
			IsRender = true;
		}

		/// <summary>
		/// Offers only cities not already used as locations of this country, compared
		/// case-insensitively, so an existing "Paris" location hides "paris" from the list.
		/// </summary>
		public async Task AddNewDeliveryLocation(EComCountriesView Country)
		{
			CountryDataToAddLocation = Country;

			var locations = Country.ECommerceLocations.ToList();

			Cities = countryService!.GetCitiesForCountry(Country.Name);
			Cities = Cities.Where(a => !locations.Any(b => b.Name.ToLower() == a.ToLower())).ToList();

			// The filtered Cities list is rendered before ShowAddNewCity is raised.
			await InvokeAsync(StateHasChanged);

			ShowAddNewCity = true;
		}

		public void DeleteRecord(EComCountriesView CountryRecord)
		{
			CountryDataToDelete = CountryRecord;
			ShowDeleteConfirmation = true;
		}

		/// <summary>
		/// Runs when a fee box's value changes, so each edit is sent to the service with its new value.
		/// </summary>
		public async void ChangeHasOccured(EComLocationsView comLocationsView)
		{
			// The method is async void, so callers cannot await it; errors are caught here and
			// passed to Error instead.
			try
			{
				await ECommerceService!.UpdateLocation(comLocationsView);
			}
			catch (Exception e)
			{
				await Error!.ProcessError(e, _languageHelper!.IsRTL);
			}
		}

		/// <summary>
		/// Finishes a country deletion started by DeleteRecord. The pending country is cleared only
		/// when every step succeeds.
		/// </summary>
		public async Task Confirmdelete()
		{
			try
			{
				EComCountries.Remove(CountryDataToDelete!);
				await ECommerceService!.DeleteCountry(CountryDataToDelete!);
				await EComCountriesGrid.Refresh();
				ToastService.ShowSuccess(langDictionary!.GetValueOrDefault("The Country has been successfully deleted"));
				CountryDataToDelete = null;
			}
			catch (Exception e)
			{
				await Error!.ProcessError(e, _languageHelper!.IsRTL);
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
				// Finds the owning country through the location's EComCountryId, so the location
				// disappears from the nested list the grid shows.
				EComCountries.Where(v => v.Id == LocationDataToDelete!.EComCountryId).FirstOrDefault()!.ECommerceLocations.Remove(LocationDataToDelete!);
				await ECommerceService!.DeleteLocation(LocationDataToDelete!);
				await EComCountriesGrid.Refresh();
				ToastService.ShowSuccess(langDictionary!.GetValueOrDefault("The location has been successfully deleted"));
				CountryDataToDelete = null;
			}
			catch (Exception e)
			{
				await Error!.ProcessError(e, _languageHelper!.IsRTL);
			}
		}
	}
}
