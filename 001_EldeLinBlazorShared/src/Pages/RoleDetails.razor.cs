/*
 * Backs a page that shows one role and lets the user edit its name and department. The role id
 * comes from the Id route value of the RouteView in Body. Loading fetches the role and a language
 * dictionary and copies the role into updateRoleDetailsDto. ToggleEditMode re-copies the role and
 * loads departments; HandleSave sends the DTO through RoleService. Errors from loading or saving
 * are kept as ErrorMessage text.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.ViewModels;


namespace EldeLin.Blazor.Shared.Pages
{

    public class RoleDetailsBase:LayoutComponentBase
    {
        [Inject]
        public Services.Contracts.IDepartmentService departmentService { get; set; } = null!;

        [Inject]
        public HttpClientHelper httpClientHelper { get; set; } = null!;

        [Inject] private NavigationManager navigationManager { get; set; } = null!;

        [Inject]
        public RoleService roleService { get; set; } = null!;
        [Inject]
		public Services.Contracts.IDictionaryService dictionaryService { get; set; } = null!;

		/// <summary>
		/// Only Screens is a cascading parameter; langDict below is a plain property filled during
		/// loading.
		/// </summary>
		[CascadingParameter]

		public Dictionary<string,string> Screens { get; set; } = null!;
		public Dictionary<string, string> langDict { get; set; } = null!;

        public bool isSaving { get; set; }
        /// <summary>
        /// Loading runs on every parameter set, including right after the first initialization; for
        /// route Id 5 the second call sees RoleId already 5 and returns without refetching.
        /// </summary>
        protected override Task OnParametersSetAsync() => OnInitializedAsync();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                object? idvl = null;
                // Without an Id route value RoleId keeps its current value, 0 at first, and that
                // role is requested.
                if ((Body.Target as RouteView)?.RouteData.RouteValues?.TryGetValue("Id", out idvl) == true)
                {
                    // int.Parse throws on a non-numeric Id, and the catch below turns that into
                    // ErrorMessage.
                    int prevId = int.Parse(idvl?.ToString()!);
                    if (prevId==RoleId)
                    {
                        // The id is already loaded, so the current role and any edits in the DTO
                        // are kept.
                        return;
                    }
                    else RoleId = prevId;
                }

                // Any failure here leaves Role and langDict null, with the message kept in
                // ErrorMessage.
                Role = await roleService.GetRole(RoleId);
                langDict = await dictionaryService.GetDictionary(8);
                updateRoleDetailsDto = new UpdateRoleDetailsDto
				{
					RoleId = RoleId,
					RoleName = Role.Name,
					DepartmentId = Role.DepartmentId
				};


			}
            catch (Exception e)
            {
                ErrorMessage = e.Message;
            }
        }
        public bool InEditMode { get; set; }
        public DetailedRoleDto Role { get; set; } = null!;
        public int RoleId { get; set; } = 0;

        public async Task ToggleEditMode()
        {
            if (Role is null)
            {
                return;
            }
            // Re-copying from Role on each toggle drops unsaved edits when leaving edit mode and
            // starts from the saved values when entering it.
            updateRoleDetailsDto.RoleId = RoleId;
            updateRoleDetailsDto.RoleName = Role.Name;
            updateRoleDetailsDto.DepartmentId = Role.DepartmentId;
            InEditMode = !InEditMode;
            if (InEditMode)
            {
                await GetDepartments();
            }
        }
        public IEnumerable<Department> Departments { get; set; } = null!;
        public async Task GetDepartments()
        {
            Departments = await departmentService.GetDepartments();
        }

        public async Task HandleSave()
        {
            try
            {
                isSaving = true;
                // The role returned by the update replaces Role, so the view shows the values the
                // service returned.
                Role = await roleService.UpdateRole(updateRoleDetailsDto);
                isSaving = false;
                InEditMode = false;
            }
            catch (Exception e)
            {
                this.ErrorMessage=e.Message;    
            }

        }
        public UpdateRoleDetailsDto updateRoleDetailsDto { get; set; } = new UpdateRoleDetailsDto();
        public string ErrorMessage { get; set; } = string.Empty;

    }

}
