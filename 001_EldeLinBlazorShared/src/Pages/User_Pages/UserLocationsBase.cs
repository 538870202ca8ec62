/*
 * Backs a page that lists the locations a user can access and lets the user add or remove them.
 * OnParametersSetAsync loads the list for userId from the user-location service, and GetModules
 * pages through all locations for the picker. Adding and deleting each take two steps: a click
 * sets AddModule or LocationToDelete, and a confirm handler calls the service and then updates the
 * local Locations list so the page changes without reloading. The cancel handlers clear that
 * pending state.
 */
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Pages.User_Pages
{
    public class UserLocationsBase : ComponentBase
    {
        [Parameter]
        public int userId { get; set; }
        [Inject]
        public IUserLocationAccessService locService { get; set; }
        [Inject]
        public ILocationsService locationsService { get; set; }
        [Inject]
        public IAuthService authService { get; set; }
        /// <summary>
        /// Starts empty so the page can render and Add can be called before the first load
        /// finishes.
        /// </summary>
        public List<UserLocationAccessView> Locations { get; set; } = new List<UserLocationAccessView>();
        public Dictionary<string, string> Perms { get; set; }
        public bool AddModule { get; set; }
        public string AddModuleErrorMessage { get; set; }
        /// <summary>
        /// Holds the row waiting for delete confirmation between the click and the confirm or
        /// cancel.
        /// </summary>
        public UserLocationAccessView LocationToDelete { get; set; }


        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Replaces the whole list, so any local additions are dropped when userId changes.
                Locations = (await locService.GetLocationsByUserId(userId)).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Hands paging straight to the locations service so the picker can load one page at a
        /// time.
        /// </summary>
        public async Task<EldeLin.Blazor.Shared.ResponseDto.PagedList<LocationsView>> GetModules(PaginationParams paginationParams)
        {
            try
            {
                return await locationsService.GetLocationsV2(paginationParams);
            }
            catch (Exception)
            {
                throw;
            }

        }
        public async Task HandleAddClicked()
        {
            AddModule = true;
        }
        public async Task HandleAddConfirmed(List<LocationsView> SelectedLocation)
        {
            try
            {
                // Throwing here sends the empty case into the catch below, where the message
                // becomes AddModuleErrorMessage.
                if (SelectedLocation == null || SelectedLocation.Count == 0)
                {
                    throw new Exception("No location Has Been Selected");
                }
                // Only the first selected location becomes the request, so selecting [A, B] adds
                // only A.
                var RequestDto = SelectedLocation.Select(v => new UserLocationAccessView { UserId = userId, LocationId = v.Id, LocationName = v.LocationName }).First();
                await locService.AddUserLocatioin(RequestDto);
                // Added locally only after the service call returns, so a failed add does not show
                // up in the list.
                Locations.Add(RequestDto);
            }
            catch (Exception ex)
            {
                // AddModule is left true, so the add panel stays open and shows the error.
                AddModuleErrorMessage = ex.Message;
            }
        }
        public void HandleCancelAddition()
        {
            AddModule = false;
            AddModuleErrorMessage = "";
        }
        public void HandleDeleteClicked(UserLocationAccessView loc)
        {
            LocationToDelete = loc;
        }
        public async Task HandleDeleteConfirmed()
        {

            // Removes the row by reference, so it must be the same object that is in Locations.
            await locService.DeleteUserLocatioin(LocationToDelete);
            Locations.Remove(LocationToDelete);
            LocationToDelete = null;

        }
        public void HandleCancelClicked()
        {
            LocationToDelete = null;
        }
    }
}
