/*
 * Builds the markup for the product type master page on top of ProductTypesBase. The base class
 * supplies the data list, the event handlers, Name, and the properties that hold the captured grid
 * and dialog references. The render tree has three parts, in order: a title toolbar, a sortable
 * and paged grid that appears only once ProductTypesListDto is non-null, and a modal
 * delete-confirmation dialog that is always present but starts hidden. The grid's search box,
 * toolbar clicks and action-begin events, and the dialog's OK and Cancel buttons, all call
 * handlers in the base class. This class only fixes the layout and the wiring.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Http;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net.Http;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using ISO3166;

using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Security.Claims;
using System.Text.Json;
using System.Timers;
using BlazorInputFile;

using Blazored.Toast.Services;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using System.Runtime.CompilerServices;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using Blazored.Toast.Configuration;
using Syncfusion.Blazor.Buttons;

using BlazorInputFile;

using Syncfusion.Blazor.Inputs;
using Syncfusion.XlsIO;
using ViewModels = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using System.Runtime.CompilerServices;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using ModelsDTO = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route($"/ProductTypes")]
    public class ProductTypes : ProductTypesBase
    {
        [Inject]
      private IJSRuntime jsRunTime { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The title bar sits outside the grid, so it renders even while the data list is still
            // null.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "head");
            builder.AddAttribute(2, "style", "width: 100%");
            builder.OpenComponent<SfToolbar>(3);
            builder.AddAttribute(4, "ChildContent", new RenderFragment(toolbarBuilder =>
            {
                toolbarBuilder.OpenComponent<ToolbarItems>(5);
                toolbarBuilder.AddAttribute(6, "ChildContent", new RenderFragment(itemsBuilder =>
                {
                    itemsBuilder.OpenComponent<ToolbarItem>(7);
                    itemsBuilder.AddAttribute(8, "Align", ItemAlign.Left);
                    // The template replaces the default toolbar item content with static,
                    // untranslated heading markup.
                    itemsBuilder.AddAttribute(9, "Template", new RenderFragment(templateBuilder =>
                    {
                        templateBuilder.AddMarkupContent(10, "<h3>Product Types</h3>");
                    }));
                    itemsBuilder.CloseComponent();
                }));
                toolbarBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // Until the base class assigns the list, no grid is rendered and the capture at the
            // end of this block does not run, so ProductTypesGrid keeps its earlier value.
            if (ProductTypesListDto != null)
            {
                builder.OpenComponent<SfGrid<ModelsDTO.ProductTypeDto>>(11);
                builder.AddAttribute(12, "DataSource", ProductTypesListDto);
                builder.AddAttribute(13, "AllowSorting", true);
                builder.AddAttribute(14, "Height", "600");
                builder.AddAttribute(15, "AllowPaging", true);
                // Sequence numbers are hard-coded and must stay unique and unchanged for each call
                // site so Blazor's diff matches the same nodes between renders; gaps such as 28 or
                // 32 do no harm.
                builder.AddAttribute(16, "ChildContent", new RenderFragment(gridBuilder =>
                {
                    gridBuilder.OpenComponent<SfToolbar>(17);
                    gridBuilder.AddAttribute(18, "ChildContent", new RenderFragment(toolbarBuilder =>
                    {
                        toolbarBuilder.OpenComponent<ToolbarItems>(19);
                        toolbarBuilder.AddAttribute(20, "ChildContent", new RenderFragment(itemsBuilder =>
                        {
                            itemsBuilder.OpenComponent<ToolbarItem>(21);
                            // Type Input makes this toolbar item host the custom text box template
                            // instead of a button.
                            itemsBuilder.AddAttribute(22, "Type", ItemType.Input);
                            itemsBuilder.AddAttribute(23, "Align", ItemAlign.Right);
                            itemsBuilder.AddAttribute(24, "Template", new RenderFragment(templateBuilder =>
                            {
                                templateBuilder.OpenComponent<SfTextBox>(25);
                                templateBuilder.AddAttribute(26, "Placeholder", "Search");
                                // Each Input event from the text box goes to OnInput in the base
                                // class, which holds the search logic.
                                templateBuilder.AddAttribute(27, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                                templateBuilder.CloseComponent();
                            }));
                            itemsBuilder.CloseComponent();
                        }));
                        toolbarBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridEvents<ModelsDTO.ProductTypeDto>>(29);
                    gridBuilder.AddAttribute(30, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, OnClicked));
                    // OnActionBegin lets the base handler see grid actions before the grid
                    // completes them; OnToolbarClick reports clicks on the grid's toolbar.
                    gridBuilder.AddAttribute(31, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<ModelsDTO.ProductTypeDto>>(this, ActionBeginHandler));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridSortSettings>(33);
                    gridBuilder.AddAttribute(34, "ChildContent", new RenderFragment(sortBuilder =>
                    {
                        sortBuilder.OpenComponent<GridSortColumns>(35);
                        sortBuilder.AddAttribute(36, "ChildContent", new RenderFragment(sortColumnsBuilder =>
                        {
                            sortColumnsBuilder.OpenComponent<GridSortColumn>(37);
                            // Sets the initial sort to TypeName, the same field as the first
                            // column; the string must match a ProductTypeDto property name.
                            sortColumnsBuilder.AddAttribute(38, "Field", "TypeName");
                            sortColumnsBuilder.CloseComponent();
                        }));
                        sortBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridColumns>(40);
                    gridBuilder.AddAttribute(41, "ChildContent", new RenderFragment(columnsBuilder =>
                    {
                        columnsBuilder.OpenComponent<GridColumn>(42);
                        columnsBuilder.AddAttribute(43, "Field", "TypeName");
                        columnsBuilder.AddAttribute(44, "HeaderText", "Product Type Name");
                        columnsBuilder.AddAttribute(45, "Width", "180");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(47);
                        columnsBuilder.AddAttribute(48, "Field", "IsStock");
                        columnsBuilder.AddAttribute(49, "HeaderText", "Is Stock");
                        // Shows the IsStock value as a checkbox instead of true or false text,
                        // centred in the cell.
                        columnsBuilder.AddAttribute(50, "DisplayAsCheckBox", true);
                        columnsBuilder.AddAttribute(51, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                        columnsBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }));
                // Re-runs on each grid render, so ProductTypesGrid always points at the live grid
                // instance for the base class to use.
                builder.AddComponentReferenceCapture(52, value => ProductTypesGrid = (SfGrid<ModelsDTO.ProductTypeDto>)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<SfDialog>(53);
            builder.AddAttribute(54, "Width", "250px");
            // The dialog starts hidden; the captured Dialog reference below is this class's only
            // handle on it.
            builder.AddAttribute(55, "Visible", false);
            builder.AddAttribute(56, "ShowCloseIcon", true);
            builder.AddAttribute(57, "IsModal", true);
            builder.AddAttribute(58, "ChildContent", new RenderFragment(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(59);
                dialogBuilder.AddAttribute(60, "Header", new RenderFragment(headerBuilder =>
                {
                    headerBuilder.AddContent(61, " Delete Record");
                }));
                dialogBuilder.AddAttribute(62, "Content", new RenderFragment(contentBuilder =>
                {
                    contentBuilder.AddContent(63, " Are you sure you want to delete ");
                    // Name comes from the base class and is read at render time, so it must be set
                    // before the dialog appears for the prompt to name the right type.
                    contentBuilder.AddContent(64, Name);
                    contentBuilder.AddContent(65, " Type?");
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogButtons>(67);
                dialogBuilder.AddAttribute(68, "ChildContent", new RenderFragment(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(69);
                    // OK and Cancel both call base class handlers; this markup performs no
                    // deletion itself.
                    buttonsBuilder.AddAttribute(70, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OkClick));
                    buttonsBuilder.AddAttribute(71, "Content", "OK");
                    buttonsBuilder.AddAttribute(72, "IsPrimary", true);
                    buttonsBuilder.CloseComponent();

                    buttonsBuilder.OpenComponent<DialogButton>(74);
                    buttonsBuilder.AddAttribute(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
                    buttonsBuilder.AddAttribute(76, "Content", "Cancel");
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(77, value => Dialog = (SfDialog)value);
            builder.CloseComponent();

            // Emits a page-level style block that defines two colour classes, placed after the
            // dialog on every render.
            builder.AddMarkupContent(79, "<style>\n    .colorBlue {\n        color: #2699FB;\n    }\n\n    .colorRed {\n        color: #DE0F0F;\n    }\n</style>");
        }
    }
}
