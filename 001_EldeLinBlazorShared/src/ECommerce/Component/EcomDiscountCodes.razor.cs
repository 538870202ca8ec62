/*
 * Shows discount codes in an editable Syncfusion grid that loads its rows through the Web API
 * adaptor at "api/EcomDiscount", with edit, delete, save and cancel buttons in a command column
 * and an optional toolbar button for adding a code. The grid reference is captured into Grid after
 * render, and the toolbar button uses it to start a new row. OnActionBeginHandler persists saves
 * and deletes through EcomDiscountService, sending a new record to the add call when its Id is 0
 * and to the update call otherwise. OnCheckedChanged updates one record's active flag through the
 * same service.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Action = Syncfusion.Blazor.Grids.Action;

namespace EldeLin.Blazor.Shared.ECommerce.Component
{
    public class EcomDiscountCodes : ComponentBase
    {
        [Inject]
        public EcomDiscountService ecomDiscountService { get; set; }
        [Parameter] public Dictionary<string, string> LangDictionary { get; set; } = new();
        /// <summary>
        /// Although this is a parameter, the reference capture in BuildRenderTree overwrites it
        /// with the rendered grid, so a value passed in by a parent is replaced after the first
        /// render.
        /// </summary>
        [Parameter]
        public SfGrid<EcomDiscountCode> Grid { get; set; }
        
        /// <summary>
        /// Controls only whether the toolbar is rendered; the edit settings below always allow
        /// adding, so rows can still be added by other means when this is false.
        /// </summary>
        [Parameter]
        public bool AllowAdding { get; set; } = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed literals so Blazor's diffing can match frames between
            // renders, and they must stay unique within each builder lambda.
            builder.OpenComponent<SfGrid<EcomDiscountCode>>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridContent =>
            {
                if (AllowAdding)
                {
                    gridContent.OpenComponent<GridTemplates>(2);
                    // The toolbar template ignores its context and always renders the same add
                    // button.
                    gridContent.AddAttribute(3, "ToolbarTemplate", (RenderFragment<object>)(context => BuildToolbar));
                    gridContent.CloseComponent();
                }
                gridContent.OpenComponent<SfDataManager>(4);
                gridContent.AddAttribute(5, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                // A relative URL, so it resolves against the app's base address; the adaptor reads
                // and writes rows through this endpoint.
                gridContent.AddAttribute(6, "Url", "api/EcomDiscount");
                gridContent.CloseComponent();
                gridContent.OpenComponent<GridEditSettings>(7);
                // With both confirm dialogs off, a click on the delete command removes the row at
                // once.
                gridContent.AddAttribute(8, "ShowDeleteConfirmDialog", false);
                gridContent.AddAttribute(9, "ShowConfirmDialog", false);
                gridContent.AddAttribute(10, "AllowEditOnDblClick", true);
                gridContent.AddAttribute(11, "AllowAdding", true);
                gridContent.AddAttribute(12, "AllowDeleting", true);
                gridContent.AddAttribute(13, "AllowEditing", true);
                gridContent.CloseComponent();
                gridContent.OpenComponent<GridColumns>(14);
                gridContent.AddAttribute(15, "ChildContent", (RenderFragment)BuildColumns);
                gridContent.CloseComponent();
            }));
            // Runs when the grid is rendered; until then Grid holds whatever the parent passed, or
            // null.
            builder.AddComponentReferenceCapture(16, value => Grid = (SfGrid<EcomDiscountCode>)value);
            builder.CloseComponent();
        }

        private void BuildToolbar(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(toolbarContent =>
            {
                toolbarContent.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(2);
                toolbarContent.AddAttribute(3, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(4);
                    items.AddAttribute(5, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                    items.AddAttribute(6, "Template", (RenderFragment)(template =>
                    {
                        template.OpenComponent<MdButton>(7);
                        // Grid is set by the reference capture before the toolbar can be clicked,
                        // so AddRecordAsync opens a new edit row in the captured grid.
                        template.AddAttribute(8, "OnClick", EventCallback.Factory.Create(this, () => Grid.AddRecordAsync()));
                        template.AddAttribute(9, "IconClass", "fa-solid fa-plus");
                        template.AddAttribute(10, "ChildContent", (RenderFragment)(text =>
                            text.AddContent(11, DictionaryExtension.GetValueOrDefault(LangDictionary, "Add New Discount Code"))));
                        template.CloseComponent();
                    }));
                    items.CloseComponent();
                }));
                toolbarContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<EcomDiscountCode>>(0);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(1);
            // The grid identifies rows by this hidden TempKey rather than by Id, which stays 0 for
            // a new record until OnActionBeginHandler stores the server's Id.
            builder.AddAttribute(2, "Field", "TempKey");
            builder.AddAttribute(3, "IsPrimaryKey", true);
            builder.AddAttribute(4, "Visible", false);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(5);
            builder.AddAttribute(6, "Field", "Code");
            builder.AddAttribute(7, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Code"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(8);
            builder.AddAttribute(9, "Field", "Percentage");
            builder.AddAttribute(10, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Discount Percentage"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(11);
            builder.AddAttribute(12, "Field", "StartDate");
            builder.AddAttribute(13, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "Start date"));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(14);
            builder.AddAttribute(15, "Field", "EndDate");
            builder.AddAttribute(16, "HeaderText", DictionaryExtension.GetValueOrDefault(LangDictionary, "End date"));
            builder.CloseComponent();

            // Has no Field, so it only hosts the command buttons in a fixed 150-pixel column.
            builder.OpenComponent<GridColumn>(17);
            builder.AddAttribute(18, "Width", "150");
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(columnContent =>
            {
                columnContent.OpenComponent<GridCommandColumns>(20);
                columnContent.AddAttribute(21, "ChildContent", (RenderFragment)(commands =>
                {
                    commands.OpenComponent<GridCommandColumn>(22);
                    commands.AddAttribute(23, "Type", CommandButtonType.Edit);
                    commands.AddAttribute(24, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                    commands.CloseComponent();

                    commands.OpenComponent<GridCommandColumn>(25);
                    commands.AddAttribute(26, "Type", CommandButtonType.Delete);
                    commands.AddAttribute(27, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                    commands.CloseComponent();

                    commands.OpenComponent<GridCommandColumn>(28);
                    commands.AddAttribute(29, "Type", CommandButtonType.Save);
                    commands.AddAttribute(30, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-save", CssClass = "e-flat" });
                    commands.CloseComponent();

                    commands.OpenComponent<GridCommandColumn>(31);
                    commands.AddAttribute(32, "Type", CommandButtonType.Cancel);
                    commands.AddAttribute(33, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat" });
                    commands.CloseComponent();
                }));
                columnContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs before the grid completes an action; only Save and Delete are handled, and any
        /// other request type passes through unchanged.
        /// </summary>
        public async Task OnActionBeginHandler(ActionEventArgs<EcomDiscountCode> args)
        {
            if (args.RequestType == Action.Save)
            {
                // Id 0 marks a record that has never been saved; for example, a freshly added row
                // goes to AddDiscountCode, and an edited row with Id 12 goes to
                // UpdateDiscountCode.
                if (args.Data.Id == 0)
                {

                    var result = await ecomDiscountService.AddDiscountCode(args.Data);
                    // The returned Id is written to both RowData and Data so the grid's row and
                    // the saved record agree, and a later edit of the same row is sent as an
                    // update.
                    args.RowData.Id = result.Id;
                    args.Data.Id = result.Id;
                }
                else
                    await ecomDiscountService.UpdateDiscountCode(args.Data);
            }
            if (args.RequestType == Action.Delete)
            {
                // Deletes by database Id, so a row that was never saved would be sent with Id 0.
                await ecomDiscountService.DeleteDiscountCode(args.Data.Id);
            }
            // Leaves the grid action running after the service call so the grid applies the change
            // to its view.
            args.Cancel = false;
        }
        /// <summary>
        /// Sets the flag on the given record and saves the whole record, not only IsActive.
        /// </summary>
        public async Task OnCheckedChanged(bool Value, EcomDiscountCode ecomDiscountCode)
        {
            ecomDiscountCode.IsActive = Value;
            await ecomDiscountService.UpdateDiscountCode(ecomDiscountCode);
        }
    }
}
