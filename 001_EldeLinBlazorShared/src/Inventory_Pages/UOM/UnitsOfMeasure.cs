/*
 * Builds a Blazor page by hand with RenderTreeBuilder: a Syncfusion grid of unit categories, where
 * each expanded row shows a nested grid of units of measure filtered to that category, plus a
 * dialog editor for units and a delete-confirmation modal. Everything except a trailing style
 * block is rendered inside a Perm component, whose ChildContent hands in a string dictionary. The
 * keys ADD, EDIT and DELETE in that dictionary decide which add buttons, grid edit permissions and
 * command buttons appear. Data lists, flags and handlers come from UnitsOfMeasureBase, and the
 * grid references captured during rendering are used later by AddClickHandler.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.UOM
{
	public class UnitsOfMeasure : UnitsOfMeasureBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Perm>(0);
			builder.AddAttribute(1, "RedirectRoute", "/INV");
			builder.AddAttribute(2, "ScreenCode", "IUOM");
			// Perm calls this template with a dictionary, and the whole page is built from it.
			// Only key presence is checked anywhere below; the dictionary values are never read.
			builder.AddAttribute(3, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content => BuildPage(content, perms)));
			builder.CloseComponent();

			// This style block sits outside Perm, so it is emitted even when the page content is
			// not. Three content calls build one stylesheet: the markup before and after holds
			// fixed rules, and the middle call supplies a computed value.
			builder.OpenElement(4, "style");
			builder.AddMarkupContent(5,
				"\n    div#Uom_dialogEdit_wrapper_title {\n        color: white !important;\n    }\n" +
				"    .e-dialog .e-dlg-header-content {\n        background-image: ");
			// The dialog header gradient is the only value here that depends on state: ModuleCode
			// equal to "INV" picks the first gradient, and any other code picks the second.
			builder.AddContent(6, ModuleCode == "INV"
				? "linear-gradient(to bottom right, #1D2671, #f80759)"
				: "linear-gradient(to bottom right, #1b1b43, #7f39ff)");
			builder.AddMarkupContent(7,
				";\n    }\n\n" +
				"    .e-dialog {\n        border: unset;\n    }\n\n" +
				"    .e-icon-dlg-close {\n        color: white !important;\n    }\n\n" +
				"    .e-dialog .e-dlg-header span {\n        color: white !important;\n    }\n\n" +
				"    #headertoolbar.e-toolbar .e-toolbar-items {\n        background: #F5F6FA;\n    }\n\n" +
				"    .e-toolbar .e-toolbar-items {\n        background: inherit;\n    }\n" +
				"    .colorBlue {\n        color: #2699FB;\n    }\n\n" +
				"    .colorRed {\n        color: #DE0F0F;\n    }\n\n" +
				"    tr {\n        background: #FFFFFF 0% 0% no-repeat padding-box;\n        border-radius: 7px;\n        opacity: 1;\n        padding: 1px;\n        margin: 10px;\n        font: normal normal bold 12px/18px Arial;\n    }\n\n" +
				"    td {\n        color: blue;\n    }\n\n" +
				"    .e-gridheader {\n        height: 0;\n    }\n\n" +
				"    .e-grid .e-rowcell:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-detailrowcollapse:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-detailrowexpand:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-gridcontent .e-rowdragdrop:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-gridheader .e-rowdragdrop:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-emptyrow:not(.e-editedbatchcell):not(.e-updatedtd) {\n        color: #2699FB;\n    }\n\n");
			builder.CloseElement();
		}

		private void BuildPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
		{
			// While dic is false, nothing is rendered inside Perm: no page template, grids or
			// delete modal.
			if (!dic)
			{
				return;
			}

			builder.OpenComponent<PageTemplate>(0);
			builder.AddAttribute(1, "TopLeft", (RenderFragment)(content => BuildAddButton(content, perms)));
			builder.AddAttribute(2, "TopCenter", (RenderFragment)(content =>
			{
				content.OpenElement(0, "h2");
				content.AddContent(1, Translate("Units Of Measurement"));
				content.CloseElement();
			}));
			builder.AddAttribute(3, "TopRight", (RenderFragment)(content =>
			{
				content.OpenComponent<SearchBar2>(0);
				content.AddAttribute(1, "PlaceHolder", Translate("Search"));
				content.AddAttribute(2, "OnChange", EventCallback.Factory.Create<string>(this, OnInput));
				content.CloseComponent();
			}));
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => BuildCategoryGrid(content, perms)));
			builder.CloseComponent();

			builder.OpenComponent<DeleteConfirmModal>(5);
			builder.AddAttribute(6, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, ConfirmDelete));
			// The message comes from deleteMessage at render time, so the modal shows whatever
			// text that field held at the last render.
			builder.AddAttribute(7, "ConfirmationMessage", deleteMessage);
			// The modal instance is stored in DeleteConfirmation once it renders; before the first
			// render the field has not been assigned by this code.
			builder.AddComponentReferenceCapture(8, value => DeleteConfirmation = (DeleteConfirmModal)value);
			builder.CloseComponent();
		}

		private void BuildAddButton(RenderTreeBuilder builder, Dictionary<string, string> perms)
		{
			// Without the ADD key the top-left slot stays empty. The grid below also disables
			// adding in that case, so both add paths are gated by the same key.
			if (!perms.ContainsKey("ADD"))
			{
				return;
			}

			builder.OpenComponent<MdButton>(0);
			builder.AddAttribute(1, "IconClass", "fa-solid fa-plus");
			builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create(this, AddClickHandler));
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, Translate("Add Unit Category"))));
			builder.CloseComponent();
		}

		#region snippet_HeaderTemplate
		private async Task AddClickHandler()
		{
			// categoryGrid is assigned by the reference capture in BuildCategoryGrid. The button
			// that calls this handler is rendered in the same page template as that grid.
			await categoryGrid.AddRecordAsync();
		}
		#endregion

		private void BuildCategoryGrid(RenderTreeBuilder builder, Dictionary<string, string> perms)
		{
			// The list stays empty without ADD, so the nested unit grids get an empty toolbar.
			// With ADD, their toolbar shows only the built-in Add item.
			var toolbarAdd = new List<string>();
			if (perms.ContainsKey("ADD"))
			{
				toolbarAdd = new List<string> { "Add" };
			}

			builder.OpenComponent<SfGrid<UnitCategoryDto>>(0);
			builder.AddAttribute(1, "DataSource", categories);
			builder.AddAttribute(2, "ID", "Uom");
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => BuildCategoryGridContent(content, perms, toolbarAdd)));
			builder.AddComponentReferenceCapture(4, value => categoryGrid = (SfGrid<UnitCategoryDto>)value);
			builder.CloseComponent();
		}

		private void BuildCategoryGridContent(RenderTreeBuilder builder, Dictionary<string, string> perms, List<string> toolbarAdd)
		{
			builder.OpenComponent<GridEditSettings>(0);
			// Editing starts only from the command buttons, never from a double-click. Each Allow
			// flag follows its own permission key.
			builder.AddAttribute(1, "AllowEditOnDblClick", false);
			builder.AddAttribute(2, "AllowAdding", perms.ContainsKey("ADD"));
			builder.AddAttribute(3, "AllowEditing", perms.ContainsKey("EDIT"));
			builder.AddAttribute(4, "AllowDeleting", perms.ContainsKey("DELETE"));
			builder.CloseComponent();

			builder.OpenComponent<GridEvents<UnitCategoryDto>>(5);
			// OnActionBegin and OnActionComplete route category add, edit, save and delete actions
			// to the base class handlers.
			builder.AddAttribute(6, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<UnitCategoryDto>>(this, CategoryCompleteHandler));
			builder.AddAttribute(7, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<UnitCategoryDto>>(this, CategoryEventHandler));
			builder.CloseComponent();

			builder.OpenComponent<GridColumns>(8);
			builder.AddAttribute(9, "ChildContent", (RenderFragment)(columns =>
			{
				columns.OpenComponent<GridColumn>(0);
				// Id is the hidden primary key, which the grid needs to match records on edit and
				// delete.
				columns.AddAttribute(1, "IsPrimaryKey", true);
				columns.AddAttribute(2, "Field", "Id");
				columns.AddAttribute(3, "Visible", false);
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(4);
				columns.AddAttribute(5, "Field", "CategoryName");
				columns.AddAttribute(6, "HeaderText", Translate("Unit Category Name"));
				// A category name is required and must be 3 to 49 characters long. For example,
				// "Kg" fails because it is too short.
				columns.AddAttribute(7, "ValidationRules", new ValidationRules { Required = true, MinLength = 3, MaxLength = 49 });
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(8);
				columns.AddAttribute(9, "ChildContent", (RenderFragment)(column => BuildCommandColumns(column, perms)));
				columns.CloseComponent();
			}));
			builder.CloseComponent();

			builder.OpenComponent<GridTemplates>(10);
			// The grid passes each row's record as context, so every expanded category renders its
			// own units grid, built by BuildUnitsGrid.
			builder.AddAttribute(11, "DetailTemplate", (RenderFragment<object>)(context => detail => BuildUnitsGrid(detail, perms, toolbarAdd, context)));
			builder.CloseComponent();
		}

		/// <summary>
		/// Category and unit grids share this method. Edit and Delete appear only with their
		/// permission keys, but Save and Cancel are always added.
		/// </summary>
		private void BuildCommandColumns(RenderTreeBuilder builder, Dictionary<string, string> perms)
		{
			builder.OpenComponent<GridCommandColumns>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(commands =>
			{
				if (perms.ContainsKey("EDIT"))
				{
					// The sequences 0, 10, 20 and 30 leave room for the +1 and +2 that
					// AddCommandButton adds, so no two buttons share a sequence number.
					AddCommandButton(commands, 0, CommandButtonType.Edit, "e-icons e-edit colorBlue");
				}
				if (perms.ContainsKey("DELETE"))
				{
					AddCommandButton(commands, 10, CommandButtonType.Delete, "e-icons e-delete colorRed");
				}
				AddCommandButton(commands, 20, CommandButtonType.Save, "e-icons e-update colorBlue");
				AddCommandButton(commands, 30, CommandButtonType.Cancel, "e-icons e-cancel-icon colorRed");
			}));
			builder.CloseComponent();
		}

		private static void AddCommandButton(RenderTreeBuilder builder, int sequence, CommandButtonType type, string iconCss)
		{
			// Each button takes sequence, sequence+1 and sequence+2. Callers must space their
			// sequence values by at least three.
			builder.OpenComponent<GridCommandColumn>(sequence);
			builder.AddAttribute(sequence + 1, "Type", type);
			builder.AddAttribute(sequence + 2, "ButtonOption", new CommandButtonOptions { IconCss = iconCss, CssClass = "e-flat" });
			builder.CloseComponent();
		}

		private void BuildUnitsGrid(RenderTreeBuilder builder, Dictionary<string, string> perms, List<string> toolbarAdd, object context)
		{
			// A context that is not a UnitCategoryDto falls back to a fresh instance, so the
			// filter query below can still be built from its Id.
			var category = context as UnitCategoryDto ?? new UnitCategoryDto();

			builder.OpenComponent<SfGrid<UnitOfMeasureDto>>(0);
			// Every detail grid binds the same units collection and narrows it with the Query
			// below, rather than receiving a per-category list.
			builder.AddAttribute(1, "DataSource", units);
			builder.AddAttribute(2, "Toolbar", toolbarAdd);
			// This keeps only units whose UnitCategoryId equals this category's Id. The two false
			// arguments turn off case and accent insensitivity for the comparison.
			builder.AddAttribute(3, "Query", new Syncfusion.Blazor.Data.Query().Where("UnitCategoryId", "equal", category.Id, false, false));
			builder.AddAttribute(4, "AllowSorting", true);
			builder.AddAttribute(5, "ID", "UnitItem");
			builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => BuildUnitsGridContent(content, perms, category)));
			// All expanded detail grids write to this one field, so unitsGrid refers to whichever
			// one was rendered last.
			builder.AddComponentReferenceCapture(7, value => unitsGrid = (SfGrid<UnitOfMeasureDto>)value);
			builder.CloseComponent();
		}

		private void BuildUnitsGridContent(RenderTreeBuilder builder, Dictionary<string, string> perms, UnitCategoryDto category)
		{
			builder.OpenComponent<GridEvents<UnitOfMeasureDto>>(0);
			builder.AddAttribute(1, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<UnitOfMeasureDto>>(this, ActionCompleteHandler));
			// The lambda captures category.Id, so UnitsEventHandler knows which category a unit
			// being added or saved belongs to. The grid's event arguments alone do not carry it.
			builder.AddAttribute(2, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<UnitOfMeasureDto>>(this, args => UnitsEventHandler(args, category.Id)));
			builder.CloseComponent();

			// Units are sorted by UnitTypeName ascending by default. Sorting by other columns is
			// allowed through AllowSorting.
			builder.OpenComponent<GridSortSettings>(3);
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(settings =>
			{
				settings.OpenComponent<GridSortColumns>(0);
				settings.AddAttribute(1, "ChildContent", (RenderFragment)(sortColumns =>
				{
					sortColumns.OpenComponent<GridSortColumn>(0);
					sortColumns.AddAttribute(1, "Field", "UnitTypeName");
					sortColumns.AddAttribute(2, "Direction", SortDirection.Ascending);
					sortColumns.CloseComponent();
				}));
				settings.CloseComponent();
			}));
			builder.CloseComponent();

			builder.OpenComponent<GridEditSettings>(5);
			// Units are edited in a dialog, unlike the inline category editing. The header shows
			// UnitEditHeader as it stands at render time.
			builder.AddAttribute(6, "Mode", EditMode.Dialog);
			builder.AddAttribute(7, "AllowEditOnDblClick", false);
			builder.AddAttribute(8, "AllowAdding", perms.ContainsKey("ADD"));
			builder.AddAttribute(9, "AllowEditing", perms.ContainsKey("EDIT"));
			builder.AddAttribute(10, "AllowDeleting", perms.ContainsKey("DELETE"));
			builder.AddAttribute(11, "HeaderTemplate", (RenderFragment<object>)(header => content =>
			{
				content.OpenElement(0, "span");
				content.AddContent(1, UnitEditHeader);
				content.CloseElement();
			}));
			// The dialog body is BuildUnitEditor, which receives the record being edited or added
			// as its context.
			builder.AddAttribute(12, "Template", (RenderFragment<object>)(editUnit => content => BuildUnitEditor(content, editUnit)));
			builder.CloseComponent();

			builder.OpenComponent<GridColumns>(13);
			builder.AddAttribute(14, "ChildContent", (RenderFragment)(columns =>
			{
				columns.OpenComponent<GridColumn>(0);
				columns.AddAttribute(1, "IsPrimaryKey", true);
				columns.AddAttribute(2, "Field", "Id");
				columns.AddAttribute(3, "Visible", false);
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(4);
				columns.AddAttribute(5, "Field", "UnitName");
				columns.AddAttribute(6, "HeaderText", Translate("Unit Name"));
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(7);
				columns.AddAttribute(8, "Field", "UnitCode");
				columns.AddAttribute(9, "HeaderText", Translate("Unit Code"));
				// A width of "0" collapses this column on screen, while the field stays part of
				// the grid's columns.
				columns.AddAttribute(10, "Width", "0");
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(11);
				columns.AddAttribute(12, "Field", "UnitRatio");
				columns.AddAttribute(13, "HeaderText", Translate("Unit Ratio"));
				// N3 shows three decimal places, so a ratio of 1.5 displays as 1.500.
				columns.AddAttribute(14, "Format", "N3");
				columns.CloseComponent();

				// Arabic shows the foreign type name; other languages show the default name. Each
				// branch uses its own sequence numbers so Blazor treats the two as different
				// columns when the language changes.
				if (_languageHelper.LangCode == "ar")
				{
					columns.OpenComponent<GridColumn>(15);
					columns.AddAttribute(16, "Field", "UnitTypeForeignName");
					columns.AddAttribute(17, "HeaderText", Translate("Unit Type"));
					columns.CloseComponent();
				}
				else
				{
					columns.OpenComponent<GridColumn>(18);
					columns.AddAttribute(19, "Field", "UnitTypeName");
					columns.AddAttribute(20, "HeaderText", Translate("Unit Type"));
					columns.CloseComponent();
				}

				columns.OpenComponent<GridColumn>(21);
				// The same command-column builder is used here, so unit rows follow the same
				// permission rules as category rows.
				columns.AddAttribute(22, "ChildContent", (RenderFragment)(column => BuildCommandColumns(column, perms)));
				columns.CloseComponent();
			}));
			builder.CloseComponent();
		}

		private void BuildUnitEditor(RenderTreeBuilder builder, object editUnit)
		{
			// A context that is not a UnitOfMeasureDto falls back to a fresh instance, which lets
			// the editor render without error.
			var unit = editUnit as UnitOfMeasureDto ?? new UnitOfMeasureDto();

			// Blocks use sequences 10, 20, 30, 40 and 50 so the sequence+1 and sequence+2 used
			// inside AddGridItem never collide with the next element.
			builder.OpenElement(0, "div");

			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "form-row");
			builder.OpenElement(12, "div");
			builder.AddAttribute(13, "class", "form-group col-md-12");
			AddGridItem(builder, 14, Translate("Unit Name"), input =>
			{
				input.OpenComponent<MdTextBox>(0);
				// The name and code boxes follow EnableUnitEdit, while the type dropdown and ratio
				// below follow baseUnit. The two groups can be locked independently.
				input.AddAttribute(1, "Enabled", EnableUnitEdit);
				input.AddAttribute(2, "Placeholder", Translate("Unit Name"));
				input.AddAttribute(3, "MaxLength", 49);
				input.AddAttribute(4, "Value", unit.UnitName);
				// Each change writes straight into the record object the grid passed in, so the
				// edited values live on that object when the dialog saves.
				input.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, value => unit.UnitName = value));
				input.CloseComponent();
			});
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(20, "div");
			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "form-group col-md-12");
			AddGridItem(builder, 23, Translate("Unit Code"), input =>
			{
				input.OpenComponent<MdTextBox>(0);
				input.AddAttribute(1, "Enabled", EnableUnitEdit);
				input.AddAttribute(2, "Placeholder", Translate("Unit Code"));
				input.AddAttribute(3, "MaxLength", 49);
				input.AddAttribute(4, "Value", unit.UnitCode);
				input.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, value => unit.UnitCode = value));
				input.CloseComponent();
			});
			builder.CloseElement();
			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "form-group col-md-12");
			AddGridItem(builder, 32, Translate("Unit Type"), dropDown =>
			{
				// The branches differ only in the dropdown ID and which name field is shown, and
				// use sequence 0 or 10 so the two dropdowns get distinct sequence ranges.
				if (_languageHelper.LangCode == "ar")
				{
					AddUnitTypeDropDown(dropDown, 0, unit, "UnitTypeForeignName", "ForeignTypeName");
				}
				else
				{
					AddUnitTypeDropDown(dropDown, 10, unit, "UnitTypeName", "TypeName");
				}
			});
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(40, "div");
			builder.AddAttribute(41, "class", "form-row");
			builder.OpenElement(42, "div");
			builder.AddAttribute(43, "class", "form-group col-md-12");
			AddGridItem(builder, 44, Translate("Unit Ratio"), input =>
			{
				input.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal>>(0);
				input.AddAttribute(1, "Enabled", baseUnit);
				input.AddAttribute(2, "Placeholder", Translate("Unit Ratio"));
				input.AddAttribute(3, "ID", "UnitRatio");
				input.AddAttribute(4, "Value", unit.UnitRatio);
				input.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => unit.UnitRatio = value));
				// ValueExpression tells the component which model property it is bound to. Blazor
				// forms use it to tie validation messages to the field.
				input.AddAttribute(6, "ValueExpression", (Expression<Func<decimal>>)(() => unit.UnitRatio));
				input.CloseComponent();
			});
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(50, "div");
			builder.AddAttribute(51, "class", "form-row");
			builder.OpenElement(52, "div");
			builder.AddAttribute(53, "class", "form-group col-md-12");
			// Passing null skips the name template in AddGridItem, so the checkbox shows only its
			// own label text.
			AddGridItem(builder, 54, null, check =>
			{
				check.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(0);
				check.AddAttribute(1, "Label", Translate("Allow Changing"));
				check.AddAttribute(2, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
				check.AddAttribute(3, "Checked", unit.AllowChanging);
				check.AddAttribute(4, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => unit.AllowChanging = value));
				// As with the ratio box, this expression identifies the bound property for form
				// validation.
				check.AddAttribute(5, "CheckedExpression", (Expression<Func<bool>>)(() => unit.AllowChanging));
				check.CloseComponent();
			});
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
		}

		/// <summary>
		/// The dropdown stores a byte Id and lists UnitTypeDto items. It uses sequence through
		/// sequence+8, so callers must keep at least nine numbers between calls.
		/// </summary>
		private void AddUnitTypeDropDown(RenderTreeBuilder builder, int sequence, UnitOfMeasureDto unit, string id, string textField)
		{
			builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte, UnitTypeDto>>(sequence);
			// unitTypes is read at render time, so the choices reflect that list when the dialog
			// opens.
			builder.AddAttribute(sequence + 1, "DataSource", unitTypes);
			builder.AddAttribute(sequence + 2, "Placeholder", Translate("Unit Type"));
			builder.AddAttribute(sequence + 3, "Enabled", baseUnit);
			builder.AddAttribute(sequence + 4, "ID", id);
			builder.AddAttribute(sequence + 5, "Value", unit.UnitTypeId);
			builder.AddAttribute(sequence + 6, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => unit.UnitTypeId = value));
			builder.AddAttribute(sequence + 7, "ValueExpression", (Expression<Func<byte>>)(() => unit.UnitTypeId));
			builder.AddAttribute(sequence + 8, "ChildContent", (RenderFragment)(fields =>
			{
				fields.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(0);
				fields.AddAttribute(1, "Text", textField);
				// Every item is matched by its Id field, whichever text field is displayed. The
				// selected byte therefore goes into UnitTypeId.
				fields.AddAttribute(2, "Value", "Id");
				fields.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// AddGridItem wraps content in a GridItem using sequence, sequence+1 and sequence+2. A
		/// null name adds no NameTemplate, but the child content always uses sequence+2, so the
		/// numbering stays the same either way.
		/// </summary>
		private static void AddGridItem(RenderTreeBuilder builder, int sequence, string name, RenderFragment childContent)
		{
			builder.OpenComponent<GridItem>(sequence);
			if (name != null)
			{
				builder.AddAttribute(sequence + 1, "NameTemplate", (RenderFragment)(content => content.AddContent(0, name)));
			}
			builder.AddAttribute(sequence + 2, "ChildContent", childContent);
			builder.CloseComponent();
		}
	}
}
