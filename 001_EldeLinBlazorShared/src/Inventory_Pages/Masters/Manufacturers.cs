/*
 * Renders a permission-gated manufacturer maintenance page as a hand-built render tree: a heading,
 * a search bar, an add button, a Syncfusion grid of ManufacturersDto rows with inline editing, and
 * a delete confirmation dialog. The Perm component hands a dictionary of permission keys to
 * BuildPage, and each helper passes it down so that the ADD, EDIT and DELETE keys decide which
 * buttons exist. The data, search columns, country list, translations and handlers (OnSearch,
 * ActionBeginHandler, Confirmdelete) are inherited, and this class only wires them into
 * components. Component references captured while rendering (ManufacturersGrid,
 * DeleteConfirmation, CountriesDropDownList) are written back to inherited properties so handlers
 * can reach the grid and dialog after render.
 */
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public class Manufacturers : ManufacturersBase
    {
        /// <summary>
        /// CSS emitted with the page: toolbar backgrounds, the colorBlue and colorRed classes used
        /// by the command button icons, and rules that strip background and border from disabled
        /// inputs so the read-only countrytext box in the country column reads like plain cell
        /// text.
        /// </summary>
        private const string PageStyle = "<style>\n        #headertoolbar.e-toolbar .e-toolbar-items {\n        background: #F5F6FA;\n    }\n\n    .e-toolbar .e-toolbar-items {\n        background: inherit;\n    }\n\n    .colorBlue {\n        color: #2699FB;\n    }\n\n    .colorRed {\n        color: #DE0F0F;\n    }\n\n    #countrytext.e-input[disabled], .e-input-group .e-input[disabled], .e-input-group.e-control-wrapper .e-input[disabled], .e-input-group.e-disabled, .e-input-group.e-control-wrapper.e-disabled, .e-float-input input[disabled], .e-float-input.e-control-wrapper input[disabled], .e-float-input textarea[disabled], .e-float-input.e-control-wrapper textarea[disabled], .e-float-input.e-disabled, .e-float-input.e-control-wrapper.e-disabled\n    {\n    background: inherit;\n    border: 0px;\n}\n\n#countrytext.e-input-group:not(.e-success):not(.e-warning):not(.e-error):not(.e-float-icon-left).e-disabled, .e-input-group.e-float-icon-left:not(.e-success):not(.e-warning):not(.e-error).e-disabled .e-input-in-wrap, .e-input-group.e-control-wrapper:not(.e-success):not(.e-warning):not(.e-error):not(.e-float-icon-left).e-disabled, .e-input-group.e-control-wrapper.e-float-icon-left:not(.e-success):not(.e-warning):not(.e-error).e-disabled .e-input-in-wrap {\n    background: inherit;\n    color: #343a40;\n}\n</style>";

        [Inject]
        private IJSRuntime jsRunTime { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole page is built inside Perm's ChildContent, a fragment that receives the
            // permission dictionary for screen code IMAN. The style markup added after
            // CloseComponent sits outside Perm, so it renders whatever the permissions are.
            // Sequence numbers in this file are literal constants, one per call site and unique
            // across the file; Blazor diffs the tree by them, so any new call needs its own
            // constant that never changes between renders.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "IMAN");
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => pageBuilder => BuildPage(pageBuilder, perms)));
            builder.CloseComponent();
            builder.AddMarkupContent(97, "\n\n\n");
            builder.AddMarkupContent(98, PageStyle);
        }

        private void BuildPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // While the inherited Renderpage flag is false nothing below renders, not even the
            // delete modal, so DeleteConfirmation stays unassigned until a render happens with the
            // flag true.
            if (!Renderpage)
            {
                return;
            }

            builder.OpenComponent<PageTemplate>(3);
            builder.AddAttribute(4, "TopLeft", (RenderFragment)(topLeft => BuildAddButton(topLeft, perms)));
            builder.AddAttribute(10, "TopCenter", (RenderFragment)(topCenter =>
            {
                topCenter.OpenElement(11, "h3");
                topCenter.AddContent(12, MDictionary["Manufacturers"]);
                topCenter.CloseElement();
            }));
            builder.AddAttribute(13, "TopRight", (RenderFragment)(topRight =>
            {
                topRight.OpenComponent<SearchBar2>(14);
                topRight.AddAttribute(15, "PlaceHolder", Translate("Search"));
                // Search text goes to OnSearch; which grid fields a search covers comes from
                // SearchCols, set in BuildGridContent.
                topRight.AddAttribute(16, "OnChange", EventCallback.Factory.Create<string>(this, OnSearch));
                topRight.CloseComponent();
            }));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(content => BuildGrid(content, perms)));
            builder.CloseComponent();

            // The modal is rendered beside PageTemplate, not inside it; its captured reference
            // lets inherited code reach it, and the user's yes or no answer comes back as a bool
            // through Confirmdelete.
            builder.OpenComponent<DeleteConfirmModal>(93);
            builder.AddAttribute(94, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, Confirmdelete));
            builder.AddAttribute(95, "ConfirmationMessage", MDictionary["Are you sure you want to delete"]);
            builder.AddComponentReferenceCapture(96, value => DeleteConfirmation = (DeleteConfirmModal)value);
            builder.CloseComponent();
        }

        private void BuildAddButton(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // Only the presence of the key matters and its value is ignored; the grid's own
            // AllowAdding setting in BuildGridContent is not tied to this check.
            if (!perms.ContainsKey("ADD"))
            {
                return;
            }

            builder.OpenComponent<MdButton>(5);
            // The click depends on ManufacturersGrid, which is captured at sequence 92 in
            // BuildGrid, and opens a new inline row through the grid's AddRecordAsync.
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create(this, async () => await ManufacturersGrid.AddRecordAsync()));
            builder.AddAttribute(7, "IconClass", "e-icons e-add");
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(buttonContent => buttonContent.AddContent(9, Translate("Add a New Manufacturer"))));
            builder.CloseComponent();
        }

        private void BuildGrid(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<SfGrid<ManufacturersDto>>(18);
            builder.AddAttribute(19, "ID", "Grid");
            builder.AddAttribute(20, "Height", "100%");
            // Rows come straight from ManufacturersListDto, so the grid shows whatever that
            // inherited list holds at render time.
            builder.AddAttribute(21, "DataSource", ManufacturersListDto);
            builder.AddAttribute(22, "AllowSorting", true);
            builder.AddAttribute(23, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(24, "AllowPaging", true);
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(gridContent => BuildGridContent(gridContent, perms)));
            // Stores the live grid instance so the add button and inherited handlers can call
            // methods on it.
            builder.AddComponentReferenceCapture(92, value => ManufacturersGrid = (SfGrid<ManufacturersDto>)value);
            builder.CloseComponent();
        }

        private void BuildGridContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<GridSearchSettings>(26);
            builder.AddAttribute(27, "Fields", SearchCols);
            builder.CloseComponent();
            builder.AddMarkupContent(28, "\n\n            ");

            builder.OpenComponent<GridEditSettings>(29);
            // Double-click editing is off, so a row enters edit mode only through the Edit command
            // button or through code. Adding, editing and deleting are switched on at grid level;
            // permissions act only through which buttons are rendered.
            builder.AddAttribute(30, "AllowEditOnDblClick", false);
            builder.AddAttribute(31, "AllowAdding", true);
            builder.AddAttribute(32, "AllowEditing", true);
            builder.AddAttribute(33, "AllowDeleting", true);
            builder.CloseComponent();
            builder.AddMarkupContent(34, "\n\n            ");

            builder.OpenComponent<GridEvents<ManufacturersDto>>(35);
            // Grid actions on rows, such as save and delete, are routed to ActionBeginHandler when
            // they start.
            builder.AddAttribute(36, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<ManufacturersDto>>(this, ActionBeginHandler));
            builder.CloseComponent();
            builder.AddMarkupContent(37, "\n\n            ");

            builder.OpenComponent<GridSortSettings>(38);
            builder.AddAttribute(39, "ChildContent", (RenderFragment)(sortSettings =>
            {
                sortSettings.OpenComponent<GridSortColumns>(40);
                sortSettings.AddAttribute(41, "ChildContent", (RenderFragment)(sortColumns =>
                {
                    sortColumns.OpenComponent<GridSortColumn>(42);
                    // The initial sort is on the manufacturer name column.
                    sortColumns.AddAttribute(43, "Field", "ManufacturerName");
                    sortColumns.CloseComponent();
                }));
                sortSettings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(44, "\n\n            ");

            builder.OpenComponent<GridColumns>(45);
            builder.AddAttribute(46, "ChildContent", (RenderFragment)(columns => BuildColumns(columns, perms)));
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<GridColumn>(47);
            builder.AddAttribute(48, "Field", "ManufacturerName");
            builder.AddAttribute(49, "HeaderText", MDictionary["Manufacturer Name"]);
            // The Required rule stops an inline row from being saved with an empty name.
            builder.AddAttribute(50, "ValidationRules", new ValidationRules { Required = true });
            builder.CloseComponent();
            builder.AddMarkupContent(51, "\n                ");

            builder.OpenComponent<GridColumn>(52);
            builder.AddAttribute(53, "Field", "CountryId");
            builder.AddAttribute(54, "HeaderText", MDictionary["Origin Country"]);
            // Display and editing use different templates: Template shows the country name instead
            // of the raw id, and EditTemplate swaps in a dropdown; both receive the row as a plain
            // object.
            builder.AddAttribute(55, "Template", (RenderFragment<object>)(context => cell => BuildCountryCell(cell, context)));
            builder.AddAttribute(60, "EditTemplate", (RenderFragment<object>)(context => cell => BuildCountryEditor(cell, context)));
            builder.CloseComponent();
            builder.AddMarkupContent(73, "\n                ");

            builder.OpenComponent<GridColumn>(74);
            builder.AddAttribute(75, "HeaderText", MDictionary["Manage Records"]);
            builder.AddAttribute(76, "ChildContent", (RenderFragment)(commandColumn =>
            {
                commandColumn.OpenComponent<GridCommandColumns>(77);
                commandColumn.AddAttribute(78, "ChildContent", (RenderFragment)(commands => BuildCommands(commands, perms)));
                commandColumn.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildCountryCell(RenderTreeBuilder builder, object context)
        {
            // If the context is not a ManufacturersDto, an empty one is used so the cell renders
            // blank instead of throwing.
            var manufacturer = context as ManufacturersDto ?? new ManufacturersDto();
            string countryName = string.Empty;
            // A row with CountryId 0 skips the lookup and shows an empty box. A row whose
            // CountryId equals an entry's Id in CountriesList shows that entry's CountryName, and
            // an id with no matching entry also falls back to an empty string.
            if (manufacturer.CountryId != 0)
            {
                countryName = CountriesList.FirstOrDefault(c => c.Id == manufacturer.CountryId)?.CountryName ?? "";
            }

            // A disabled textbox with id countrytext, which PageStyle restyles so it looks like
            // ordinary cell text.
            builder.OpenComponent<SfTextBox>(56);
            builder.AddAttribute(57, "id", "countrytext");
            builder.AddAttribute(58, "Value", countryName);
            builder.AddAttribute(59, "Enabled", false);
            builder.CloseComponent();
        }

        private void BuildCountryEditor(RenderTreeBuilder builder, object context)
        {
            // The fallback matters more here than in the display cell: with a non-ManufacturersDto
            // context, a selection would be written to a throwaway object.
            var manufacturer = context as ManufacturersDto ?? new ManufacturersDto();

            builder.OpenComponent<SfDropDownList<byte?, CountryView>>(61);
            builder.AddAttribute(62, "Placeholder", MDictionary["Origin Country"]);
            builder.AddAttribute(63, "Enabled", true);
            builder.AddAttribute(64, "DataSource", CountriesList);
            builder.AddAttribute(65, "Value", manufacturer.CountryId);
            // ValueChanged writes the chosen id straight into the row object the grid is editing,
            // so the record that is saved carries the selection; ValueExpression points the
            // binding at the same property.
            builder.AddAttribute(66, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => manufacturer.CountryId = value));
            builder.AddAttribute(67, "ValueExpression", (Expression<Func<byte?>>)(() => manufacturer.CountryId));
            builder.AddAttribute(68, "ChildContent", (RenderFragment)(fields =>
            {
                fields.OpenComponent<DropDownListFieldSettings>(69);
                // The dropdown shows each CountryView's CountryName and uses its Id as the value
                // bound to CountryId.
                fields.AddAttribute(70, "Text", "CountryName");
                fields.AddAttribute(71, "Value", "Id");
                fields.CloseComponent();
            }));
            // Every rendered editor overwrites this reference, so it holds the dropdown rendered
            // most recently.
            builder.AddComponentReferenceCapture(72, value => CountriesDropDownList = (SfDropDownList<byte?, CountryView>)value);
            builder.CloseComponent();
        }

        private void BuildCommands(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // Edit and Delete buttons appear only when the matching key is present in the
            // permission dictionary.
            if (perms.ContainsKey("EDIT"))
            {
                builder.OpenComponent<GridCommandColumn>(79);
                builder.AddAttribute(80, "Type", CommandButtonType.Edit);
                builder.AddAttribute(81, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat e-primary" });
                builder.CloseComponent();
            }
            if (perms.ContainsKey("DELETE"))
            {
                builder.OpenComponent<GridCommandColumn>(82);
                builder.AddAttribute(83, "Type", CommandButtonType.Delete);
                builder.AddAttribute(84, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat e-danger" });
                builder.CloseComponent();
            }

            // Save and Cancel are added for every user, outside the permission checks.
            builder.OpenComponent<GridCommandColumn>(85);
            builder.AddAttribute(86, "Type", CommandButtonType.Save);
            builder.AddAttribute(87, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-save colorBlue", CssClass = "e-flat e-primary" });
            builder.CloseComponent();
            builder.AddMarkupContent(88, "\n                        ");

            builder.OpenComponent<GridCommandColumn>(89);
            builder.AddAttribute(90, "Type", CommandButtonType.Cancel);
            builder.AddAttribute(91, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-cancel-icon colorRed", CssClass = "e-flat e-danger" });
            builder.CloseComponent();
        }
    }
}
