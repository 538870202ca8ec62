/*
 * Renders the reason-type setup page as a hand-built render tree. A permission wrapper hands the
 * page a dictionary of permission keys, and only the presence of ADD, EDIT and DELETE is checked
 * to decide whether the add button appears, what the grid allows, and which row command buttons
 * are shown. The grid is bound to Reasons and its instance is captured into ReasonTypesGrid, which
 * the add button depends on. Grid events, the delete modal and the dialog editors call handlers
 * from the base class and write edited values straight into the row object. Some editors render
 * only for rows whose ReasonTypeCategoryId equals 1, and the credit-account cell and editor render
 * only when AllowVoucherCreation is set.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.SingleBarcodeSetup;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup
{
    /// <summary>
    /// Makes the page reachable at /ReasonSetup, requires an authorized user, and renders it inside
    /// InventoryLayout.
    /// </summary>
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/ReasonSetup")]
    public class ReasonSetup : ReasonSetupBase
    {
        /// <summary>
        /// Raw CSS emitted after the page: colours the filtered-column icon red, lays out the
        /// editor wrappers with class "reasons" as a flex row with a 13px gap, and hides the Delete
        /// command button in any grid row carrying the e-removeDeletecommand class.
        /// </summary>
        private const string PageStyles =
            "<style>\n" +
            "    .e-grid .e-filtered::before {\n" +
            "        color: red;\n" +
            "    }\n\n" +
            "    .reasons {\n" +
            "        display: flex;\n" +
            "        gap: 13px;\n" +
            "    }\n\n" +
            "    .e-removeDeletecommand .e-unboundcell .e-unboundcelldiv button.e-Deletebutton {\n" +
            "        display: none;\n" +
            "    }\n" +
            "</style>";

        [Inject]
        private HttpClient Http { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Perm receives a screen code and a ChildContent template typed on a permission
        /// dictionary, and that dictionary is threaded through every Build method below. Sequence
        /// numbers are fixed per call site so the renderer can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "CDSOM");
            builder.AddAttribute(2, "ChildContent",
                (RenderFragment<Dictionary<string, string>>)(perms => content => BuildPage(content, perms)));
            builder.CloseComponent();
            // The style block is a sibling of the permission wrapper, so it is emitted even when
            // the page content is empty.
            builder.AddMarkupContent(3, PageStyles);
        }

        private void BuildPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // While the inherited Render flag is false, the wrapper gets empty content: no grid or
            // modal exists yet, so ReasonTypesGrid and DeleteConfirmation are not captured.
            if (!Render)
            {
                return;
            }

            builder.OpenComponent<PageTemplate>(0);
            // The add button sits in the template's top-left slot.
            builder.AddAttribute(1, "TopLeft", (RenderFragment)(topLeft => BuildTopLeft(topLeft, perms)));
            builder.AddAttribute(2, "TopCenter", (RenderFragment)(topCenter =>
            {
                topCenter.OpenElement(0, "h2");
                topCenter.AddContent(1, Dictionary["Reasons Setup"]);
                topCenter.CloseElement();
            }));
            // TopRight is given an empty fragment rather than being left unset.
            builder.AddAttribute(3, "TopRight", (RenderFragment)(_ => { }));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(body => BuildBody(body, perms)));
            builder.CloseComponent();
        }

        private void BuildTopLeft(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // Only the presence of the ADD key matters here, never its value; without it, no add
            // button is rendered.
            if (!perms.ContainsKey("ADD"))
            {
                return;
            }

            builder.OpenComponent<MdButton>(0);
            builder.AddAttribute(1, "IconClass", "e-icons e-plus");
            // Starts the captured grid's add action, which in Dialog edit mode shows the column
            // EditTemplates for a new record; this relies on the grid having rendered, which needs
            // Reasons to be non-null.
            builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create(this, async () => await ReasonTypesGrid.AddRecordAsync()));
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(label =>
                label.AddContent(0, DictionaryExtension.GetValueOrDefault(Dictionary, "Add"))));
            builder.CloseComponent();
        }

        private void BuildBody(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // The explanation component is rendered ahead of the grid container whatever the
            // permissions are and whether or not Reasons is loaded.
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 208);
            builder.AddAttribute(2, "Customid", (int?)212);
            builder.AddAttribute(3, "CallerId", 2);
            builder.CloseComponent();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "margin: 2rem;");
            // The grid appears only once Reasons is non-null. The region gives BuildGrid its own
            // sequence-number space, so its numbers, which start again at 0, don't collide with
            // the ones in this method.
            if (Reasons != null)
            {
                builder.OpenRegion(6);
                BuildGrid(builder, perms);
                builder.CloseRegion();
            }
            builder.CloseElement();

            // The delete modal is rendered even without the DELETE permission, and its instance is
            // captured so other code can reach it.
            builder.OpenComponent<DeleteConfirmModal>(7);
            builder.AddAttribute(8, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, DeleteConfirmationChanged));
            // The message is built on every body render, so ReasonTypeToDelete must already hold
            // an object; for a Reason of "Damaged" the text ends with " : (Damaged)".
            builder.AddAttribute(9, "ConfirmationMessage",
                DictionaryExtension.GetValueOrDefault(Dictionary, "Delete the reason") + " : (" + ReasonTypeToDelete.Reason + ")");
            builder.AddComponentReferenceCapture(10, value => DeleteConfirmation = (DeleteConfirmModal)value);
            builder.CloseComponent();
        }

        private void BuildGrid(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // Paging and sorting are off and filtering is on, so every reason is listed in one
            // unsorted page that can only be narrowed by filters.
            builder.OpenComponent<SfGrid<ReasonTypes>>(0);
            builder.AddAttribute(1, "DataSource", Reasons);
            builder.AddAttribute(2, "AllowPaging", false);
            builder.AddAttribute(3, "AllowFiltering", true);
            builder.AddAttribute(4, "AllowSorting", false);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(grid => BuildGridContent(grid, perms)));
            builder.AddComponentReferenceCapture(6, value => ReasonTypesGrid = (SfGrid<ReasonTypes>)value);
            builder.CloseComponent();
        }

        private void BuildGridContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<GridEditSettings>(0);
            // Each flag is just the presence of the matching key; for example, perms holding ADD
            // and EDIT allow adding and editing but not deleting.
            builder.AddAttribute(1, "AllowEditing", perms.ContainsKey("EDIT"));
            builder.AddAttribute(2, "AllowDeleting", perms.ContainsKey("DELETE"));
            builder.AddAttribute(3, "AllowAdding", perms.ContainsKey("ADD"));
            // With double-click editing off, a row can only be edited through the Edit command
            // button or code.
            builder.AddAttribute(4, "AllowEditOnDblClick", false);
            // Dialog mode makes the column EditTemplates render inside a popup instead of inline
            // in the row.
            builder.AddAttribute(5, "Mode", EditMode.Dialog);
            builder.AddAttribute(6, "HeaderTemplate", (RenderFragment<object>)(context => header =>
            {
                // When the context isn't a ReasonTypes, GetHeader gets a blank record, so it never
                // receives null.
                string headerText = GetHeader(context as ReasonTypes ?? new ReasonTypes());
                header.OpenElement(0, "span");
                header.AddContent(1, headerText);
                header.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(7);
            builder.AddAttribute(8, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
            builder.CloseComponent();

            // OnActionBegin and OnActionComplete run before and after grid actions such as saving
            // or deleting, and RowDataBound runs as each row renders; all three are handled in the
            // base class.
            builder.OpenComponent<GridEvents<ReasonTypes>>(9);
            builder.AddAttribute(10, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<ReasonTypes>>(this, OnActionComplete));
            builder.AddAttribute(11, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<ReasonTypes>>(this, ActionBeginHandler));
            builder.AddAttribute(12, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<ReasonTypes>>(this, RowBound));
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(13);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(columns => BuildColumns(columns, perms)));
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // The hidden Id column is the primary key the grid uses to identify the row being
            // edited or deleted.
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", "Id");
            builder.AddAttribute(2, "IsPrimaryKey", true);
            builder.AddAttribute(3, "Visible", false);
            builder.AddAttribute(4, "ShowInColumnChooser", false);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(5);
            builder.AddAttribute(6, "Field", "Reason");
            builder.AddAttribute(7, "HeaderText", Dictionary["Reason"]);
            builder.CloseComponent();

            // Stock is read-only in the dialog and its edit template is empty; its value is set
            // instead through the radio group in the Qty column's editor.
            builder.OpenComponent<GridColumn>(8);
            builder.AddAttribute(9, "Field", "Stock");
            builder.AddAttribute(10, "DisplayAsCheckBox", true);
            builder.AddAttribute(11, "HeaderText", Dictionary["New Stock Take"]);
            builder.AddAttribute(12, "AllowEditing", false);
            builder.AddAttribute(13, "EditTemplate", (RenderFragment<object>)(context => _ => { }));
            builder.CloseComponent();

            // The Qty column's editor is the three-way stock-effect radio group covering Stock,
            // Qty and neither.
            builder.OpenComponent<GridColumn>(14);
            builder.AddAttribute(15, "Width", "322");
            builder.AddAttribute(16, "Field", "Qty");
            builder.AddAttribute(17, "HeaderText", Dictionary["Stock Adjustment (Affect Negatively)"]);
            builder.AddAttribute(18, "DisplayAsCheckBox", true);
            builder.AddAttribute(19, "EditTemplate", (RenderFragment<object>)(context => edit =>
                BuildStockEffectEditor(edit, context as ReasonTypes ?? new ReasonTypes())));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(20);
            builder.AddAttribute(21, "Field", "Cost");
            builder.AddAttribute(22, "DisplayAsCheckBox", true);
            builder.AddAttribute(23, "HeaderText", Dictionary["Can Edit Cost"]);
            builder.AddAttribute(24, "EditTemplate", (RenderFragment<object>)(context => edit =>
                BuildCostEditor(edit, context as ReasonTypes ?? new ReasonTypes())));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(25);
            builder.AddAttribute(26, "Field", "AllowVoucherCreation");
            builder.AddAttribute(27, "DisplayAsCheckBox", true);
            builder.AddAttribute(28, "HeaderText", DictionaryExtension.GetValueOrDefault(Dictionary, "Voucher Creation"));
            builder.AddAttribute(29, "EditTemplate", (RenderFragment<object>)(context => edit =>
                BuildVoucherCreationEditor(edit, context as ReasonTypes ?? new ReasonTypes())));
            builder.CloseComponent();

            // The cell template shows the account picker disabled for display, while the edit
            // template shows it enabled.
            builder.OpenComponent<GridColumn>(30);
            builder.AddAttribute(31, "Field", "CreditAccount");
            builder.AddAttribute(32, "HeaderText", Dictionary["Credit Account"]);
            builder.AddAttribute(33, "Template", (RenderFragment<object>)(context => cell =>
                BuildCreditAccountCell(cell, context as ReasonTypes)));
            builder.AddAttribute(34, "EditTemplate", (RenderFragment<object>)(context => edit =>
                BuildCreditAccountEditor(edit, context as ReasonTypes ?? new ReasonTypes())));
            builder.CloseComponent();

            // Shows the AccountName from Accounts whose Id matches the row's AccountsShownId.
            builder.OpenComponent<GridForeignColumn<AccountsShown>>(35);
            builder.AddAttribute(36, "HeaderText", Dictionary["Show Account in"]);
            builder.AddAttribute(37, "ForeignDataSource", Accounts);
            builder.AddAttribute(38, "ForeignKeyField", "Id");
            builder.AddAttribute(39, "ForeignKeyValue", "AccountName");
            builder.AddAttribute(40, "Field", "AccountsShownId");
            builder.CloseComponent();

            // The category is shown by name but can't be set on edit or add, so the
            // category-dependent editors go by the value the record already holds.
            builder.OpenComponent<GridForeignColumn<ReasonTypeCategory>>(41);
            builder.AddAttribute(42, "HeaderText", TranslateTxt("Reason Category"));
            builder.AddAttribute(43, "ForeignDataSource", ReasonTypeCategoriesList);
            builder.AddAttribute(44, "ForeignKeyField", "Id");
            builder.AddAttribute(45, "ForeignKeyValue", "ReasonTypeCategoryName");
            builder.AddAttribute(46, "Field", "ReasonTypeCategoryId");
            builder.AddAttribute(47, "AllowEditing", false);
            builder.AddAttribute(48, "AllowAdding", false);
            builder.CloseComponent();

            // This last column holds the per-row Edit and Delete buttons, filtered by permission.
            builder.OpenComponent<GridColumn>(49);
            builder.AddAttribute(50, "ChildContent", (RenderFragment)(column => BuildCommandColumns(column, perms)));
            builder.CloseComponent();
        }

        private void BuildStockEffectEditor(RenderTreeBuilder builder, ReasonTypes reason)
        {
            // For any category other than 1, the Qty editor renders nothing, so no stock-effect
            // choice is shown.
            if (reason.ReasonTypeCategoryId != 1)
            {
                return;
            }

            builder.OpenRegion(0);
            BuildStockEffectOption(builder, reason.Stock, () => StockChoose(reason), Dictionary["New Stock Take"]);
            builder.CloseRegion();

            builder.OpenRegion(1);
            BuildStockEffectOption(builder, reason.Qty, () => QtyChoose(reason), Dictionary["Stock Adjustment (Affect Negatively)"]);
            builder.CloseRegion();

            builder.OpenRegion(2);
            // Null counts as false. For example, Qty null and Stock false give true (no effect),
            // while Qty true gives false.
            bool? noEffect = !(reason.Qty ?? false) && !(reason.Stock ?? false);
            BuildStockEffectOption(builder, noEffect, () => NoneChoose(reason), Dictionary["No effect on stock"]);
            builder.CloseRegion();
        }

        /// <summary>
        /// All options share the name StockQty so they act as one radio group. Each has the same
        /// Value, so the choice is told apart by which callback fires; the callback ignores the
        /// bool? it is given and passes the row to the chosen handler.
        /// </summary>
        private void BuildStockEffectOption(RenderTreeBuilder builder, bool? isChecked, System.Action choose, string label)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "reasons");
            builder.OpenComponent<SfRadioButton<bool?>>(2);
            builder.AddAttribute(3, "Name", "StockQty");
            builder.AddAttribute(4, "Value", "true");
            builder.AddAttribute(5, "Checked", isChecked);
            builder.AddAttribute(6, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, choose));
            builder.CloseComponent();
            builder.OpenElement(7, "span");
            builder.AddContent(8, label);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildCostEditor(RenderTreeBuilder builder, ReasonTypes reason)
        {
            // The cost checkbox appears only for category 1 rows.
            if (reason.ReasonTypeCategoryId != 1)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "reasons");
            builder.OpenComponent<SfCheckBox<bool?>>(2);
            // Disabled comes from the base DisableCanEditCost for this row. CheckedChanged writes
            // the value straight into the row, and CheckedExpression identifies the field being
            // bound.
            builder.AddAttribute(3, "Disabled", DisableCanEditCost(reason));
            builder.AddAttribute(4, "Checked", reason.Cost);
            builder.AddAttribute(5, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => { reason.Cost = value; }));
            builder.AddAttribute(6, "CheckedExpression", (Expression<System.Func<bool?>>)(() => reason.Cost));
            builder.CloseComponent();
            builder.OpenElement(7, "span");
            builder.AddContent(8, Dictionary["Can Edit Cost"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Unlike the cost editor, this checkbox renders for every category but is disabled unless
        /// the category is 1.
        /// </summary>
        private void BuildVoucherCreationEditor(RenderTreeBuilder builder, ReasonTypes reason)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "reasons");
            builder.OpenComponent<SfCheckBox<bool>>(2);
            builder.AddAttribute(3, "Disabled", reason.ReasonTypeCategoryId != 1);
            // ValueChange passes the new checked state and the row to AllowVoucherCreationChanged,
            // while CheckedChanged separately stores the value on the row.
            builder.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this,
                e => AllowVoucherCreationChanged(e.Checked, reason)));
            builder.AddAttribute(5, "Checked", reason.AllowVoucherCreation);
            builder.AddAttribute(6, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => { reason.AllowVoucherCreation = value; }));
            builder.AddAttribute(7, "CheckedExpression", (Expression<System.Func<bool>>)(() => reason.AllowVoucherCreation));
            builder.CloseComponent();
            builder.OpenElement(8, "span");
            builder.AddContent(9, DictionaryExtension.GetValueOrDefault(Dictionary, "Voucher Creation"));
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildCreditAccountCell(RenderTreeBuilder builder, ReasonTypes reasonType)
        {
            // The display context may not be a ReasonTypes, so a null row or voucher creation
            // being off leaves the cell empty.
            if (!(reasonType?.AllowVoucherCreation ?? false))
            {
                return;
            }

            builder.OpenComponent<SearchAccounts>(0);
            // The picker is disabled in the cell, so it only shows the stored account, though
            // ChosenAccount is still wired.
            builder.AddAttribute(1, "Enabled", false);
            builder.AddAttribute(2, "AccountId", reasonType.CreditAccount);
            builder.AddAttribute(3, "ChosenAccount", EventCallback.Factory.Create<AccountChartDto>(this,
                e => ChangeCreditAccountWrapper(e, reasonType)));
            builder.CloseComponent();
        }

        private void BuildCreditAccountEditor(RenderTreeBuilder builder, ReasonTypes reasonType)
        {
            // No null check is needed because the caller substitutes a blank record; the account
            // picker is shown only when voucher creation is allowed.
            if (!reasonType.AllowVoucherCreation)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-inline-flex");
            builder.OpenElement(2, "span");
            builder.AddContent(3, TranslateTxt("Credit Account"));
            builder.CloseElement();
            builder.OpenComponent<SearchAccounts>(4);
            builder.AddAttribute(5, "AccountId", reasonType.CreditAccount);
            // Choosing an account passes the selected AccountChartDto and the row to
            // ChangeCreditAccountWrapper.
            builder.AddAttribute(6, "ChosenAccount", EventCallback.Factory.Create<AccountChartDto>(this,
                e => ChangeCreditAccountWrapper(e, reasonType)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildCommandColumns(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // The two buttons use distinct sequence numbers, so a change in permissions doesn't
            // confuse the diff. For example, perms holding only DELETE show just the delete
            // button, which the page CSS can still hide on marked rows.
            builder.OpenComponent<GridCommandColumns>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(commands =>
            {
                if (perms.ContainsKey("EDIT"))
                {
                    commands.OpenComponent<GridCommandColumn>(0);
                    commands.AddAttribute(1, "Type", CommandButtonType.Edit);
                    commands.AddAttribute(2, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                    commands.CloseComponent();
                }
                if (perms.ContainsKey("DELETE"))
                {
                    commands.OpenComponent<GridCommandColumn>(3);
                    commands.AddAttribute(4, "Type", CommandButtonType.Delete);
                    commands.AddAttribute(5, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                    commands.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }

}
