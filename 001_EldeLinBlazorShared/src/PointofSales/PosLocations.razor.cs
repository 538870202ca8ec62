/*
 * Blazor page that lists the shop locations a user has access to and opens a location's profile
 * when a grid row is double-clicked. On initialization it loads shop locations and user location
 * access entries, keeps only the locations that appear in the access list, and loads dictionary 29
 * into OPDictionary.
 */
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;

using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Net.Http;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.PointofSales
{
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/PosProfile")]
    public partial class PosLocations : ComponentBase
    {

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public ILocationService LocationService { get; set; }

        [Inject]
        public IDictionaryService DictionaryService { get; set; }


        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }

        [Inject]
		public LanguageHelper _languageHelper { get; set; }

        [Inject] private HttpClient Http { get; set; }

        public List<LocationViewModel> locationDtos { get; set; } = new List<LocationViewModel>();
        public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();

        public Dictionary<string, string> OPDictionary { get; set; }

        public bool IsItOffice { get; set; } = false;
        public bool Render { get; set; } = false;
        public bool IsShop { get; set; } = false;

        public SfGrid<LocationViewModel> LocationGrid { get; set; } = new SfGrid<LocationViewModel>();

        protected override async Task OnInitializedAsync()
        {
            locationDtos = (await LocationService.ReturnShopLocations()).ToList();
            UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
            // Runs after both loads and keeps a location only if some access entry's LocationId
            // equals its Id. For example, locations 1, 2 and 3 with entries for 2 and 5 leave only
            // location 2, and an empty access list leaves no locations.
            locationDtos = locationDtos.Where(item => UserLocations.Any(v => v.LocationId == item.Id)).ToList();
            OPDictionary = await DictionaryService.GetDictionary(29);
        }

        public void OnDblClick(RecordDoubleClickEventArgs<LocationViewModel> args)
        {
            // Builds the target route from the double-clicked row's Id, so Id 7 goes to
            // /PosProfile/7.
            NavigationManager.NavigateTo($"/PosProfile/{args.RowData.Id}");
        }
    }
}
