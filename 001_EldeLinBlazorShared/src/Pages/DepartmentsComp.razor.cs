/*
 * Backs an authorized department grid page: on start it loads the user's permissions for screen
 * code HDEP, a translation dictionary, the department list and the locations, then flags the page
 * ready. The grid is bound through the Department reference; Save and Cancel end or close its
 * edit, and ActionBeginHandler does the service work for each save or delete. CDictionary supplies
 * every header, button and toast text, so it must be loaded before any of these run. Failures go
 * to the cascaded Error component, or to a localized warning toast for validation errors.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;

namespace EldeLin.Blazor.Shared.Pages
{
    [Authorize]
    public partial class DepartmentsComp
    {
        #region Variable and Properties
        /// <summary>
        /// Defaults to a local instance so Error.ProcessError can still be called when no cascading
        /// Error is supplied.
        /// </summary>
        [CascadingParameter] public Error Error { get; set; } = new Error();
        [Inject] private IToastService ToastService { get; set; }
        public List<DepartmentsView> departmentsView { get; set; } = new List<DepartmentsView>();

        public IEnumerable<LocationsView> locations { get; set; }

        public SfGrid<DepartmentsView> Department { get; set; }
        public string SaveButtonText { get; set; } = string.Empty;
        public string screencode { get; set; } = "HDEP";
        [Inject]
        public IDepartmentService DepartmentService { get; set; }
        [Inject]
        public ILocationsService LocationsService { get; set; }

        public int id { get; set; }
        #endregion
        public Dictionary<string,string> CDictionary { get; set; }
        [Parameter]
        public Dictionary<string,string> Perms { get; set; }
        [Inject]
        public IAuthService authService { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Parameter]
        public int CallerId { get; set; } = 1;
        public bool Cdic { get; set; }
        public List<string> ToolbarAdd { get; set; }
        public int custCallerId { get; set; }
        public int custId { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The fetched permissions replace any Perms value passed in as a parameter.
                Perms = await authService.GetUserScreenPerms(screencode);
                CDictionary = await DictionaryService.GetDictionary(56);
                departmentsView = (await DepartmentService.GetDepartmentss()).ToList();
                locations = await LocationsService.GetLocations();
                
                // Without the ADD permission ToolbarAdd stays null.
                if (Perms.ContainsKey("ADD"))
                {
                    ToolbarAdd = new List<string>() { "Add" };

                }
                // CallerId 2 selects custCallerId 4 and custId 182; any other value, including the
                // default 1, selects 1 and 171.
                if (CallerId == 2)
                {
                    custCallerId = 4; custId = 182;
                }
                else
                {
                    custCallerId = 1; custId = 171;
                }
                // Set only after every load above succeeds; if any call throws, Cdic stays false.
                Cdic = true;

            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        public async Task Cancel()
        {
            await Department.CloseEditAsync();
        }
        public async Task Save()
        {
            await Department.EndEditAsync();
        }
        /// <summary>
        /// Id 0 marks a new, unsaved row. As a side effect this sets SaveButtonText, so the button
        /// caption follows whichever row the header was last built for.
        /// </summary>
        public string GetHeaderText(DepartmentsView departmentsView)
        {
            if (departmentsView.Id == 0)
            {
                SaveButtonText = CDictionary["Add"];
                return CDictionary["Add New Department"];
            }
            else
            {
                SaveButtonText = CDictionary["Update"];
                return CDictionary["Edit Details of"]+" "+departmentsView.Name;
            }
        }
        /// <summary>
        /// Runs on each grid action but only acts on Save and Delete. A Save with Action "Add"
        /// inserts; any other Save updates.
        /// </summary>
        public async void ActionBeginHandler(Syncfusion.Blazor.Grids.ActionEventArgs<DepartmentsView> Args)
        {

            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    if (Args.Action == "Add")
                    {
                        // A LocationId of 0 means none was chosen. Cancel stops the grid from
                        // committing the row, and the thrown message is handled by the
                        // ApplicationException branch below.
                        if (Args.Data.LocationId == 0)
                        {
                            Args.Cancel = true;
                            throw new ApplicationException("Location should not be null");
                        }
                        await DepartmentService.AddDepartment(Args.Data);
                        departmentsView = (await DepartmentService.GetDepartmentss()).ToList();
                        // A new row's position is unknown, so the whole grid is refreshed rather
                        // than one row updated.
                        await Department.Refresh();
                        ToastService.ShowSuccess(CDictionary["Department added successfully"]);
                    }
                    else
                    {
                        await DepartmentService.UpdateDepartment(Args.Data);
                        departmentsView = (await DepartmentService.GetDepartmentss()).ToList();
                        // An edit keeps its row index, so only that row is redrawn.
                        await Department.UpdateRowAsync(Args.RowIndex, Args.Data);
                        ToastService.ShowSuccess(CDictionary["Department Updated successfully"]);
                    }

                }
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // If the service returns false, the list is not reloaded and no toast is
                    // shown.
                    if (await DepartmentService.DeleteDepartment(Args.Data.Id))
                    {
                        departmentsView = (await DepartmentService.GetDepartmentss()).ToList();
                        await Department.Refresh();
                        ToastService.ShowSuccess(CDictionary["Department deleted successfully"]);
                    }
                }
            }
            catch (ApplicationException ex)
            {
                // The exception message is used as a dictionary key, so it must exist in
                // CDictionary to get a translated warning.
                ToastService.ShowWarning(CDictionary[ex.Message]);
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
    }
}
