/*
 * Renders the Image Types page: a title toolbar, then, once ImageTypesListDto is non-null, a
 * paged, sortable grid of ImageTypeDto rows edited through a dialog form, and last a hidden modal
 * dialog that asks before deleting. The data, the handlers and the ToolbarItems, Name,
 * ImageTypesGrid and Dialog members come from ImageTypesBase, and this class only wires them into
 * markup. User actions flow back through callbacks: search typing goes to OnInput, toolbar clicks
 * to OnClicked, grid actions to ActionBeginHandler, and the dialog buttons to OkClick and
 * CancelClick. The grid and dialog instances are captured into ImageTypesGrid and Dialog while
 * rendering.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using ISO3166;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    [Authorize]
    [Route("/ImageTypes")]
    [Layout(typeof(InventoryLayout))]
    public class ImageTypes : ImageTypesBase
    {
        /// <summary>
        /// Runs on every render, and the output depends only on ImageTypesListDto, ToolbarItems and
        /// Name. Changing any of them and re-rendering updates the page.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Header strip: a full-width div holding a toolbar whose only item is a left-aligned
            // template showing the page heading.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "id", "head");
            __builder.AddAttribute(2, "style", "width: 100%");
            __builder.OpenComponent<global::Syncfusion.Blazor.Navigations.SfToolbar>(3);
            __builder.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<global::Syncfusion.Blazor.Navigations.ToolbarItems>(5);
                __builder2.AddAttribute(6, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Navigations.ToolbarItem>(7);
                    // ItemAlign.Left places the heading at the start of the toolbar. The search
                    // box further down uses ItemAlign.Right, so the two never share a side.
                    __builder3.AddAttribute(8, "Align", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Navigations.ItemAlign>(global::Syncfusion.Blazor.Navigations.ItemAlign.Left));
                    __builder3.AddAttribute(9, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {

                        // AddMarkupContent inserts this string as raw HTML rather than encoded
                        // text, so the tags render as a real heading.
                        __builder4.AddMarkupContent(10, "<h3>Image Types</h3>");

                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();

            // Until the list is assigned, the grid is not rendered, so no grid instance exists and
            // ImageTypesGrid is not set. A non-null but empty list still renders the grid, just
            // with no rows.
            if (ImageTypesListDto != null)
            {
                // The grid is typed to ImageTypeDto, so every Field string below must name a
                // property of that type.
                __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<ImageTypeDto>>(11);
                // Rows are read from the list object held by the base class, and paging and
                // sorting work over that local collection.
                __builder.AddAttribute(12, "DataSource", ImageTypesListDto);
                __builder.AddAttribute(13, "AllowPaging", RuntimeHelpers.TypeCheck(true));
                // The buttons come from ToolbarItems, and clicks on them reach OnClicked through
                // the GridEvents block below.
                __builder.AddAttribute(14, "Toolbar", ToolbarItems);
                __builder.AddAttribute(15, "Height", "600");
                __builder.AddAttribute(16, "AllowSorting", RuntimeHelpers.TypeCheck(true));
                // The grid's child content carries its configuration blocks in order: search
                // toolbar, edit settings, events, sort settings and columns.
                __builder.AddAttribute(17, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            // A second toolbar inside the grid content holds only the search box.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Navigations.SfToolbar>(18);
            __builder2.AddAttribute(19, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Navigations.ToolbarItems>(20);
                __builder3.AddAttribute(21, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Navigations.ToolbarItem>(22);
                    // ItemType.Input marks the item as an input host, so its Template supplies a
                    // text box instead of a button.
                    __builder4.AddAttribute(23, "Type", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Navigations.ItemType>(global::Syncfusion.Blazor.Navigations.ItemType.Input));
                    __builder4.AddAttribute(24, "Align", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Navigations.ItemAlign>(global::Syncfusion.Blazor.Navigations.ItemAlign.Right));
                    __builder4.AddAttribute(25, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(26);
                        __builder5.AddAttribute(27, "Placeholder", "Search");
                        // Each change in the box invokes OnInput with InputEventArgs. The box has
                        // no bound value, so the typed text reaches the page only through that
                        // callback's argument.
                        __builder5.AddAttribute(28, "Input", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(29, "\n\t\t\n\t\t");
            // Dialog editing with adding, editing and deleting all enabled. The Template below
            // replaces the default form, so it must offer every field meant to be editable, which
            // here is only ImageTypeName.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEditSettings>(30);
            __builder2.AddAttribute(31, "Mode", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.EditMode>(global::Syncfusion.Blazor.Grids.EditMode.Dialog));
            __builder2.AddAttribute(32, "AllowAdding", RuntimeHelpers.TypeCheck(true));
            __builder2.AddAttribute(33, "AllowEditing", RuntimeHelpers.TypeCheck(true));
            __builder2.AddAttribute(34, "AllowDeleting", RuntimeHelpers.TypeCheck(true));
            // The grid passes the record being added or edited as an object. The template reads
            // and writes that object's ImageTypeName through the text box.
            __builder2.AddAttribute(35, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<global::System.Object>)((EditAttribute) => (__builder3) => {
			 // The context is expected to be an ImageTypeDto; the as cast gives null for anything
			 // else.
			 var type = EditAttribute as ImageTypeDto;
                __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(36);
                __builder3.AddAttribute(37, "Enabled", RuntimeHelpers.TypeCheck(true));
                __builder3.AddAttribute(38, "Placeholder", "Image Type Name");
                __builder3.AddAttribute(39, "TValue", "string");
                // FloatLabelType.Always keeps the placeholder shown as a label above the box, even
                // when the box is empty.
                __builder3.AddAttribute(40, "FloatLabelType", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Inputs.FloatLabelType>(global::Syncfusion.Blazor.Inputs.FloatLabelType.Always));
                // The ID, the sort Field and the column Field all use the string ImageTypeName,
                // matching the DTO property. Keep all of them in step when renaming the property,
                // because none of these strings is checked by the compiler.
                __builder3.AddAttribute(41, "ID", RuntimeHelpers.TypeCheck<System.String>("ImageTypeName"));
                __builder3.AddAttribute(42, "Value", RuntimeHelpers.TypeCheck<System.String>(type.ImageTypeName));
                // ValueChanged assigns the new text to type.ImageTypeName, and ValueExpression
                // names the same property. Together they form a two-way binding, so edits land on
                // the context object itself.
                __builder3.AddAttribute(43, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => type.ImageTypeName = __value, type.ImageTypeName)));
                __builder3.AddAttribute(44, "ValueExpression", RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<System.String>>>(() => type.ImageTypeName));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(45, "\n\n\t\t");
            // GridEvents must carry the same row type as the grid, ImageTypeDto, for its typed
            // callbacks to match.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEvents<global::EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters.ImageTypeDto>>(46);
            // OnClicked receives clicks on the grid's Toolbar items.
            __builder2.AddAttribute(47, "OnToolbarClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Navigations.ClickEventArgs>(this, this.OnClicked));
            // ActionBeginHandler is called before the grid carries out an action, such as a save
            // or a delete, with ActionEventArgs typed to ImageTypeDto.
            __builder2.AddAttribute(48, "OnActionBegin", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Syncfusion.Blazor.Grids.ActionEventArgs<global::EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters.ImageTypeDto>>(this, this.ActionBeginHandler));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(49, "\n\n\t\t");
            // Sets the initial sort on ImageTypeName. AllowSorting, set above, still lets the user
            // change the sort by clicking the column headers.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridSortSettings>(50);
            __builder2.AddAttribute(51, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridSortColumns>(52);
                __builder3.AddAttribute(53, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.GridSortColumn>(54);
                    __builder4.AddAttribute(55, "Field", "ImageTypeName");
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(56, "\n\n       ");
            // Two columns: the bound name column and an unbound command column.
            __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(57);
            __builder2.AddAttribute(58, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(59);
                __builder3.AddAttribute(60, "Field", "ImageTypeName");
                __builder3.AddAttribute(61, "HeaderText", "Image Type Name");
                __builder3.AddAttribute(62, "Width", "150");
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(63, "\n\t\t\t");
                // This column has no Field, so it shows no data, only the command buttons that act
                // on its row.
                __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(64);
                __builder3.AddAttribute(65, "HeaderText", "Manage Records");
                __builder3.AddAttribute(66, "Width", "150");
                __builder3.AddAttribute(67, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.GridCommandColumns>(68);
                    __builder4.AddAttribute(69, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                    {
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridCommandColumn>(70);
                        // Edit and Delete act on the row, while Save and Cancel act on a row in
                        // edit state. The colorBlue and colorRed classes in IconCss are defined by
                        // the style block at the end of this render.
                        __builder5.AddAttribute(71, "Type", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.CommandButtonType>(global::Syncfusion.Blazor.Grids.CommandButtonType.Edit));
                        __builder5.AddAttribute(72, "ButtonOption", RuntimeHelpers.TypeCheck(new global::Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat e-primary" }));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(73, "\n                    ");
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridCommandColumn>(74);
                        __builder5.AddAttribute(75, "Type", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.CommandButtonType>(global::Syncfusion.Blazor.Grids.CommandButtonType.Delete));
                        __builder5.AddAttribute(76, "ButtonOption", RuntimeHelpers.TypeCheck(new global::Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat e-danger" }));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(77, "\n                    ");
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridCommandColumn>(78);
                        __builder5.AddAttribute(79, "Type", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.CommandButtonType>(global::Syncfusion.Blazor.Grids.CommandButtonType.Save));
                        __builder5.AddAttribute(80, "ButtonOption", RuntimeHelpers.TypeCheck(new global::Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-save colorBlue", CssClass = "e-flat e-primary" }));
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(81, "\n                    ");
                        __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridCommandColumn>(82);
                        __builder5.AddAttribute(83, "Type", RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.CommandButtonType>(global::Syncfusion.Blazor.Grids.CommandButtonType.Cancel));
                        __builder5.AddAttribute(84, "ButtonOption", RuntimeHelpers.TypeCheck(new global::Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-cancel-icon colorRed", CssClass = "e-flat e-danger" }));
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
                // Stores the grid instance in ImageTypesGrid. The capture runs only in renders
                // where the grid exists, that is, when the list is non-null.
                __builder.AddComponentReferenceCapture(85, (__value) => {
               ImageTypesGrid = (global::Syncfusion.Blazor.Grids.SfGrid<global::EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters.ImageTypeDto>)__value;
                 }
                 );
                __builder.CloseComponent();
            }
            // The dialog is rendered whether or not the list is loaded. It is 250px wide, modal
            // and closable through its header icon.
            __builder.OpenComponent<global::Syncfusion.Blazor.Popups.SfDialog>(86);
            __builder.AddAttribute(87, "Width", "250px");
            // Visible is fixed to false here, so the dialog starts hidden.
            __builder.AddAttribute(88, "Visible", RuntimeHelpers.TypeCheck(false));
            __builder.AddAttribute(89, "ShowCloseIcon", RuntimeHelpers.TypeCheck(true));
            __builder.AddAttribute(90, "IsModal", RuntimeHelpers.TypeCheck(true));
            __builder.AddAttribute(91, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<global::Syncfusion.Blazor.Popups.DialogTemplates>(92);
                __builder2.AddAttribute(93, "Header", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(94, " Delete Record");
                }
                ));
                __builder2.AddAttribute(95, "Content", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(96, " Are you sure you want to delete ");
                    // Name is added as text content, so it is HTML-encoded. With Name "Thumbnail"
                    // the body reads "Are you sure you want to delete Thumbnail Type?".
                    __builder3.AddContent(97, Name);
                    __builder3.AddContent(98, " Type?");
                }
                ));
                __builder2.CloseComponent();

                __builder2.AddMarkupContent(99, "\n    ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Popups.DialogButtons>(100);
                __builder2.AddAttribute(101, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogButton>(102);
                    // OK calls OkClick with the mouse event arguments, and Cancel further down
                    // calls CancelClick in the same way.
                    __builder3.AddAttribute(103, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                                          OkClick
                    ));
                    __builder3.AddAttribute(104, "Content", "OK");
                    __builder3.AddAttribute(105, "IsPrimary", RuntimeHelpers.TypeCheck(true));
                    __builder3.CloseComponent();

                    __builder3.AddMarkupContent(106, "\n        ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.DialogButton>(107);
                    __builder3.AddAttribute(108, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                                          CancelClick
                    ));
                    __builder3.AddAttribute(109, "Content", "Cancel");
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // Keeps the dialog instance in Dialog so members of this component can reach it after
            // render.
            __builder.AddComponentReferenceCapture(110, (__value) => {
           Dialog = (global::Syncfusion.Blazor.Popups.SfDialog)__value;
            }
            );
            __builder.CloseComponent();

            __builder.AddMarkupContent(111, "\n\n\n");

            // Page-level style block that defines the colorBlue and colorRed classes used by the
            // command button icons. It is emitted as raw markup on every render.
            __builder.AddMarkupContent(112, "<style>\n    .colorBlue {\n        color: #2699FB;\n    }\n\n    .colorRed {\n        color: #DE0F0F;\n    }\n</style>");

        }
        /// <summary>
        /// Filled by dependency injection when the component is created, before its parameters are
        /// set. It is private, so only this class can read it.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private IJSRuntime jsRunTime { get; set; }
    }
}
