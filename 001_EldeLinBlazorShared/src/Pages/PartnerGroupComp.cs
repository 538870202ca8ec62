/*
 * Shows the customer or supplier partner groups, chosen by PartnerTypeId, in a Syncfusion grid,
 * with add, edit and delete offered according to a permission map. OnInitializedAsync loads the
 * group list, the text dictionary, the breadcrumb URLs and the toolbar, then sets dic so the
 * render tree shows the page. Grid actions reach GroupAction, which saves rows through the
 * injected _partnergroupview service and reloads the list. Deletes go through DeleteConfirmModal,
 * whose answer arrives in Confirmdelete. The list, CPerms, CDictionary and the captured GroupGrid
 * and DeleteConfirmation references are shared across these methods.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels;
using System.ComponentModel.DataAnnotations;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Shared;
using Syncfusion.Blazor.Grids;
using System.ComponentModel.Design.Serialization;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.Layouts;

namespace EldeLin.Blazor.Shared.Pages

{
    /// <summary>
    /// Builds its markup in BuildRenderTree in code rather than in a Razor template, so every
    /// rendered element and attribute is written out by hand below.
    /// </summary>
    public class PartnerGroupComp : ComponentBase
    {
        /// <summary>
        /// Used in the catch blocks of GroupAction and Confirmdelete through ProcessError; if no
        /// ancestor cascades an Error, the initializer's instance stays in place.
        /// </summary>
        [CascadingParameter] public Error Error { get; set; } = new Error();

        /// <summary>
        /// Filled by the reference capture after the grid first renders; GroupAction and
        /// Confirmdelete call CloseEditAsync, Refresh and UpdateRowAsync on it.
        /// </summary>
        public SfGrid<PartnerGroupView> GroupGrid { get; set; }

        /// <summary>
        /// Null until the first load in OnInitializedAsync, and the render tree shows nothing
        /// inside Perm while it is null; after each add, update or delete it is replaced with a
        /// freshly loaded list.
        /// </summary>
        public IEnumerable<PartnerGroupView> partnerGroupView { get; set; }

        /// <summary>
        /// Serves as the data service for the page: its Get, Add, Update and Delete calls do all
        /// the loading and saving.
        /// </summary>
        [Inject] public PartnerGroupView _partnergroupview { get; set; }

        [Inject] public LanguageHelper _languageHelper { get; set; }

        [Inject] public IToastService ToastService { get; set; }

        [Inject] public IDictionaryService DictionaryService { get; set; }

        [Inject] public IAuthService AuthService { get; set; }


        /// <summary>
        /// Selects the module URL prefix: 1 gives "/ACC", 2 "/INV", 3 "/PUR" and 4 "/SAL"; any
        /// other value leaves ModuleURL empty.
        /// </summary>
        [Parameter] public int CallerId { get; set; } = 1;
        /// <summary>
        /// Set only at the end of OnInitializedAsync, so the dictionary lookups in the render tree
        /// run only after CDictionary has been loaded; the Dictionary indexer throws for a missing
        /// key.
        /// </summary>
        public bool dic { get; set; }


        /// <summary>
        /// 1 selects customers; any other value selects suppliers. It is cast to byte for Get and
        /// for new rows.
        /// </summary>
        [Parameter] public int PartnerTypeId { get; set; }

        /// <summary>
        /// Wraps the page in Perm with screen code "VCHCC", and Perm renders ChildContent with a
        /// permission map. The integer sequence numbers are fixed constants that Blazor uses to
        /// match frames between renders, so they must stay unique and stable.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "VCHCC");
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => permBuilder =>
            {
                // Stores the map Perm supplied, so OnInitializedAsync can use it; the grid checks
                // below read Perms directly.
                CPerms = Perms;
                if (partnerGroupView != null && dic)
                {
                    permBuilder.OpenComponent<PageTemplate>(3);
                    permBuilder.AddAttribute(4, "TopLeft", (RenderFragment)(topLeftBuilder =>
                    {
                        topLeftBuilder.OpenComponent<SfBreadcrumb>(5);
                        topLeftBuilder.AddAttribute(6, "OverflowMode", BreadcrumbOverflowMode.None);
                        topLeftBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(breadcrumbBuilder =>
                        {
                            breadcrumbBuilder.OpenComponent<BreadcrumbItems>(8);
                            breadcrumbBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(itemsBuilder =>
                            {
                                itemsBuilder.OpenComponent<BreadcrumbItem>(10);
                                itemsBuilder.AddAttribute(11, "IconCss", "e-icons e-home");
                                itemsBuilder.AddAttribute(12, "Url", ModuleURL);
                                itemsBuilder.CloseComponent();
                                itemsBuilder.OpenComponent<BreadcrumbItem>(14);
                                // PartnerType holds "Customers" or "Suppliers" and is used here as
                                // a dictionary key, so dictionary 265 must contain both.
                                itemsBuilder.AddAttribute(15, "Text", CDictionary[PartnerType]);
                                itemsBuilder.AddAttribute(16, "Url", ListAndModuleURL);
                                itemsBuilder.CloseComponent();
                                itemsBuilder.OpenComponent<BreadcrumbItem>(18);
                                itemsBuilder.AddAttribute(19, "Text", CDictionary["Groups"]);
                                itemsBuilder.AddAttribute(20, "Url", "./breadcrumb/default-functionalities");
                                itemsBuilder.CloseComponent();
                            }));
                            breadcrumbBuilder.CloseComponent();
                        }));
                        topLeftBuilder.CloseComponent();
                    }));
                    permBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.OpenComponent<Toast>(22);
                        contentBuilder.CloseComponent();
                        // The modal's answer goes to Confirmdelete, and its reference is captured
                        // so GroupAction can call Show on it.
                        contentBuilder.OpenComponent<DeleteConfirmModal>(24);
                        contentBuilder.AddAttribute(25, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, Confirmdelete));
                        contentBuilder.AddAttribute(26, "ConfirmationMessage", CDictionary["Are you sure you want to delete?"]);
                        contentBuilder.AddComponentReferenceCapture(27, value => DeleteConfirmation = (DeleteConfirmModal)value);
                        contentBuilder.CloseComponent();

                        contentBuilder.OpenComponent<SfGrid<PartnerGroupView>>(29);
                        contentBuilder.AddAttribute(30, "Width", "100%");
                        contentBuilder.AddAttribute(31, "ID", "Groups");
                        // Bound to the current list object, so a re-render after partnerGroupView
                        // is reassigned passes the reloaded list to the grid.
                        contentBuilder.AddAttribute(32, "DataSource", partnerGroupView);
                        contentBuilder.AddAttribute(33, "AllowPaging", true);
                        // Holds "Add" only when OnInitializedAsync found the ADD permission.
                        contentBuilder.AddAttribute(34, "Toolbar", ToolbarItems);
                        contentBuilder.AddAttribute(35, "EnableRtl", _languageHelper.IsRTL);
                        contentBuilder.AddAttribute(36, "ChildContent", (RenderFragment)(gridBuilder =>
                        {
                            gridBuilder.OpenComponent<GridEditSettings>(37);
                            // Adding and deleting are enabled here for everyone. What limits them
                            // is whether the toolbar Add button and the Delete command button are
                            // shown, and those follow the ADD and DELETE permissions.
                            gridBuilder.AddAttribute(38, "AllowAdding", true);
                            gridBuilder.AddAttribute(39, "AllowDeleting", true);
                            gridBuilder.AddAttribute(40, "AllowEditing", Perms.ContainsKey("EDIT"));
                            gridBuilder.CloseComponent();
                            gridBuilder.OpenComponent<GridEvents<PartnerGroupView>>(42);
                            // OnActionBegin fires before the grid carries out an action, which
                            // lets GroupAction set Args.Cancel and handle the save or delete
                            // itself.
                            gridBuilder.AddAttribute(43, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<PartnerGroupView>>(this, GroupAction));
                            gridBuilder.CloseComponent();
                            gridBuilder.OpenComponent<GridColumns>(45);
                            gridBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(columnsBuilder =>
                            {
                                columnsBuilder.OpenComponent<GridColumn>(47);
                                // The hidden Id column is the row key; a new row arrives with Id
                                // 0, and GroupAction uses that to tell an add from an edit.
                                columnsBuilder.AddAttribute(48, "IsPrimaryKey", true);
                                columnsBuilder.AddAttribute(49, "Field", "Id");
                                columnsBuilder.AddAttribute(50, "HeaderText", "ID");
                                columnsBuilder.AddAttribute(51, "Width", "40px");
                                columnsBuilder.AddAttribute(52, "Visible", false);
                                columnsBuilder.CloseComponent();
                                columnsBuilder.OpenComponent<GridColumn>(54);
                                columnsBuilder.AddAttribute(55, "Field", "PartnerGroupName");
                                columnsBuilder.AddAttribute(56, "HeaderText", CDictionary["Group Name"]);
                                // The grid checks these rules before a save reaches GroupAction:
                                // the name must be present and 2 to 99 characters long.
                                columnsBuilder.AddAttribute(57, "ValidationRules", new ValidationRules { Required = true, MinLength = 2, MaxLength = 99 });
                                columnsBuilder.CloseComponent();
                                columnsBuilder.OpenComponent<GridColumn>(59);
                                columnsBuilder.AddAttribute(60, "ChildContent", (RenderFragment)(columnBuilder =>
                                {
                                    columnBuilder.OpenComponent<GridCommandColumns>(61);
                                    columnBuilder.AddAttribute(62, "ChildContent", (RenderFragment)(commandsBuilder =>
                                    {
                                        if (Perms.ContainsKey("EDIT"))
                                        {
                                            commandsBuilder.OpenComponent<GridCommandColumn>(63);
                                            commandsBuilder.AddAttribute(64, "Type", CommandButtonType.Edit);
                                            commandsBuilder.AddAttribute(65, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat" });
                                            commandsBuilder.CloseComponent();
                                        }
                                        if (Perms.ContainsKey("DELETE"))
                                        {
                                            commandsBuilder.OpenComponent<GridCommandColumn>(66);
                                            commandsBuilder.AddAttribute(67, "Type", CommandButtonType.Delete);
                                            commandsBuilder.AddAttribute(68, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat" });
                                            commandsBuilder.CloseComponent();
                                        }
                                        // Save and Cancel are always added; they apply to a row
                                        // that is in edit mode.
                                        commandsBuilder.OpenComponent<GridCommandColumn>(69);
                                        commandsBuilder.AddAttribute(70, "Type", CommandButtonType.Save);
                                        commandsBuilder.AddAttribute(71, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-update colorBlue", CssClass = "e-flat" });
                                        commandsBuilder.CloseComponent();
                                        commandsBuilder.OpenComponent<GridCommandColumn>(73);
                                        commandsBuilder.AddAttribute(74, "Type", CommandButtonType.Cancel);
                                        commandsBuilder.AddAttribute(75, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-cancel-icon colorRed", CssClass = "e-flat" });
                                        commandsBuilder.CloseComponent();
                                    }));
                                    columnBuilder.CloseComponent();
                                }));
                                columnsBuilder.CloseComponent();
                            }));
                            gridBuilder.CloseComponent();
                        }));
                        contentBuilder.AddComponentReferenceCapture(76, value => GroupGrid = (SfGrid<PartnerGroupView>)value);
                        contentBuilder.CloseComponent();
                    }));
                    permBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // The list and the dictionary are both loaded before dic is set, so the first full
            // render has the data and the texts it needs.
            partnerGroupView = (await _partnergroupview.Get((byte)this.PartnerTypeId)).ToList();

            CDictionary = await DictionaryService.GetDictionary(265);

            if (this.PartnerTypeId == 1)
            {
                PartnerType = "Customers";
                PartnerURL = "/Customers";
            }
            else
            {
                PartnerType = "Suppliers";
                PartnerURL = "/Suppliers";
            }
            switch (this.CallerId)
            {
                case 1:
                    ModuleURL = "/ACC";
                    break;

                case 2:
                    ModuleURL = "/INV";
                    break;

                case 3:
                    ModuleURL = "/PUR";
                    break;
                case 4:
                    ModuleURL = "/SAL";
                    break;
                default:
                    break;
            }

            // For example, CallerId 3 with PartnerTypeId 1 gives "/PUR/Customers"; an unmatched
            // CallerId gives just "/Customers".
            ListAndModuleURL = ModuleURL + PartnerURL;

           
                #region Toolbar Settings

                // Adds the toolbar Add button only when the permission map holds an "ADD" key. Perm
                // hands the map over when it renders; it is asked for here if Perm has not yet.
                CPerms ??= await AuthService.GetUserScreenPerms("VCHCC");
                // Only the presence of the key counts; the map's values are not read.
                if (CPerms.ContainsKey("ADD"))
                {
                    ToolbarItems.Add("Add");
                }

          

                #endregion
         // This is the last step, so the content appears only once the URLs, the toolbar and the
         // dictionary are in place; the framework re-renders when this async method finishes.
         dic = true;
        }

        #region SfGrid   
        public List<string> ToolbarItems { get; set; } = new List<string>();

        /// <summary>
        /// Handles only the Save and Delete request types; any other grid action passes through
        /// untouched. A Save with Action "Add" and Id 0 is an insert, and every other Save is an
        /// update.
        /// </summary>
        public async Task GroupAction(ActionEventArgs<PartnerGroupView> Args)
        {
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {

                    if (Args.Action == "Add" && Args.Data.Id == 0)
                    {
                        try
                        {
                            // Cancel is set first so the grid will not commit the row if the
                            // duplicate check or the server call throws; it is cleared only after
                            // Add succeeds. The duplicate check is an exact, case-sensitive match
                            // against the loaded list, so "Retail" and "retail" count as different
                            // names.
                            Args.Cancel = true;
                            if (partnerGroupView.Any(x => x.PartnerGroupName == Args.Data.PartnerGroupName))
                            {
                                // The message doubles as a dictionary key for the warning shown in
                                // the catch below.
                                throw new ApplicationException("Group Already Exists");
                            }
                            // Stamps the row with this page's partner type so a later Get with the
                            // same id returns it.
                            Args.Data.PartnerTypeId = (byte)PartnerTypeId;
                            // The company id is taken from the row data, not from this component's
                            // CompanyId property.
                            await _partnergroupview.Add(Args.Data, Args.Data.CompanyId);
                            Args.Cancel = false;
                            // The list is reloaded before the edit is closed, so the grid refresh
                            // shows the server's copy, including its assigned Id.
                            partnerGroupView = (await _partnergroupview.Get((byte)this.PartnerTypeId)).ToList();

                            await this.GroupGrid.CloseEditAsync();
                            await this.GroupGrid.Refresh();
                            ToastService.ShowSuccess(CDictionary["Group was added Successfully"]);
                            // StateHasChanged goes through InvokeAsync so the re-render is
                            // scheduled on the renderer's context.
                            await InvokeAsync(StateHasChanged);

                        }
                        catch (ApplicationException appEx)
                        {
                            ToastService.ShowWarning(CDictionary[appEx.Message]);
                        }
                        catch (Exception ex)
                        {
                            await Error.ProcessError(ex, _languageHelper.IsRTL);

                        }
                    }
                    else
                    {
                        try
                        {
                            // Update path: the server update comes first, then the list is
                            // reloaded and the edited row is written back at its index. Cancel is
                            // not set here, so the grid also completes its own save.
                            await _partnergroupview.Update(Args.Data);
                            ToastService.ShowSuccess(CDictionary["Group was Updated Successfully"]);
                            partnerGroupView = (await _partnergroupview.Get((byte)this.PartnerTypeId)).ToList();

                            await this.GroupGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        }
                        catch (Exception ex)
                        {
                            await Error.ProcessError(ex, _languageHelper.IsRTL);
                        }

                    }
                }

                // This check is separate from the Save branch, but a request cannot be both types,
                // so at most one of them runs.
                if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    // Cancels the grid's immediate removal and keeps the row until the user
                    // answers; the delete itself happens in Confirmdelete.
                    Args.Cancel = true;
                    DataToDelete = Args.Data;
                    DeleteConfirmation.Show();
                }
            }
            catch (ApplicationException Ex)
            {
                // Catches ApplicationException thrown outside the inner handlers and shows its
                // message, translated through CDictionary, as a warning.
                ToastService.ShowWarning(CDictionary[Ex.Message]);
            }
            catch (Exception Ex)
            {

            }
        }
        #endregion

        /// <summary>
        /// Callback from DeleteConfirmModal. A false answer does nothing. A true one deletes
        /// DataToDelete on the server, reloads the list, then refreshes the grid and closes the
        /// modal.
        /// </summary>
        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                if (deletConfirmed)
                {
                    // DataToDelete was set by GroupAction just before the modal was shown. If this
                    // call or the reload throws, close() is not reached and the error goes to
                    // ProcessError.
                    await _partnergroupview.Delete(DataToDelete.Id);
                    partnerGroupView = (await _partnergroupview.Get((byte)this.PartnerTypeId)).ToList();

                    await this.GroupGrid.Refresh();
                    DeleteConfirmation.close();
                    ToastService.ShowSuccess(CDictionary["Group was Deleted Successfully"]);
                }
            }
            catch (Exception Ex)
            {
                await Error.ProcessError(Ex, _languageHelper.IsRTL);
            }

        }
        #region Delete 

        /// <summary>
        /// Captured from the render tree; it is null until the modal has rendered once.
        /// </summary>
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        /// <summary>
        /// Carries the row from the Delete request in GroupAction to Confirmdelete; each new Delete
        /// request overwrites it.
        /// </summary>
        public PartnerGroupView DataToDelete { get; set; }
        #endregion

        public int screenid { get; set; } = 265;

        public byte CompanyId { get; set; } = 1;

        /// <summary>
        /// ModuleURL, PartnerURL and ListAndModuleURL are filled in OnInitializedAsync and feed the
        /// breadcrumb links.
        /// </summary>
        public string ModuleURL { get; set; } = string.Empty;
        public string PartnerType { get; set; } = string.Empty;
        public string PartnerURL { get; set; } = string.Empty;
        public string ListAndModuleURL { get; set; } = string.Empty;
        /// <summary>
        /// Null until Perm renders its content or OnInitializedAsync fetches the permissions
        /// through AuthService.
        /// </summary>
        public Dictionary<string, string> CPerms { get; set; }

        /// <summary>
        /// Starts empty and is replaced by dictionary 265. Every text lookup on this page indexes
        /// it directly, so each key used must be present.
        /// </summary>
        public Dictionary<string, string> CDictionary { get; set; } = new Dictionary<string, string>();
    }
}
