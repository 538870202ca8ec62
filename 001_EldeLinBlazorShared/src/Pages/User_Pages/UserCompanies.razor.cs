/*
 * Shows one user's companies and, under each company, the locations that user may access. It lets
 * an editor add or remove companies and locations and pick the main company and the default
 * location. Each action calls the company or location service, edits the in-memory lists, reloads
 * everything through UpdateGrid and shows a localized toast. AddModule and AddLocation open the
 * two picker dialogs. HanldeAddLocationClicked must run before GetLocations and
 * HandleAddLocationConfirmed, because both read the SelectedCompany it sets.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Formats.Asn1;
using Blazored.Toast.Configuration;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.inputs;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using System.Net.NetworkInformation;

namespace EldeLin.Blazor.Shared.Pages.User_Pages
{
    [Authorize]
    [Layout(typeof(UserDetails))]
    [Route("/USRM/User/{userId:int}/Companies")]
    public partial class UserCompanies : Microsoft.AspNetCore.Components.ComponentBase
    {

        [Inject]
        public ICompanyService CompaniesService { get; set; }

        [Inject]
        public ILocationsService locationsService { get; set; }

        [Inject]
        public IUserLocationAccessService locService { get; set; }

        [Inject]
        public IAuthService authService { get; set; }

        [Inject]

        public Blazored.Toast.Services.IToastService toastService { get; set; }
        [Parameter]
        public int userId { get; set; }

        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();

        [CascadingParameter(Name = "LangDict")]
        public Dictionary<string, string> langDict { get; set; }

        public SfGrid<UserCompanyView> Grid { get; set; } = new SfGrid<UserCompanyView>();

        public List<UserCompanyView> Companies { get; set; } = new List<UserCompanyView>();


        public int pageSize { get; set; } = 10;

        public UserCompanyView? SelectedCompany { get; set; }



        public bool AddModule { get; set; } = false;

        public bool AddLocation { get; set; } = false;

        public string AddModuleErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// Holds the userId whose companies were last loaded. It starts at 0, so the first load
        /// happens for any nonzero userId.
        /// </summary>
        public int PrevId { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // Blazor calls this on every parameter change, including cascaded langDict
                // updates, so the fetch is skipped unless the route's userId actually changed.
                if (userId == PrevId) return;
                PrevId = userId;
                Companies = (await CompaniesService.GetUserCompanies(userId)).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }


        public async Task UpdateGrid()
        {
            // Replaces Companies with a fresh server copy, dropping any local edits made before
            // the call. Errors from the grid refresh are swallowed, so the reloaded list is kept
            // even if the grid cannot redraw.
            Companies = (await CompaniesService.GetUserCompanies(userId)).ToList();
            try
            {
                await Grid.Refresh();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Supplies the add-company picker with pages of all companies, passing the picker's paging
        /// parameters straight to the service.
        /// </summary>
        public async Task<PagedList<CompaniesView>> GetModules(PaginationParams paginationParams)
        {
            try
            {
                return await CompaniesService.GetCompaniesV2(paginationParams);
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

        public async Task HandleAddConfirmed(List<CompaniesView> SelectedLocation)
        {
            try
            {
                // This localized error is caught below and shown through AddModuleErrorMessage. If
                // the key is missing, the indexer throws KeyNotFoundException and that message is
                // shown instead.
                if (SelectedLocation == null || SelectedLocation.Count == 0)
                {
                    throw new Exception(langDict["No Company Has Been Selected"]);
                }

                // Only the first selected company is saved. For example, picking three companies
                // adds just the first one.
                var RequestDto = SelectedLocation.Select(v => new UserCompanyView()
                {
                    UserId = userId,
                    CompanyId = v.Id,
                    CompanyName = v.CompanyName
                }).First();
                await CompaniesService.AddUserCompany(RequestDto);
                // The reload below overwrites this local add. The add still keeps the list current
                // if the reload throws, because that error is ignored.
                Companies.Add(RequestDto);
                AddModule = false;
                try { await UpdateGrid(); } catch (Exception) { }
                // GetValueOrDefault yields null when the key is absent, so a missing translation
                // shows an empty toast rather than throwing.
                toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
            }
            catch (Exception ex)
            {
                AddModuleErrorMessage = ex.Message;
            }

        }

        public void HandleCancelAddition()
        {
            AddModule = false;
            AddModuleErrorMessage = "";
        }

        public async Task HandleDeleteConfirmed(UserCompanyView CompanyToDelete)
        {
            // There is no try here, so a failed delete propagates to the caller and the local list
            // is left unchanged.
            await CompaniesService.DeleteUserCompany(CompanyToDelete);
            Companies.Remove(CompanyToDelete);
            try { await UpdateGrid(); } catch (Exception) { }
            toastService.ShowSuccess(langDict.GetValueOrDefault("Company has been Removed Successfully"));
        }

        public async Task ChangeMainCompany(UserCompanyView userCompany)
        {
            // Clears the previous main locally so at most one entry is flagged. The service then
            // receives only the new main entry.
            var oldMain = Companies.FirstOrDefault(v => v.MainCompany == true);
            if (oldMain != null) oldMain.MainCompany = false;
            userCompany.MainCompany = true;
            await CompaniesService.ChangeMainCompany(userCompany);
            try { await UpdateGrid(); } catch (Exception) { }
            toastService.ShowSuccess(langDict.GetValueOrDefault("Main Company has been Changed Successfully"));
        }


        public async Task ChangeMainLocation(UserCompanyView SelectedCompany, UserLocationAccessView location)
        {
            // Clearing the old default and setting the new one are two separate saves. If the
            // second save fails, the first has already been stored.
            var loc = SelectedCompany.locations.Where(v => v.IsDefault).FirstOrDefault();
            if (loc != null)
            {
                loc.IsDefault = false;
                await locService.UpdateDefaultLocation(loc);

            }
            location.IsDefault = true;
            await locService.UpdateDefaultLocation(location);
            try { await UpdateGrid(); } catch (Exception) { }
            toastService.ShowSuccess(langDict.GetValueOrDefault("Main Company has been Changed Successfully"));
        }


        public async Task<PagedList<LocationsView>> GetLocations(PaginationParams paginationParams)
        {
            try
            {
                // Throws NullReferenceException if SelectedCompany was never set by
                // HanldeAddLocationClicked.
                return await locationsService.GetCompanyLocationsV2(SelectedCompany.CompanyId,paginationParams);
            }
            catch (Exception)
            {
                throw;
            }

        }


        public async Task HandleLocationDeleteConfirmed(UserCompanyView SelectedCompany,UserLocationAccessView LocationToDelete)
        {
            // A null location is ignored, with no service call and no toast.
            if (LocationToDelete == null) return;
            await locService.DeleteUserLocatioin(LocationToDelete);
            SelectedCompany.locations.Remove(LocationToDelete);
            try { await UpdateGrid(); } catch (Exception) { }

            toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
        }

        public void HanldeAddLocationClicked(UserCompanyView userCompany)
        {
            SelectedCompany = userCompany;
            AddLocation = true;
        }

        public async Task HandleAddLocationConfirmed(List<LocationsView> location)
        {
            try
            {
                // Only the first picked location is used. Both Id and LocationId take that
                // location's Id.
                var userLoc = location.Select(v => new UserLocationAccessView()
                {
                    Id = v.Id,
                    LocationId = v.Id,
                    UserId = userId,
                    LocationName = v.LocationName
                }).First();
                // A company's first location becomes its default automatically. For example, a
                // company with 0 locations gets the new one flagged IsDefault.
                if (SelectedCompany.locations.Count == 0) userLoc.IsDefault = true;
                await locService.AddUserLocatioin(userLoc);

                SelectedCompany.locations.Add(userLoc);
                AddLocation = false;
                try { await UpdateGrid(); } catch (Exception) { }
                toastService.ShowSuccess(langDict.GetValueOrDefault("Changes has been Saved Successfully"));
            }
            catch (Exception ex)
            {
                // Location errors reuse the company dialog's error field.
                AddModuleErrorMessage = ex.Message;
            }

        }
    }
}
