/*
 * Wraps the user endpoints with one request per method through HttpClientHelper and keeps no local
 * state. GetUsers is paged and builds its query from PaginationParams, while the unapproved and
 * approved lists arrive whole. Activation, password and approval calls go through Update and
 * return the bool from the server's reply. Reads and creation return the deserialised dto
 * unchanged.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/User: the tenant's users, their activation and passwords, and the sign-up
    /// requests waiting for approval.
    /// </summary>
    public class UserService
    {
        private readonly HttpClientHelper httpClientHelper;

        public UserService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<PagedList<UserDto>> GetUsers(PaginationParams paginationParams)
        {
            // A null SearchString becomes empty and is percent-encoded. Page 2, size 20 and search
            // "ann lee" give api/User?SearchString=ann%20lee&PageNumber=2&PageSize=20. A null
            // paginationParams throws before any request.
            return await httpClientHelper.Get<PagedList<UserDto>>($"api/User?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }

        public async Task<UserDto> GetUserById(int userId)
        {
            return await httpClientHelper.Get<UserDto>($"api/User/{userId}", true);
        }

        public async Task<UserExtraDetailsDto> GetUserDetails(int Id)
        {
            return await httpClientHelper.Get<UserExtraDetailsDto>($"api/User/Details/{Id}", true);
        }

        public async Task<UsersCount> GetUsersCount()
        {
            return await httpClientHelper.Get<UsersCount>("api/User/Count", true);
        }

        /// <summary>
        /// The roles with how many users hold each.
        /// </summary>
        public async Task<List<DetailedRoleDto>> GetDashboardUserCount()
        {
            // Returns a list of DetailedRoleDto from the RoleCount route.
            return await httpClientHelper.Get<List<DetailedRoleDto>>("api/User/RoleCount", true);
        }

        /// <summary>
        /// Whether the subscription allows another user.
        /// </summary>
        public async Task<bool> AllowAddUsers()
        {
            // A bare bool that screens can check before offering AddUser.
            return await httpClientHelper.Get<bool>("api/User/AllowAddUsers", true);
        }

        public async Task<CreateUserResposneDto> AddUser(CreateUserRequestDto createUserRequestDto)
        {
            // The response type comes first in the type arguments and the request type second, as
            // in the other Add calls.
            return await httpClientHelper.Add<CreateUserResposneDto, CreateUserRequestDto>("api/User", createUserRequestDto, true);
        }

        public async Task<UserDto> UpdateUserDetails(UpdateUserDetailsRequestDto updateUserDetails)
        {
            // Sends the details to the collection route without an id in the URL, so the dto
            // itself must identify the user.
            return await httpClientHelper.Update<UserDto, UpdateUserDetailsRequestDto>("api/User", updateUserDetails, true);
        }

        public async Task<bool> ActivateUser(UpdateUserActivityDto updateUserActivity)
        {
            // Activation and deactivation send the same dto type to different routes, so the route
            // alone picks the direction.
            return await httpClientHelper.Update<bool, UpdateUserActivityDto>("api/User/Activate", updateUserActivity, true);
        }

        public async Task<bool> DeactivateUser(UpdateUserActivityDto updateUserActivity)
        {
            return await httpClientHelper.Update<bool, UpdateUserActivityDto>("api/User/Deactivate", updateUserActivity, true);
        }

        /// <summary>
        /// An administrator sets another user's password.
        /// </summary>
        public async Task<bool> ChangePassword(string NewPassword, int userId)
        {
            // The new password string is the whole body argument, and the target user's id goes in
            // the route.
            return await httpClientHelper.Update<bool, string>($"api/User/ChangePassword/{userId}", NewPassword, true);
        }

        /// <summary>
        /// The signed-in user changes their own password, giving the current one.
        /// </summary>
        public async Task<bool> ChangePasswrod(ChangePasswordView changePasswordView)
        {
            // Unlike ChangePassword, no user id is sent; the view alone goes to ChangeOwnPassword.
            return await httpClientHelper.Update<bool, ChangePasswordView>("api/User/ChangeOwnPassword", changePasswordView, true);
        }

        public async Task<List<UserDto>> GetUnApprovedUsers()
        {
            return await httpClientHelper.Get<List<UserDto>>("api/User/UnApproved", true);
        }

        public async Task<List<UserDto>> GetApprovedUsers()
        {
            return await httpClientHelper.Get<List<UserDto>>("api/User/Approved", true);
        }

        public async Task<ApprovalRequest> GetSpecialReq(int userId)
        {
            // Reads the approval request for one user id.
            return await httpClientHelper.Get<ApprovalRequest>($"api/User/SpecialRequest/{userId}", true);
        }

        public async Task<bool> AcceptRequest(int userId)
        {
            // AcceptRequest and DenyRequest pass only an id in the route, while ApproveRequest
            // sends a whole ApprovRequestDto.
            return await httpClientHelper.Update<bool>($"api/User/AcceptRequest/{userId}", true);
        }

        public async Task<bool> ApproveRequest(ApprovRequestDto approvRequestDto)
        {
            return await httpClientHelper.Update<bool, ApprovRequestDto>("api/User/ApproveRequest", approvRequestDto, true);
        }

        public async Task<bool> DenyRequest(int Id)
        {
            return await httpClientHelper.Update<bool>($"api/User/DenyRequest/{Id}", true);
        }
    }
}
