/*
 * Blazor page that starts a new asset transfer between two of the user's locations. On
 * initialization it loads a lookup dictionary from the asset service and the current user's
 * accessible locations, and offers that same list as the end-location choices. The user picks a
 * first and an end location. CreateNewTransfer then builds a document header from those two
 * choices, has the service create it, and navigates to the page for the newly created transfer.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    [Route("/AssetAddNewTransfer")]
    public partial class AssetAddNewTransfer
    {
        /// <summary>
        /// Set to true by OpenDialog, which then calls StateHasChanged so the page re-renders with
        /// the new value.
        /// </summary>
        private bool IsVisible { get; set; }

        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        [Inject] public ICustomRouteService CustomRouteService { get; set; }
        [Inject] public IAssetsGrnService GrnService { get; set; }
        [Inject] public IAssetsDocumentsService PurchaseOrderService { get; set; }
        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject] public IPolicySetupService PolicySetupService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }

        public List<PolicySetupViewModel> policiesViewModel { get; set; }
        public List<UserLocationAccessView> UserLocations { get; set; }
        public List<UserLocationAccessView> EndLocations { get; set; }
        public List<UserLocationAccessView> FirstLocations { get; set; }
        public bool ShowCustomRouteAdd { get; set; }
        public int SearchType { get; set; }
        public Dictionary<string, string> INTDictionary { get; set; }

        public bool ShowLocations { get; set; } = true;
        public bool ShowLastLocations { get; set; } = true;
        public short EndLocation { get; set; }
        public short FirstLocation { get; set; }
        public string DOReference { get; set; }
        public bool? fullroute = false;
        public bool usecustomroute = true;
        public byte customroute { get; set; } = 1;

        protected override async Task OnInitializedAsync()
        {
            INTDictionary = await GrnService.GetDictionary(35);
            UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
            // EndLocations is the same list instance as UserLocations, not a copy, so any change
            // to one shows in the other.
            EndLocations = UserLocations;
            
        }



        public void OpenDialog()
        {
            IsVisible = true;
            StateHasChanged();
        }
        public async void CreateNewTransfer()
        {
            // Choosing the same location for both ends does nothing: no header is created, no
            // navigation happens and the user gets no message.
            if (FirstLocation == EndLocation)
                return;
            AssetsGrnHeader temp_header = new AssetsGrnHeader();
            temp_header.DocumentTypeId = 11;
            temp_header.TargetLocationId = FirstLocation;
            temp_header.SourceType = false;
            // The end location goes into SupplierId, while the first location becomes the target
            // location.
            temp_header.SupplierId = EndLocation;
            temp_header.CurrencyId = 0;
            temp_header.DocumentDate = DateTime.Now;

            // The header returned by the service replaces the local one, and its Id builds the
            // route, so an Id of 42 navigates to /AssetsTransfers/42.
            temp_header = await GrnService.CreateGrnHeader(temp_header);

            NavigationManager.NavigateTo($"/AssetsTransfers/{temp_header.Id}");
        }


        public void ShowAddButton()
        {
            // Only raises the flag; nothing in this class sets it back to false.
            ShowCustomRouteAdd = true;
        }

    }
}
