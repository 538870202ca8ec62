/*
 * Backs a page that lists approved users. On initialization it loads them through UserService and
 * passes any failure to the cascaded Error component. A row click opens that user's page, but only
 * when the permission map has an "ADD" key and the hover flag is off. Denial takes two steps:
 * DenyRequest stores the chosen user, then ConfirmDenial sends the denial and drops that user from
 * the loaded list, while CancelDenial just clears the choice.
 */
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages
{
    public class ApprovedRequestsBase : ComponentBase
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public UserService userService { get; set; }
        [CascadingParameter]
        public Error Error { get; set; } = new();
        [CascadingParameter(Name = "LangDict")]
        public Dictionary<string, string> langDict { get; set; }
        public List<UserDto> ApprovedRequest { get; set; }
        public UserDto SelectedRequest { get; set; }
        public bool HoveringOverFunction { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ApprovedRequest = await userService.GetApprovedUsers();
            }
            catch (Exception e)
            {
                // The list stays null, so nothing is listed; the message goes to the user.
                await Error.ProcessError(e);
            }
        }
        public void SelectedUser(UserDto User, Dictionary<string, string> Perms)
        {
            // A row click does nothing while HandleHover has left the flag set.
            if (HoveringOverFunction)
            {
                return;
            }
            if (Perms.ContainsKey("ADD"))
            {
                NavigationManager.NavigateTo($"/USRM/User/{User.Id}");

            }
        }
        public void HandleHover()
        {
            // This toggles the flag instead of setting it, so an enter call followed by a leave
            // call brings it back to its earlier value.
            HoveringOverFunction = !HoveringOverFunction;

        }
        public void DenyRequest(UserDto user)
        {
            SelectedRequest = user;

        }
        public void CancelDenial()
        {
            SelectedRequest = null;
        }
        public async Task ConfirmDenial()
        {
            await userService.DenyRequest(SelectedRequest.Id);
            // Removing the entry from the local list updates the page without reloading it from
            // the service.
            ApprovedRequest.Remove(SelectedRequest);
            SelectedRequest=null;
        }
    }
}
