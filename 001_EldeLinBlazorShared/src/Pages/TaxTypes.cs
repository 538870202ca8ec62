/*
 * Builds a modal Syncfusion dialog for managing tax types, holding a text box bound to
 * taxTypesView.TypeName, a sortable, editable grid over TaxTypesViewModel, and OK and Cancel
 * buttons. Dialog visibility is two-way bound to IsTaxTypesOpen, so setting the flag shows the
 * dialog on the next render and the close icon writes false back. The grid's add, edit and delete
 * actions go to ActionSaveHandler and ActionCompleteHandler, and a reference to the rendered grid
 * is stored in TaxTypesGrid for the base to use. Building the render tree is split over helper
 * methods, and each one is passed as a RenderFragment to the component that owns that region.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using System.Net.Http;
using Syncfusion.Blazor.Grids;
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Pages
{
    [Authorize]
    [Route("/TaxTypes")]
    public class TaxTypes : TaxTypesBase
    {
        [Inject] private HttpClient Http { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The dialog's Target selector "#DialogTarget" points at this wrapping div, so the
            // dialog and its modal overlay are positioned within this element.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "DialogTarget");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Target", "#DialogTarget");
            builder.AddAttribute(4, "Width", "300px");
            builder.AddAttribute(5, "IsModal", true);
            builder.AddAttribute(6, "ShowCloseIcon", true);
            // Visible reads IsTaxTypesOpen and VisibleChanged writes the new value back. Without
            // the write-back, the flag would stay true after the close icon hides the dialog.
            builder.AddAttribute(7, "Visible", IsTaxTypesOpen);
            builder.AddAttribute(8, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsTaxTypesOpen = value));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(10);
                dialogBuilder.AddAttribute(11, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddContent(12, " Manage Types ");
                }));
                // The method group BuildDialogContent can be cast to RenderFragment because it
                // takes a single RenderTreeBuilder. The same pattern supplies the grid content and
                // the command-column content below.
                dialogBuilder.AddAttribute(13, "Content", (RenderFragment)(BuildDialogContent));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(14, "\n        ");
                dialogBuilder.OpenComponent<DialogButtons>(15);
                dialogBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(17);
                    buttonsBuilder.AddAttribute(18, "Content", "OK");
                    buttonsBuilder.AddAttribute(19, "IsPrimary", true);
                    // OK and Cancel call OkClick and CancelClick from the base, and only OK is
                    // styled as the primary button.
                    buttonsBuilder.AddAttribute(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OkClick));
                    buttonsBuilder.CloseComponent();
                    buttonsBuilder.AddMarkupContent(21, "\n            ");
                    buttonsBuilder.OpenComponent<DialogButton>(22);
                    buttonsBuilder.AddAttribute(23, "Content", "Cancel");
                    buttonsBuilder.AddAttribute(24, "IsPrimary", false);
                    buttonsBuilder.AddAttribute(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "textbox-margins mt-2 m-md-2");
            builder.OpenComponent<SfTextBox>(3);
            builder.AddAttribute(4, "CssClass", "e-outline");
            builder.AddAttribute(5, "Placeholder", "Type Name");
            builder.AddAttribute(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(7, "TValue", "string?");
            // Value, ValueChanged and ValueExpression together form a two-way binding. The box
            // shows taxTypesView.TypeName, every change is written back to it, and the expression
            // names the model property being edited, which form validation uses to identify the
            // field.
            builder.AddAttribute(8, "Value", taxTypesView.TypeName);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => taxTypesView.TypeName = value));
            builder.AddAttribute(10, "ValueExpression", (Expression<Func<string>>)(() => taxTypesView.TypeName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(11, "\n\t\t\t\t\t");
            builder.OpenComponent<SfGrid<TaxTypesView>>(12);
            // The grid displays and edits the TaxTypesView rows held in TaxTypesViewModel.
            builder.AddAttribute(13, "DataSource", TaxTypesViewModel);
            builder.AddAttribute(14, "AllowSorting", true);
            // The toolbar offers only Add, while edit and delete are offered per row by the
            // command column.
            builder.AddAttribute(17, "Toolbar", new List<string> { "Add" });
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(BuildGridContent));
            // Stores the rendered SfGrid instance in TaxTypesGrid, giving the base access to the
            // live grid. The field is assigned only once the grid has been rendered.
            builder.AddComponentReferenceCapture(16, grid => TaxTypesGrid = (SfGrid<TaxTypesView>)grid);
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildGridContent(RenderTreeBuilder builder)
        {
            // The grid saves each add, edit and delete through the base's handlers.
            builder.OpenComponent<GridEvents<TaxTypesView>>(30);
            // OnActionBegin fires before the grid carries out an action such as saving or deleting
            // a row, and OnActionComplete fires after it. Both pass an ActionEventArgs for the
            // TaxTypesView row.
            builder.AddAttribute(31, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<TaxTypesView>>(this, ActionSaveHandler));
            builder.AddAttribute(32, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<TaxTypesView>>(this, ActionCompleteHandler));
            builder.CloseComponent();
            // Adding, editing and deleting are all enabled, and the toolbar Add button and the row
            // Edit and Delete commands rely on these flags.
            builder.OpenComponent<GridEditSettings>(33);
            builder.AddAttribute(34, "AllowAdding", true);
            builder.AddAttribute(35, "AllowEditing", true);
            builder.AddAttribute(36, "AllowDeleting", true);
            builder.CloseComponent();
            // The grid starts sorted by TypeName through a single sort column, and AllowSorting
            // lets users change the order.
            builder.OpenComponent<GridSortSettings>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(sortBuilder =>
            {
                sortBuilder.OpenComponent<GridSortColumns>(2);
                sortBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(columnBuilder =>
                {
                    columnBuilder.OpenComponent<GridSortColumn>(4);
                    columnBuilder.AddAttribute(5, "Field", "TypeName");
                    columnBuilder.CloseComponent();
                }));
                sortBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n\t\t\t\t\t\t");
            builder.OpenComponent<GridColumns>(7);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(columnsBuilder =>
            {
                // The hidden Id column is marked IsPrimaryKey, which the grid uses to match an
                // edited or deleted row to its record.
                columnsBuilder.OpenComponent<GridColumn>(9);
                columnsBuilder.AddAttribute(10, "AllowGrouping", false);
                columnsBuilder.AddAttribute(11, "Field", "Id");
                columnsBuilder.AddAttribute(12, "IsPrimaryKey", true);
                columnsBuilder.AddAttribute(13, "HeaderText", "Id");
                columnsBuilder.AddAttribute(14, "Visible", false);
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(15, "\n\t\t\t\t\t\t\t");
                columnsBuilder.OpenComponent<GridColumn>(16);
                columnsBuilder.AddAttribute(17, "AllowGrouping", false);
                columnsBuilder.AddAttribute(18, "Field", "TypeName");
                columnsBuilder.AddAttribute(19, "HeaderText", "Type Name");
                columnsBuilder.AddAttribute(20, "HeaderTextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                // Required validation stops the grid from saving a row whose Type Name is empty.
                columnsBuilder.AddAttribute(21, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { Required = true });
                columnsBuilder.CloseComponent();
                columnsBuilder.AddMarkupContent(22, "\n\n\t\t\t\t\t\t\t");
                // The 150-pixel Manage Records column holds the per-row command buttons built by
                // BuildCommandColumns.
                columnsBuilder.OpenComponent<GridColumn>(23);
                columnsBuilder.AddAttribute(24, "HeaderText", "Manage Records");
                columnsBuilder.AddAttribute(25, "Width", "150");
                columnsBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(BuildCommandColumns));
                columnsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildCommandColumns(RenderTreeBuilder builder)
        {
            // Edit and Delete act on a row in normal mode, while Save and Cancel commit or discard
            // an edit in progress. The grid shows the pair that fits the row's current state, and
            // each button uses a flat style with Syncfusion icon classes.
            builder.OpenComponent<GridCommandColumns>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(commandBuilder =>
            {
                commandBuilder.OpenComponent<GridCommandColumn>(2);
                commandBuilder.AddAttribute(3, "Type", CommandButtonType.Edit);
                commandBuilder.AddAttribute(4, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                commandBuilder.CloseComponent();
                commandBuilder.AddMarkupContent(5, "\n\t\t\t\t\t\t\t\t\t");
                commandBuilder.OpenComponent<GridCommandColumn>(6);
                commandBuilder.AddAttribute(7, "Type", CommandButtonType.Delete);
                commandBuilder.AddAttribute(8, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                commandBuilder.CloseComponent();
                commandBuilder.AddMarkupContent(9, "\n\t\t\t\t\t\t\t\t\t");
                commandBuilder.OpenComponent<GridCommandColumn>(10);
                commandBuilder.AddAttribute(11, "Type", CommandButtonType.Save);
                commandBuilder.AddAttribute(12, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-save", CssClass = "e-flat" });
                commandBuilder.CloseComponent();
                commandBuilder.AddMarkupContent(13, "\n\t\t\t\t\t\t\t\t\t");
                commandBuilder.OpenComponent<GridCommandColumn>(14);
                commandBuilder.AddAttribute(15, "Type", CommandButtonType.Cancel);
                commandBuilder.AddAttribute(16, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat" });
                commandBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
