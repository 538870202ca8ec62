/*
 * Backs a dashboard that shows pending user requests, approved users and chart data.
 * OnInitializedAsync loads the dictionary, counts, unapproved users, role counts, company
 * dashboard and approved users one after another, and any exception propagates to the caller. To
 * accept a request, SelectedUser and SelectRole fill approvRequestDto before ApproveRequest sends
 * it. To deny one, DenyRequest sets SelectedRequestToDeny and opens the dialog that ConfirmDenial
 * or CancelDenail closes. The ApprovedRequest_ members apply the same navigation and denial steps
 * to the approved list, and they read the same HoveringOverFunction flag as the pending-request
 * clicks.
 */
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Pages
{
    public class UsersRequestBase : ComponentBase
    {
        [Inject]
        public UserService userService { get; set; }
        [Inject]
        public RoleService roleService { get; set; }
        [Inject]
        public NavigationManager navigationManager { get; set; }
		[Inject]
		public IDictionaryService DictionaryService { get; set; }
        [Inject]
        private ICompanyService CompanyService { get; set; }

		public Dictionary<string, string> langDict { get; set; }
		public Theme Theme { get; set; }
		public List<DetailedRoleDto> UserRoleCount { get; set; } = new List<DetailedRoleDto>();

        /// <summary>
        /// These are fixed chart layout values, and the string values carry their units, such as
        /// "10%" or "20px".
        /// </summary>
        public int ExplodeIndex { get; set; } = 1;
        public string ExplodeRadius { get; set; } = "10%";
        public string Radius { get; set; } = "40%";
        public string ConnectorLength { get; set; } = "20px";
        public int StartAngle { get; set; } = 30;
        public string Size { get; set; } = "12px"; 
        

        public List<UserDto> UserRequests { get; set; } = new List<UserDto>();
        public UserDto SelectedRequestToAccept { get; set; }
        /// <summary>
        /// This starts as an empty UserDto, whereas SelectedRequestToAccept starts as null.
        /// </summary>
        public UserDto SelectedRequestToDeny { get; set; } = new UserDto();
        /// <summary>
        /// One instance is reused for every approval. Its fields are overwritten by later
        /// selections but never reset, so a value from a previous selection stays until it is
        /// replaced.
        /// </summary>
        public ApprovRequestDto approvRequestDto { get; set; } = new ApprovRequestDto();
        public USRMDashboardView USRMDashboardData { get; set; } = new();
        public bool HoveringOverFunction { get; set; }
        public bool ShowConfirmationDialog { get; set; }
        /// <summary>
        /// This becomes true only after every load above has succeeded.
        /// </summary>
        public bool IsRender { get; set; }
        public UsersCount UsersCount { get; set; }

        public List<UserDto> ApprovedRequest { get; set; }
        public UserDto SelectedRequest { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                langDict = await DictionaryService.GetDictionary(1);
                UsersCount = await userService.GetUsersCount();
                UserRequests = await userService.GetUnApprovedUsers();
                UserRoleCount = await userService.GetDashboardUserCount();
                USRMDashboardData= await CompanyService.GetUSRMDashboard();
                ApprovedRequest = await userService.GetApprovedUsers();
                IsRender = true;
            }
            catch (Exception)
            {

                // Rethrowing keeps the original stack trace, so the failure reaches the caller
                // instead of being hidden.
                throw;
            }
        }
        public void DenyRequest(UserDto User)
        {
            SelectedRequestToDeny = User;
            ShowConfirmationDialog = true;          
        }
        public void CancelDenail()
        {
            // Only the dialog closes here; SelectedRequestToDeny keeps the user until the next
            // DenyRequest overwrites it.
            ShowConfirmationDialog = false;
        }
        public async Task ConfirmDenial()
        {
            await userService.DenyRequest(SelectedRequestToDeny.Id);
            UserRequests.Remove(SelectedRequestToDeny);
            SelectedRequestToDeny = null;
            ShowConfirmationDialog = false;
        }
        public async Task ApproveRequest()
        {            
            // This sends whatever user id, contact number and role the DTO holds. If SelectRole
            // has not run for this user, RoleId keeps its earlier value.
            await userService.ApproveRequest(approvRequestDto);
            UserRequests.Remove(SelectedRequestToAccept);
            SelectedRequestToAccept=null;
        }
        public async Task SelectedUser(UserDto user,Dictionary<string,string>Perms)
        {
            // A click counts only when the flag is off and Perms has an "ADD" key. For example, a
            // map holding only "VIEW" leaves the selection unchanged.
            if (HoveringOverFunction || !Perms.ContainsKey("ADD"))
            {
                return;
            }
                SelectedRequestToAccept = user;
                // The id and phone number are copied into the shared DTO, so they stay there even
                // after UnSelectUser clears the selection.
                approvRequestDto.userId = user.Id;
                approvRequestDto.ContactNo = user.PhoneNumber;
        }
        public void UnSelectUser()
        {
            SelectedRequestToAccept = null;
        }
        public void SelectRole(RoleDto role)
        {
            approvRequestDto.RoleId = role.Id;
        }

        public void ApprovedRequest_SelectedUser(UserDto User, Dictionary<string, string> Perms)
        {
            // While the flag is set, nothing happens. Otherwise the page navigates only when "ADD"
            // is present.
            if (!HoveringOverFunction)
            {
                if (Perms.ContainsKey("ADD"))
                {
                    navigationManager.NavigateTo($"/USRM/User/{User.Id}");
                }
                else
                {
                    return;
                }
            }
        }
        public void ApprovedRequest_DenyRequest(UserDto user)
        {
            SelectedRequest = user;

        }
        public void ApprovedRequest_CancelDenial()
        {
            SelectedRequest = null;
        }
        public async Task ApprovedRequest_ConfirmDenial()
        {
            await userService.DenyRequest(SelectedRequest.Id);
            // This updates the approved list locally after the service call returns, so the page
            // needs no reload.
            ApprovedRequest.Remove(SelectedRequest);
            SelectedRequest = null;
        }
    }
}
