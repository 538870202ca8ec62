/*
 * Blazor page component for managing point-of-sale roles. On initialisation it loads a language
 * dictionary and screen permissions, then fetches the first page of roles into a list shown in a
 * Syncfusion grid. Search restarts paging and bumps a version counter so that late responses from
 * earlier fetches are dropped, and GetNextSet appends later pages. The add, view, edit and delete
 * flows switch boolean flags for the panels and dialogs. Saves and deletes call PosRoleService,
 * then patch the local list and refresh the grid rather than refetching.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.PointofSales
{
    [Layout(typeof(PointofSalesLayout))]
    [Authorize]
    public partial class PosUserRoles : ComponentBase
    {
        #region Injected Services
        [Inject] public PosRoleService PosRoleService { get; set; } = default!;

        [Inject] public IDictionaryService dictionaryService { get; set; } = default!;

        [Inject] public LanguageHelper _languageHelper { get; set; } = default!;

        [Inject] public Blazored.Toast.Services.IToastService toastService { get; set; } = default!;
        [Inject] public IAuthService AuthService { get; set; } = default!;
        #endregion

        #region Component State Properties
        public string Message { get; set; } = string.Empty;
        public string ErrorMessage { get; set; } = string.Empty;
        public PosRoleView SelectedPosRole { get; set; } = new();
        public bool ShowNoDeleteDialogBox { get; set; } = false;
        public bool ShowDeleteConfirmation { get; set; } = false;
        public bool ShowCancelConfirmation { get; set; } = false;
        #endregion

        #region UI Visibility Flags
        public bool ShowAddNew { get; set; } = false;
        public bool IsRender { get; set; } = false;
        public bool ViewRoleInfo { get; set; } = false;
        public bool ChangeOccured { get; set; } = false;
        public bool AddNewUser { get; set; } = false;
        public bool ConfirmAddNewUser { get; set; } = false;

        /// <summary>
        /// Backing field for AddExistingUser; the setter clears ErrorMessage whenever the flag
        /// becomes false, so an error from the existing-user dialog does not reappear the next time
        /// it opens.
        /// </summary>
        private bool _addExistingUser = false;
        public bool AddExistingUser
        {
            get => _addExistingUser;
            set
            {
                _addExistingUser = value;
                if (!_addExistingUser)
                {
                    ErrorMessage = string.Empty; // Clear error message when dialog closes
                }
            }
        }
        #endregion

        #region Data Management Properties
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public Dictionary<string, string> AdminPermissions { get; set; } = new();
        public List<PosRoleView> posRoles { get; set; } = new();
        public MetaData metaData { get; set; } = new();
        /// <summary>
        /// Starts at page 1; Search sets it back to 1 and GetNextSet increments it before each
        /// fetch.
        /// </summary>
        public PaginationParams Params { get; set; } = new() { PageNumber = 1 };
        #endregion
        #region Copy Object for Edit
        public PosRoleView Copy { get; set; } = new();
        #endregion

        #region Grid Reference
        public SfGrid<PosRoleView>? Grid { get; set; }
        #endregion

        #region Lifecycle Methods
        protected override async Task OnInitializedAsync()
        {
            langDictionary = await dictionaryService.GetDictionary(241);
            AdminPermissions = await AuthService.GetUserScreenPerms("USR");
            await GetPosRoles();
            // IsRender becomes true only after the dictionary, the permissions and the first page
            // of roles have all been awaited.
            IsRender = true;
        }
        #endregion

        #region Search and Pagination
        public async Task Search()
        {
            Params.PageNumber = 1;
            posRoles = new();
            // Incrementing fetchVersion invalidates any GetPosRoles call still awaiting its
            // response. For example, a fetch started at version 3 returns after Search moved the
            // counter to 4, so its page is discarded instead of being appended to the fresh list.
            fetchVersion++;
            await GetPosRoles();
        }

        public async Task GetNextSet()
        {
            // Paging stops once the last MetaData reports no next page; otherwise the page number
            // advances and that page is appended.
            if (!metaData.HasNext) { return; }
            Params.PageNumber++;
            await GetPosRoles();
        }
        #endregion

        #region CRUD Operations
        private int fetchVersion;

        public async Task GetPosRoles()
        {
            // Captures the counter before the await so the check below can tell whether a Search
            // started while this request was pending.
            var version = fetchVersion;
            var result = await PosRoleService.GetRoles(Params);
            if (version != fetchVersion) { return; }
            if (posRoles is null) { posRoles = new(); }
            // Appends rather than replaces, so successive pages accumulate in posRoles; only
            // Search clears the list.
            posRoles.AddRange(result.List);
            metaData = result.MetaData;
            // Grid can still be null before the component reference is attached; any exception
            // from the refresh is swallowed so the loaded data is kept.
            try { await Grid.Refresh(); } catch (Exception) { }
        }

        public void HandleAddClicked()
        {
            Reset();
            SelectedPosRole = new();
            // Id is set to 0 for a role that has not been created yet; Save later replaces the
            // whole object with the one returned by CreateRole.
            SelectedPosRole.Id = 0;
            ShowAddNew = true;
            ViewRoleInfo = false;
        }

        public void HandleAddNewUser()
        {
            // Hides the role panel while the confirmation message is shown; HandleCancelNewUser
            // restores it.
            Message = "Are you certain you wish to add a new user? This action is irreversible once completed.";
            AddNewUser = true;
            ViewRoleInfo = false;
        }

        public void HandleCancelNewUser()
        {
            ViewRoleInfo = true;
            Message = string.Empty;
            AddNewUser = false;
        }

        public void ConfirmHandleAddNewUser()
        {
            ConfirmAddNewUser = true;
        }

        /// <summary>
        /// The new user is added only to the copy in SelectedPosRole with NewAddition set, and
        /// ChangeOccured is raised, so the role edit is marked as changed.
        /// </summary>
        public void OnUserCreatedHandler(UserDto user)
        {
            ConfirmAddNewUser = false;
            ViewRoleInfo = true;

            // Add the newly created user to the SelectedPosRole.RoleUsers list
            SelectedPosRole.RoleUsers.Add(new UserView
            {
                RoleId = SelectedPosRole.Id,
                UserId = user.Id,
                UserName = user.UserName,
                NewAddition = true,
            });

            ChangeHasOccured();

            // Show a success toast
            toastService.ShowSuccess(langDictionary.GetValueOrDefault("A New User Has Been Added Successfully"));
        }

        public void HandleAddExistingUser()
        {
            AddExistingUser = true;
        }

        public async Task Save()
        {
            // RoleName is the only required field checked; on failure nothing is sent and the form
            // stays open with ErrorMessage set.
            if (string.IsNullOrEmpty(SelectedPosRole.RoleName))
            {
                ErrorMessage = "All Fields With (*) Are Required";
                return;
            }
            // The role returned by the service, not the edited copy, is what gets added to the
            // grid list.
            SelectedPosRole = await PosRoleService.CreateRole(SelectedPosRole);
            posRoles.Add(SelectedPosRole);
            try { await Grid.Refresh(); } catch (Exception) { }
            Reset();

            toastService.ShowSuccess(langDictionary.GetValueOrDefault("A New Role Have Been Added Successfully"));
        }

        public async Task Update()
        {
            if (string.IsNullOrEmpty(SelectedPosRole.RoleName))
            {
                ErrorMessage = "All Fields With (*) Are Required";
                return;
            }
            var updatedRole = await PosRoleService.UpdateRole(SelectedPosRole);
            // The row is matched by Id; if that role is not among the loaded pages, the list is
            // left unchanged and only the grid refresh happens.
            var existingRole = posRoles.FirstOrDefault(v => v.Id == SelectedPosRole.Id);
            if (existingRole != null)
            {
                var index = posRoles.IndexOf(existingRole);
                posRoles[index] = updatedRole;
            }
            try { await Grid.Refresh(); } catch (Exception ) { }
            Reset();

            toastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes Have Been Saved Successfully"));
        }
        #endregion

        #region UI Helper Methods
        /// <summary>
        /// Clears the panel and dialog flags but not Message, ErrorMessage, SelectedPosRole,
        /// ConfirmAddNewUser or AddExistingUser.
        /// </summary>
        public void Reset()
        {
            ShowNoDeleteDialogBox = false;
            ShowDeleteConfirmation = false;
            ShowCancelConfirmation = false;
            ShowAddNew = false;
            ViewRoleInfo = false;
            AddNewUser = false;
            ChangeOccured = false;
        }

        public void ChangeHasOccured()
        {
            ChangeOccured = true;
        }

        public void ViewRole(PosRoleView posRole)
        {
            Reset();
            SelectedPosRole = posRole.Clone();
            // RoleUsers is rebuilt as a new list of cloned users, so adding users to
            // SelectedPosRole never changes the list held by the grid row until Update swaps the
            // row.
            SelectedPosRole.RoleUsers = posRole.RoleUsers.Select(v => v.Clone()).ToList();
            ViewRoleInfo = true;
        }

        public void DeleteRole(PosRoleView posRole)
        {
            Reset();
            // A role that has any users assigned cannot be deleted; only the explanatory dialog is
            // shown.
            if (posRole.RoleUsers.Any())
            {
                Message = "The role cannot be deleted as it is assigned to users.";
                ShowNoDeleteDialogBox = true;
                return;
            }
            // Keeps the row instance itself rather than a clone, so posRoles.Remove in
            // ConfirmDeleteRole can find and remove it.
            SelectedPosRole = posRole;
            Message = "Are You Sure? You Want To Delete The Role.";
            ShowDeleteConfirmation = true;
        }

        public async Task ConfirmDeleteRole()
        {
            await PosRoleService.DeleteRole(SelectedPosRole.Id);
            posRoles.Remove(SelectedPosRole);
            try { await Grid.Refresh(); } catch (Exception ) { };
        }

        /// <summary>
        /// Discarding edits takes two steps: this shows the confirmation, and ConfirmCancel
        /// performs the Reset.
        /// </summary>
        public void Cancel()
        {
            Message = "Are You Sure? You Want To Discard The Changes.";
            ShowCancelConfirmation = true;
        }

        public void ConfirmCancel()
        {
            Reset();
        }
        #endregion
    }
}
