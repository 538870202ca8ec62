/*
 * Backs a paged user list with bulk activation. Initialization loads dictionary 7 and the "USR"
 * screen permissions, then fetches the first page of 20 users. IsRender becomes true only if every
 * step succeeds. Search and paging change userParams and call GetUsers, which replaces usersList
 * and metaData. SelectedUserIds carries the chosen users across pages. The bulk actions send those
 * ids, update the loaded rows' Active flags, clear the selection and show a toast whose text comes
 * from the dictionary. Adding a user first asks the service whether another user is allowed.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Pages
{
    public class UserBase : ComponentBase
    {
        #region Properties

        [Inject]
        public UserService userService { get; set; }
        [Inject]
        public IAuthService authService { get; set; }

        [Inject]
        public NavigationManager NavManager { get; set; }

        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        [Inject]
        public IToastService toastService { get; set; }

        public MetaData metaData { get; set; } = new MetaData();
        /// <summary>
        /// PageSize is left unset here and is set to 20 in OnInitializedAsync before the first
        /// fetch.
        /// </summary>
        public PaginationParams userParams { get; set; } = new PaginationParams() { PageNumber = 1 };

        public string SearchString { get; set; } = string.Empty;

        /// <summary>
        /// Ids stay in this list across page changes, so a selection can include users that are not
        /// on the current page.
        /// </summary>
        public List<int> SelectedUserIds { get; set; } = new List<int>();

        public IEnumerable<UserDto> usersList { get; set; }

        public bool ShowUserModal { get; set; }

        public bool IsRender { get; set; }

        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();

        public Pages.User_Pages.UsersTable UsersTable { get; set; }

        public Dictionary<string, string> dictionary { get; set; } = new Dictionary<string, string>();

        #endregion

        protected override async Task OnInitializedAsync()
        {
            try
            {
                dictionary = await dictionaryService.GetDictionary(7);

                Perms = await authService.GetUserScreenPerms("USR");

                userParams.PageSize = 20;
                await GetUsers();

                // Any exception in the steps above is caught and ignored, which leaves IsRender
                // false.
                IsRender = true;
            }
            catch (Exception)
            {

            }
        }

        public async Task GetUsers(bool IsRefresh = false)
        {
            var reponse = await userService.GetUsers(userParams);
            metaData = reponse.MetaData;

            if (usersList == null || IsRefresh)
            {
                usersList = new List<UserDto>();
            }
            // The list is replaced rather than appended to, so usersList only ever holds the page
            // userParams points at.
            usersList = reponse.List;
        }

        public async Task HandleSearch(KeyboardEventArgs e)
        {
            // Only the two Enter keys start a search. Paging restarts at 1 so an old page number
            // is not applied to the new results.
            if (e.Code == "Enter" || e.Code == "NumpadEnter")
            {
                userParams.PageNumber = 1;
                await GetUsers();
            }
        }

        public void ResetSelection()
        {
            // The Selected flag is cleared only on rows of the loaded page. Ids from other pages
            // are dropped by the reset below without touching those rows.
            foreach (var user in usersList.Where(v => SelectedUserIds.Contains(v.Id)))
            {
                user.Selected = false;
            }

            SelectedUserIds = new List<int>();
        }

        public async Task HandleMultiActivate()
        {
            if (SelectedUserIds != null && SelectedUserIds.Count() > 0)
            {
                await userService.ActivateUser(new UpdateUserActivityDto { UserId = SelectedUserIds });

                // The loaded rows are updated locally instead of being fetched again, so the table
                // shows the new state without another request.
                foreach (var user in usersList.Where(v => SelectedUserIds.Contains(v.Id)))
                { user.Active = true; };

                ResetSelection();

                // GetValueOrDefault returns null for a missing key, so the toast text depends on
                // the dictionary holding this exact phrase.
                toastService.ShowSuccess(dictionary.GetValueOrDefault("Changes has been Saved successfully"));
            }
            else
            {
                toastService.ShowWarning(dictionary.GetValueOrDefault("No Selection has been made"));
            }
        }

        public async Task HandleMultiDeatcivate()
        {
            if (SelectedUserIds != null && SelectedUserIds.Count() > 0)
            {
                await userService.DeactivateUser(new UpdateUserActivityDto { UserId = SelectedUserIds });

                foreach (var user in usersList.Where(v => SelectedUserIds.Contains(v.Id)))
                { user.Active = false; };

                ResetSelection();

                toastService.ShowSuccess(dictionary.GetValueOrDefault("Changes has been Saved successfully"));
            }
            else
            {
                toastService.ShowWarning(dictionary.GetValueOrDefault("No Selection has been made"));
            }
        }

        public async Task Next()
        {
            userParams.PageNumber++;
            await GetUsers();

            // The select-all box reflects whether every user on the new page is already selected.
            // For example, 20 rows with 19 selected gives false, and an empty page gives true.
            if (UsersTable != null) UsersTable.SetSelectAll(usersList.All(u => SelectedUserIds.Contains(u.Id)));
        }

        public async Task Back()
        {
            userParams.PageNumber--;
            await GetUsers();

            if (UsersTable != null) UsersTable.SetSelectAll(usersList.All(u => SelectedUserIds.Contains(u.Id)));
        }

        public async void HandleAddUserClicked()
        {
            var resp = await userService.AllowAddUsers();

            // The modal opens only when the service allows another user. Otherwise a warning toast
            // explains the limit.
            if (resp)
            {
                ShowUserModal = true;
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                toastService.ShowWarning(dictionary.GetValueOrDefault("You have reached the maximum number of users, you can deactivate a user or purchase additional user through our website"));
            }
        }

        public void OnUserCreatedHandler(UserDto user)
        {
            try
            {
                // The target route is built from the new user's Id, so an Id of 42 gives
                // "/USRM/User/42".
                NavManager.NavigateTo("/USRM/User/" + user.Id);
            }
            catch (Exception)
            {

            }
        }
    }
}
