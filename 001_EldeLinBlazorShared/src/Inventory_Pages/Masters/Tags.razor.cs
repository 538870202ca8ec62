/*
 * Renders a tag-maintenance screen: a grid of tags with add, edit and delete, where every label
 * and toast message is looked up in a text dictionary loaded at start. OnInitializedAsync loads
 * the tags and that dictionary, and only then sets the flag that lets BuildRenderTree draw the
 * permission-wrapped breadcrumb, add button, grid and delete modal. Grid actions go through
 * TagsBeginHandler, which cancels each edit, save or delete first and lets it go ahead only after
 * checks pass. Deletion takes two steps: the handler stores the tag and opens the modal, and
 * ConfirmDelete performs the delete when the user answers.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;

using System.Collections.Generic;
using System.Linq;
using System.Runtime.Intrinsics.Arm;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public class Tags : ComponentBase
    {
        /// <summary>
        /// Only used at the end of rendering to choose the dialog header gradient, where "INV" gets
        /// one gradient and any other value, including the empty default, gets the other.
        /// </summary>
        [Parameter] public string ModuleCode { get; set; } = string.Empty;
        /// <summary>
        /// Receives the cascaded error handler; the new instance here is only used when no ancestor
        /// cascades one.
        /// </summary>
        [CascadingParameter] public Error Error { get; set; } = new Shared.Error();
        [Inject] public ITagsService tagsService { get; set; }
        [Inject] public helper.LanguageHelper _languageHelper { get; set; }
        [Inject] public IDictionaryService DictionarySrv { get; set; }
        /// <summary>
        /// Maps text keys to display strings; its indexer throws for a missing key, which the
        /// handlers' catch blocks pass to Error.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

        public List<TagVM> TagsList { get; set; } = new List<TagVM>();
        /// <summary>
        /// Replaced by the grid actually rendered, through the reference capture in
        /// BuildRenderTree, so AddRecordAsync acts on the visible grid.
        /// </summary>
        public Syncfusion.Blazor.Grids.SfGrid<TagVM> TagsGrid { get; set; } = new Syncfusion.Blazor.Grids.SfGrid<TagVM>();
        /// <summary>
        /// Replaced by the rendered modal through reference capture, so Show and close reach the
        /// one on screen.
        /// </summary>
        public EldeLin.Blazor.Shared.Components.Modals.DeleteConfirmModal DeleteConfirm { get; set; } = new Components.Modals.DeleteConfirmModal();
        public string DeleteMessage { get; set; } = string.Empty;
        /// <summary>
        /// Holds the tag chosen in the delete step until ConfirmDelete runs, because the modal
        /// answer arrives in a separate call.
        /// </summary>
        public TagVM TagToDelete { get; set; } = new TagVM();
       [Inject] public IToastService ToastService { get; set; }
        /// <summary>
        /// Becomes true only after both tags and dictionary have loaded, so rendering never reads
        /// PDictionary before it is filled.
        /// </summary>
        public bool dic { get; set; } = false;
        public List<string> ToolbarAdd { get; set; }
        /// <summary>
        /// Both loads must succeed before dic is set, so on any exception only the style block
        /// renders and the error goes to the cascaded handler with the current text direction.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
               
                TagsList = await tagsService.GetTags();

                // Fills the dictionary used for every label and message below.
                PDictionary = await DictionarySrv.GetDictionary(304);
                dic = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
                
            }
        }
        /// <summary>
        /// Runs before each grid action. It cancels the action at the start of each branch, so a
        /// thrown exception or a failed check leaves the grid unchanged, and it clears Cancel only
        /// when the action may proceed.
        /// </summary>
        public async Task TagsBeginHandler(Syncfusion.Blazor.Grids.ActionEventArgs<TagVM> args)
        {
            try
            {
                #region EDIT
                // A tag that products use cannot be edited: TagUsage returns the count of
                // products, and any count above zero stops the dialog from opening.
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.BeginEdit)
                {
                    args.Cancel = true;
                    int TagUsageValue = await tagsService.TagUsage(args.Data.Id);
                    if (TagUsageValue > 0)
                    {
                        // For example, a count of 3 gives a warning naming the tag, followed by
                        // the "it is used with" text, then 3, then the "products" text.
                        ToastService.ShowWarning(PDictionary["Cannot Edit"] + " \"" + args.Data.TagName + "\", " + PDictionary["it is used with"] + $" {TagUsageValue} " + PDictionary["products"]);
                        return;
                    }
                    else
                    {
                        args.Cancel = false;
                    }
                }
                #endregion
                #region ADD or EDIT Record
                // Covers both new and edited rows, because the grid sends Save in both cases;
                // args.Action tells them apart further down.
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
                {
                    args.Cancel = true;
                    // Names are compared after removing special characters and lower-casing both
                    // sides, so "Summer" is refused when "summer" already exists.
                    var CleanTag = args.Data.TagName.RegexRemoveSpecialCharacters();
                    if (TagsList.Any(t=>t.TagName.ToLower().RegexRemoveSpecialCharacters() == CleanTag.ToLower() 
                    && t.Id != args.Data.Id)){
                        // The warning shows the cleaned name, not the text the user typed.
                        ToastService.ShowWarning(CleanTag + " "+ PDictionary["Already Exists"]);
                        return; 
                    }
                    else
                    {
                        args.Cancel = false;
                    }
                    // Cancel is already false at this point, so the grid finishes the save using
                    // whatever args.Data holds after the service call.
                    if (args.Action == "Add")
                    {
                        // Only the name goes to the service; the TagVM it returns replaces the
                        // grid's row data.
                        args.Data = await tagsService.NewTag(args.Data.TagName);
                        ToastService.ShowSuccess(args.Data.TagName + " " + PDictionary["Created Successfully"]);
                    }
                    else
                    {
                        // An existing tag is sent whole, and the returned object replaces the row
                        // data.
                        args.Data = await tagsService.UpdateTag(args.Data);
                        ToastService.ShowSuccess(PDictionary["Saved Successfully"]);
                    }
                        
                    
                }
                #endregion
                #region DELETE
                // Cancel stays true on every path here, so the grid never removes the row by
                // itself; removal happens only through the modal and ConfirmDelete.
                if (args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    args.Cancel = true;
                    // The same usage rule as editing applies: a tag used by any product cannot be
                    // deleted.
                    int TagUsageValue = await tagsService.TagUsage(args.Data.Id);
                    if (TagUsageValue > 0)
                    {
                        ToastService.ShowWarning(PDictionary["Cannot Delete"] + " \"" + args.Data.TagName + "\", " + PDictionary["it is used with"] + $" {TagUsageValue} "+ PDictionary["products"]);
                        return;
                    }
                    TagToDelete = args.Data;
                    // This text reaches the modal through its ConfirmationMessage attribute when
                    // the component renders again.
                    DeleteMessage = PDictionary["Are you sure you want to delete"] + " \""+args.Data.TagName+"\"";
                    DeleteConfirm.Show();
                }
                #endregion
            }
            catch (Exception ex)
            {
                
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Called by the modal with the user's answer. On true it deletes TagToDelete by Id and
        /// reloads TagsList from the service instead of changing the list locally, so the grid's
        /// DataSource matches the stored data.
        /// </summary>
        public async Task ConfirmDelete(bool deletConfirmed)
        {
            try
            {
            if (deletConfirmed)
            {
                await tagsService.DeleteTag(TagToDelete.Id);
                TagsList = await tagsService.GetTags();
                ToastService.ShowSuccess(" \"" + TagToDelete.TagName + "\" "+ PDictionary["Deleted Successfully"]);
            }
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
            // Runs after both answers and after a caught error, so the modal always closes.
            DeleteConfirm.close();
        }
        /// <summary>
        /// Builds the markup by hand. Sequence numbers must stay fixed for each position so the
        /// renderer can compare trees between renders; changing the structure needs new numbers,
        /// not reused ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Until dictionary loading has finished, only the style block below is emitted.
            if (dic)
            {
                // The Perm component gets the screen code and redirect route and hands a
                // permission dictionary to the child content as Perms; its keys control which
                // buttons appear.
                builder.OpenComponent<Components.Utilities.Perm>(0);
                builder.AddAttribute(1, "RedirectRoute", "/INV");
                builder.AddAttribute(2, "ScreenCode", "TAGS");
                builder.AddAttribute(3, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => builder2 =>
                {
                    builder2.OpenComponent<Syncfusion.Blazor.Navigations.SfBreadcrumb>(4);
                    builder2.AddAttribute(5, "ChildContent", (RenderFragment)(builder3 =>
                    {
                        builder3.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItems>(6);
                        builder3.AddAttribute(7, "ChildContent", (RenderFragment)(builder4 =>
                        {
                            builder4.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItem>(8);
                            builder4.AddAttribute(9, "IconCss", "e-icons e-home");
                            builder4.AddAttribute(10, "Url", "/");
                            builder4.CloseComponent();
                            builder4.AddMarkupContent(11, "\n                ");
                            builder4.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItem>(12);
                            // The second breadcrumb item is the screen title, taken from the
                            // dictionary.
                            builder4.AddAttribute(13, "Text", PDictionary["Product Tags"]);
                            builder4.AddAttribute(14, "Url", "./breadcrumb/default-functionalities");
                            builder4.CloseComponent();
                        }));
                        builder3.CloseComponent();
                    }));
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(15, "\n\n        ");
                    builder2.OpenElement(16, "div");
                    builder2.AddAttribute(17, "class", "row");
                    builder2.AddAttribute(18, "style", "padding:1rem;");
                    builder2.OpenElement(19, "div");
                    builder2.AddAttribute(20, "class", "col-sm-12 FlexStart");
                    // The add button is rendered only when Perms has the "ADD" key.
                    if (Perms.ContainsKey("ADD"))
                    {
                        builder2.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(21);
                        builder2.AddAttribute(22, "IsPrimary", true);
                        builder2.AddAttribute(23, "IconCss", "e-icons e-plus");
                        // Opens the grid's add dialog through the captured grid reference; the
                        // grid's action events then pass through TagsBeginHandler.
                        builder2.AddAttribute(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { TagsGrid.AddRecordAsync(); }));
                        builder2.AddAttribute(25, "ChildContent", (RenderFragment)(builder3 =>
                        {
                            builder3.AddContent(26, PDictionary["Add a Tag"]);
                        }));
                        builder2.CloseComponent();
                    }
                    builder2.CloseElement();
                    builder2.CloseElement();
                    builder2.AddMarkupContent(27, "\n\n        ");
                    builder2.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<TagVM>>(28);
                    // The grid is bound to TagsList, so giving that property a new list, as
                    // ConfirmDelete does, changes the rows shown.
                    builder2.AddAttribute(29, "DataSource", TagsList);
                    builder2.AddAttribute(30, "EnableAdaptiveUI", true);
                    builder2.AddAttribute(31, "AdaptiveUIMode", Syncfusion.Blazor.Grids.AdaptiveMode.Desktop);
                    builder2.AddAttribute(32, "RowRenderingMode", Syncfusion.Blazor.Grids.RowDirection.Vertical);
                    builder2.AddAttribute(33, "ChildContent", (RenderFragment)(builder3 =>
                    {
                        builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<TagVM>>(34);
                        // Every grid action begins in TagsBeginHandler, which can cancel it.
                        builder3.AddAttribute(35, "OnActionBegin", EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<TagVM>>(this, TagsBeginHandler));
                        builder3.CloseComponent();
                        builder3.AddMarkupContent(36, "\n        ");
                        builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(37);
                        builder3.AddAttribute(38, "AllowAdding", true);
                        builder3.AddAttribute(39, "AllowEditing", true);
                        builder3.AddAttribute(40, "AllowDeleting", true);
                        // Double-click editing is off, so edits start only from the command
                        // button, which appears with the EDIT permission.
                        builder3.AddAttribute(41, "AllowEditOnDblClick", false);
                        // Dialog edit mode is why the header gradient in the style block applies
                        // to the edit and add forms.
                        builder3.AddAttribute(42, "Mode", Syncfusion.Blazor.Grids.EditMode.Dialog);
                        builder3.CloseComponent();
                        builder3.AddMarkupContent(43, "\n            ");
                        builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(44);
                        builder3.AddAttribute(45, "ChildContent", (RenderFragment)(builder4 =>
                        {
                            builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(46);
                            builder4.AddAttribute(47, "Field", "TagName");
                            builder4.AddAttribute(48, "HeaderText", PDictionary["Tag"]);
                            builder4.AddAttribute(49, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                            // The grid checks the name before Save reaches the handler: required,
                            // between 2 and 49 characters.
                            builder4.AddAttribute(50, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { Required = true, MinLength = 2, MaxLength = 49 });
                            builder4.CloseComponent();
                            builder4.AddMarkupContent(51, "\n                ");
                            builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(52);
                            // Id is the hidden primary key the grid uses to find rows; it is also
                            // what the duplicate check compares.
                            builder4.AddAttribute(53, "IsPrimaryKey", true);
                            builder4.AddAttribute(54, "Field", "Id");
                            builder4.AddAttribute(55, "Visible", false);
                            builder4.CloseComponent();
                            builder4.AddMarkupContent(56, "\n                ");
                            builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(57);
                            builder4.AddAttribute(58, "ChildContent", (RenderFragment)(builder5 =>
                            {
                                builder5.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumns>(59);
                                builder5.AddAttribute(60, "ChildContent", (RenderFragment)(builder6 =>
                                {
                                    // Edit and delete command buttons depend on the "EDIT" and
                                    // "DELETE" keys in Perms.
                                    if (Perms.ContainsKey("EDIT"))
                                    {
                                        builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(61);
                                        builder6.AddAttribute(62, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Edit);
                                        builder6.AddAttribute(63, "ButtonOption", new Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat" });
                                        builder6.CloseComponent();
                                    }
                                    if (Perms.ContainsKey("DELETE"))
                                    {
                                        builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(64);
                                        builder6.AddAttribute(65, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Delete);
                                        builder6.AddAttribute(66, "ButtonOption", new Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat" });
                                        builder6.CloseComponent();
                                    }
                                    // Save and Cancel buttons are added without any permission
                                    // check.
                                    builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(67);
                                    builder6.AddAttribute(68, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Save);
                                    builder6.AddAttribute(69, "ButtonOption", new Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-update colorBlue", CssClass = "e-flat" });
                                    builder6.CloseComponent();
                                    builder6.AddMarkupContent(70, "\n                        ");
                                    builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(71);
                                    builder6.AddAttribute(72, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Cancel);
                                    builder6.AddAttribute(73, "ButtonOption", new Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-cancel-icon colorRed", CssClass = "e-flat" });
                                    builder6.CloseComponent();
                                }));
                                builder5.CloseComponent();
                            }));
                            builder4.CloseComponent();
                        }));
                        builder3.CloseComponent();
                    }));
                    // Stores the rendered grid in TagsGrid after each render, replacing the
                    // initial instance.
                    builder2.AddComponentReferenceCapture(74, value =>
                    {
                        TagsGrid = (Syncfusion.Blazor.Grids.SfGrid<TagVM>)value;
                    });
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(75, "\n\n        ");
                    builder2.OpenComponent<Components.Modals.DeleteConfirmModal>(76);
                    // The modal reports its answer as a bool to ConfirmDelete.
                    builder2.AddAttribute(77, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
                    builder2.AddAttribute(78, "ConfirmationMessage", DeleteMessage);
                    builder2.AddComponentReferenceCapture(79, value =>
                    {
                        DeleteConfirm = (Components.Modals.DeleteConfirmModal)value;
                    });
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
            }
            // The style block is always emitted, whether or not dic is true; only the gradient
            // inside it depends on ModuleCode.
            builder.OpenElement(80, "style");
            builder.AddMarkupContent(81, "\n    /*Change Add button tool bar background*/\n    .e-grid .e-rowcell, .e-grid .e-headercelldiv{\n        font-size: 2rem;\n    }\n    .FlexStart {\n        display: flex;\n        justify-content: flex-start;\n    }\n    .e-dialog .e-dlg-header-content {\n        background-image: ");
            // Places the chosen gradient between the two fixed CSS parts, completing the
            // background-image rule for dialog headers.
            builder.AddContent(82, ModuleCode == "INV" ? "linear-gradient(to bottom right, #1D2671, #f80759)" : "linear-gradient(to bottom right, #1b1b43, #7f39ff)");
            builder.AddMarkupContent(83, ";\n   \n    }\n    .e-dialog {\n        border:unset;\n    } \n\n        .e-icon-dlg-close {\n        color: white!important;\n    }\n    .e-dialog .e-dlg-header {\n        color: white!important;\n    }\n");
            builder.CloseElement();
        }
    }
}
