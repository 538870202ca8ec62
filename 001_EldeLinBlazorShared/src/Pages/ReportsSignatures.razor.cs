/*
 * Lets the user assign role-based signatures to report screens, one detail grid of signatures per
 * screen. Initialization loads the screens and department roles and gives each screen a Roles list
 * holding every role. UnitsEventHandler reacts to that grid's actions. On Add and BeginEdit it
 * prunes the screen's Roles down to roles not already used by a signature. On Save it adds or
 * updates the signature through the service and then restores all roles. On Delete it removes the
 * signature. Screen.Roles is shared state: it is pruned when an edit starts and refilled when a
 * save completes.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Pages.Users;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Pages
{

    public class ReportsSignaturesBase : ComponentBase
    {
        public List<ScreenSignaturesViewModel> ScreenReports = new();
        public List<RoleDto> Roles = new();
        public bool DisableAdding = true;
        public bool IsEditing = true;
        public SfToast StopExists;
        public SfToast DeletedSuccessfully;
        public SfToast CantDeleteNonLastStop;
        public bool baseUnit = true;
        public bool IsFirstStop;
        public bool SavingError;
        public bool Collapsed = false;
        public SfDialog Dialog;


        [Inject] private IReportsSignatureService ReportsSignatureService { get; set; }
        public SfGrid<ScreenSignaturesViewModel> ScreenSignaturesGrid { get; set; }
        public SfGrid<ReportsSignatureViewModel> ReportsSignatureGrid { get; set; }



        public bool isVisible { get; set; } = false;
        public bool DeleteConfirm { get; set; }

        protected override async Task OnInitializedAsync()
        {

            ScreenReports = (await ReportsSignatureService.GetAllReports()).ToList();

            Roles = (await ReportsSignatureService.GetDepartmentRoles()).ToList();


            // Roles form the outer loop, so each screen's list ends up holding every role in the
            // order of Roles. A list is created only when it is null.
            foreach (var role in Roles)
            {
                foreach (var item in ScreenReports)
                {

                    if (item.Roles == null)
                    {
                        item.Roles = new List<RoleDto>();
                    }
                    item.Roles.Add(role);


                }
            }




        }
        public async void OnInput(InputEventArgs args)
        {
            // The grid is searched with the current text on every input event.
            await ScreenSignaturesGrid.SearchAsync(args.Value);
        }
        public async Task UnitsEventHandler(ActionEventArgs<ReportsSignatureViewModel> args, string code)
        {
            var Screen = ScreenReports.FirstOrDefault(b => b.ScreenCode == code);
            // Reports holds the signatures already stored for this screen and may be null.
            var Reports = Screen.Signatures;
            if (args.RequestType.ToString() == "Add")
            {

                // For roles 1, 2 and 3, with signatures stored for 1 and 3, only role 2 is left on
                // the screen.
                if (Reports != null)
                {
                    foreach (var role in Roles)
                    {
                        if (Reports.FirstOrDefault(b => b.RoleId == role.Id) != null)
                        {
                            Screen.Roles.Remove(role);
                        }
                    }
                }
            }
            else if (args.RequestType.ToString() == "BeginEdit")
            {
                // This works like Add, except the role of the row being edited is kept. Editing
                // the role-3 row in the example above leaves roles 2 and 3.
                if (Reports != null)
                {
                    foreach (var role in Roles)
                    {
                        if (Reports.FirstOrDefault(b => b.RoleId == role.Id) != null)
                        {
                            if (args.Data.RoleId != role.Id)
                            {
                                Screen.Roles.Remove(role);
                            }
                        }
                    }
                }
            }
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save) == true)
            {
                if (args.Action == "Add")
                {


                    if (Screen != null)
                    {

                        // A new row is saved only when no stored signature uses its role. A
                        // missing SignatureName falls back to the role's name, and the Id returned
                        // by the service is written back to the row.
                        if (Reports == null || Reports.FirstOrDefault(b => b.RoleId == args.Data.RoleId) == null)
                        {
                            if (args.Data.RoleId != null && args.Data.SignatureName == null)
                            {
                                args.Data.SignatureName = Roles.FirstOrDefault(b => b.Id == args.Data.RoleId).Name;
                            }
                            args.Data.ScreenCode = code;
                            var New = await ReportsSignatureService.AddNewSignature(args.Data);
                            args.Data.Id = New.Id;
                        }
                        else
                        {
                            // On a duplicate role the StopExists toast is shown, every screen is
                            // reloaded from the service, and each screen gets its own copy of all
                            // roles.
                            await StopExists.ShowAsync();
                            ScreenReports = (await ReportsSignatureService.GetAllReports()).ToList();
                            foreach (var item in ScreenReports)
                            {
                                item.Roles = new List<RoleDto>(Roles);
                            }

                        }
                        // Adds back every role that was removed.
                        foreach (var role in Roles)
                        {
                            if (!Screen.Roles.Contains(role))
                                Screen.Roles.Add(role);
                        }

                    }


                }
                else
                {
                    // Any saved row whose action is not "Add" is sent to the update call, and then
                    // the pruned roles are restored.
                    await ReportsSignatureService.UpdatePORetriveDate(args.Data);
                    foreach (var role in Roles)
                    {
                        if (!Screen.Roles.Contains(role))
                            Screen.Roles.Add(role);
                    }
                }
            }
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete) == true)
            {
                // Deletion sends only the row's Id to the service.
                await ReportsSignatureService.DeletePOHeader(args.Data.Id);
            }

        }

        public async Task DataBound()
        {
            // All detail rows are expanded every time the grid binds its data.
            await ScreenSignaturesGrid.ExpandAllDetailRowAsync();
        }

        public async Task Collapse()
        {
            await ScreenSignaturesGrid.CollapseAllDetailRowAsync();
            // Collapsed records the state chosen through these two buttons.
            Collapsed = true;
        }
        public async Task Expand()
        {
            await ScreenSignaturesGrid.ExpandAllDetailRowAsync();
            Collapsed = false;
        }
    }
}
