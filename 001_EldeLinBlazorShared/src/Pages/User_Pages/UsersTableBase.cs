/*
 * Drives a users table whose selection state lives in the cascaded User container. Its handlers
 * change container.SelectedUserIds in place. Select-all adds or removes every listed user except
 * Id 2, while selectUser toggles one id. A row click opens the user's page only when the pointer
 * is not over a checkbox and Screens contains "USRD".
 */
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace EldeLin.Blazor.Shared.Pages.User_Pages
{
    public class UsersTableBase : ComponentBase
    {
        [CascadingParameter]
        public User container { get; set; }
        [CascadingParameter]
        public Dictionary<string, string> Screens { get; set; }
        [CascadingParameter]
        protected Task<AuthenticationState> AuthStat { get; set; }
        [Inject]
        public NavigationManager NavManager { get; set; }
        public bool selectAllUsers = false;
        public bool HoverOverCheckBox { get; set; } = false;
        public void HandleSelectAll(bool state)
        {
            selectAllUsers = state;
            if (selectAllUsers)
            {
                // Union skips duplicates and leaves out Id 2: selected [5] with listed ids [1,2,3]
                // gives [5,1,3].
                container.SelectedUserIds = container.SelectedUserIds.Union(container.usersList.Where(u => u.Id != 2).Select(u => u.Id)).ToList();
            }
            else
            {
                // Removes only listed ids other than 2: [5,1,3,2] becomes [5,2], so ids not in the
                // current list stay selected.
                container.SelectedUserIds.RemoveAll(su => container.usersList.Any(u => u.Id == su && u.Id != 2));
            }
        }
        public void HandleHoverOverCheckBox(bool value)
        {
            HoverOverCheckBox = value;
            
        }
        /// <summary>
        /// Calls StateHasChanged because callers outside this component's own events would not
        /// trigger a re-render.
        /// </summary>
        public void SetSelectAll(bool value)
        {
            selectAllUsers = value;
            this.StateHasChanged();
        }
        public void selectUser(UserDto user)
        {

            if (container.SelectedUserIds.Contains(user.Id))
            {
                container.SelectedUserIds.Remove(user.Id);
            }
            else
            {
                container.SelectedUserIds.Add(user.Id);
            }
        }
        public void HandleUserCLick(UserDto user)
        {
            // The hover check keeps a checkbox click from also opening the user page.
            if (!HoverOverCheckBox && Screens.ContainsKey("USRD"))
                NavManager.NavigateTo($@"/USRM/User/{user.Id}");

        }
    }
}
