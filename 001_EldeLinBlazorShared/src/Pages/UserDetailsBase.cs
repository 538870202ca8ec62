/*
 * Backs a layout that shows and edits one user's details, taking the user id from the route of the
 * page it wraps. Initialization loads a language dictionary and the USRD screen permissions. Each
 * parameter pass reloads the user, the admin flag and, for approved users, a special request, but
 * only when the route id has changed. Edits go into NewDetails, which SetValues refreshes from
 * user on every edit-mode toggle, and a save replaces user with the service's result.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Pages
{
    public class UserDetailsBase : LayoutComponentBase
    {
        [Inject]
        public UserService userService { get; set; }
        [Inject]
        public IAuthService authService { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [CascadingParameter]
        public Dictionary<string, string> Screens { get; set; }

        public int userId { get; set; }
        public bool InEditMode { get; set; }
        public int PrevUserId { get; set; }
        public bool ShowChangePasswordDialog { get; set; }
        public bool IsAdmin { get; set; }
        public bool isSaving { get; set; }
        public bool isRender { get; set; }

        public UpdateUserDetailsRequestDto NewDetails { get; set; } = new UpdateUserDetailsRequestDto();
        public UserDto user { get; set; }
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> LangDict { get; set; } = new Dictionary<string, string>();
        public ApprovalRequest SpecialReq { get; set; } 
        public string NewPassword { get; set; } = string.Empty;

        /// <summary>
        /// Runs once per component instance, so the dictionary and permissions are not fetched
        /// again when only the routed user changes; isRender becomes true only after both calls
        /// return.
        /// </summary>
        protected override async Task OnInitializedAsync() {
            LangDict = await dictionaryService.GetDictionary(8);
            Perms = await authService.GetUserScreenPerms("USRD");
            isRender = true;
        }
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                object id;
                // userId comes from the "userId" route value of the RouteView wrapped in Body. If
                // Body is not a RouteView or the key is absent, the previous userId is kept. A
                // non-numeric value makes int.Parse throw, and the catch below reports it.
                if ((Body.Target as RouteView)?.RouteData.RouteValues?.TryGetValue("userId", out id) == true) { userId = int.Parse(id?.ToString()); }
                
                // PrevUserId starts at 0, so a userId of 0 never triggers a load, and later passes
                // with the same id make no service calls.
                if(PrevUserId != userId)
                {
                    // PrevUserId is updated before the awaits, so a failed load for this id is not
                    // retried on later parameter passes.
                    PrevUserId = userId;
                    user = await userService.GetUserById(userId);
                    IsAdmin = await authService.IsAdmin();
                    // Copies the loaded user into NewDetails before anything else reads it. If
                    // user came back null, this throws and the catch below reports it.
                    SetValues();
                    // SpecialReq is fetched only for approved users and is not cleared otherwise,
                    // so it can keep a value from an earlier user.
                    if (user.Approved == true)
                    {
                        SpecialReq = await userService.GetSpecialReq(userId);
                        
                    }
                }
            }
            catch (System.Exception)
            {
                toastService.ShowError("User details could not be loaded", null);
            }
        }

        /// <summary>
        /// Copies the editable fields from user into the same NewDetails instance, taking UserId
        /// from the route value rather than from user; user must be non-null.
        /// </summary>
        public void SetValues()
        {
            NewDetails.UserName = user.UserName;
            NewDetails.Email = user.Email;
            NewDetails.UserId = userId;
            NewDetails.DisplayName = user.DisplayName;
            NewDetails.IsPosUser = user.IsPosUser;
        }

        /// <summary>
        /// NewDetails is reset from user both on entering and on leaving edit mode, so unsaved
        /// edits are dropped on cancel.
        /// </summary>
        public void ToggleEditMode()
        {
            SetValues();
            InEditMode = !InEditMode;
        }

        public async Task HandleSave()
        {
            try
            {
                isSaving = true;
                // The values ToggleEditMode copies back below come from the DTO the service
                // returned, not from what was typed.
                user = await userService.UpdateUserDetails(NewDetails);
                toastService.ShowSuccess("Changes have been successfully saved", null);
                // isSaving is cleared on success and on failure. If the update throws, edit mode
                // is left on.
                isSaving = false;
                ToggleEditMode();
            }
            catch (System.Exception)
            {
                isSaving = false;
                toastService.ShowError("Changes could not be saved", null);
            }
        }
        /// <summary>
        /// Approved users go back to the approval list and all others to the user list; user must
        /// be loaded.
        /// </summary>
        public void HandleNavBack()
        {
            if(user.Approved == true)
            {
                NavigationManager.NavigateTo("/USRM/ApproveRequest");
            }
            else
            {
                NavigationManager.NavigateTo("/USRM/User");
            }          
        }

        public async Task AcceptRequest()
        {
          await userService.AcceptRequest(userId);
          NavigationManager.NavigateTo("/USRM/ApproveRequest");
        }

        public async Task ChangePassword()
        {
            try
            {
                // The dialog closes and the success toast shows only if this call returns; if it
                // throws, the dialog stays open and nothing is shown.
                await userService.ChangePassword(NewPassword, userId);
                ShowChangePasswordDialog = false;
				toastService.ShowSuccess(LangDict.GetValueOrDefault("Changes have been successfully saved"), null);
			}
			catch (System.Exception)
            {
            }
        }
    }
}
