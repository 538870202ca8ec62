/*
 * Renders the Taxes page as a hand-built Blazor render tree around a grid of tax records.
 * BuildRenderTree wraps the page in a Perm component, which passes a permission dictionary into
 * its child content. That dictionary is handed down through BuildPage, BuildGridContent,
 * BuildColumns and BuildCommandColumns, where the presence of the EDIT and DELETE keys decides
 * whether editing is allowed and which command buttons appear. Data and handlers such as
 * TaxesViewModel, Cdic, Translate, Save, Cancel, ActionSaveHandler and Confirmdelete are
 * inherited, not declared here. The component references captured during rendering
 * (DeleteConfirmation and TaxesGrid) are set only after a render has run.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Pages
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/Taxes")]
    public class Taxes : TaxesBase
    {
        /// <summary>
        /// This is added as a valueless attribute to the plain HTML elements built here (the dialog
        /// header span and the account label), so that scoped CSS selectors carrying the same
        /// attribute match them.
        /// </summary>
        private const string ScopeAttribute = "b-dg83c4axwo";

        /// <summary>
        /// Each sequence number marks a fixed source position that Blazor's diffing relies on, so
        /// numbers must stay unique and unchanged across renders rather than being computed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", ScreenCode);
            // Perm calls this fragment with its permission dictionary; only key presence is
            // checked anywhere in this class, never the values.
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content =>
            {
                // Until Cdic is true and the view model is non-null, Perm renders nothing, so the
                // grid is never bound to a missing data source.
                if (Cdic && TaxesViewModel != null)
                {
                    BuildPage(content, perms);
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds, in order, the screen explanation, a two-item breadcrumb (a home icon linking to
        /// /ACC, then the translated page title), the delete confirmation modal, and the grid.
        /// </summary>
        private void BuildPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<ScreenExplantionComp>(3);
            builder.AddAttribute(4, "Screenid", screenid);
            builder.CloseComponent();

            builder.OpenComponent<SfBreadcrumb>(6);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(breadcrumb =>
            {
                breadcrumb.OpenComponent<BreadcrumbItems>(8);
                breadcrumb.AddAttribute(9, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<BreadcrumbItem>(10);
                    items.AddAttribute(11, "IconCss", "e-icons e-home");
                    items.AddAttribute(12, "Url", "/ACC");
                    items.CloseComponent();
                    items.OpenComponent<BreadcrumbItem>(14);
                    items.AddAttribute(15, "Text", Translate("Taxes"));
                    items.CloseComponent();
                }));
                breadcrumb.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DeleteConfirmModal>(17);
            // The modal reports the user's yes/no choice through Confirmdelete.
            builder.AddAttribute(18, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, Confirmdelete));
            builder.AddAttribute(19, "ConfirmationMessage", Translate("Are you sure you want to delete this tax?"));
            // DeleteConfirmation stays unassigned until this capture runs during rendering, so
            // code that opens the modal must run after the first render.
            builder.AddComponentReferenceCapture(20, value => DeleteConfirmation = (DeleteConfirmModal)value);
            builder.CloseComponent();

            builder.OpenComponent<SfGrid<TaxesView>>(22);
            builder.AddAttribute(23, "DataSource", TaxesViewModel);
            builder.AddAttribute(24, "AllowPaging", true);
            builder.AddAttribute(25, "AllowSorting", true);
            builder.AddAttribute(26, "Toolbar", ToolbarAdd);
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(grid => BuildGridContent(grid, perms)));
            // Sequence 145 lies outside the 28–144 range used inside the grid's content, keeping
            // it distinct from every other number in the tree.
            builder.AddComponentReferenceCapture(145, value => TaxesGrid = (SfGrid<TaxesView>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds the grid's event hook, its dialog edit settings with custom header and footer, and
        /// its columns.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<GridEvents<TaxesView>>(28);
            // Every grid action is routed through ActionSaveHandler before the grid carries it
            // out, which is where inherited code can act on or cancel it.
            builder.AddAttribute(29, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<TaxesView>>(this, ActionSaveHandler));
            builder.CloseComponent();

            builder.OpenComponent<GridEditSettings>(31);
            builder.AddAttribute(32, "AllowAdding", true);
            // Editing follows the EDIT permission, while adding and deleting are set to true
            // regardless; the delete button itself is still gated on DELETE in
            // BuildCommandColumns.
            builder.AddAttribute(33, "AllowEditing", perms.ContainsKey("EDIT"));
            builder.AddAttribute(34, "AllowDeleting", true);
            // Dialog mode means the header and footer templates below replace the edit dialog's
            // default title and buttons.
            builder.AddAttribute(35, "Mode", EditMode.Dialog);
            builder.AddAttribute(36, "HeaderTemplate", (RenderFragment<object>)(context => header =>
            {
                header.OpenElement(37, "span");
                header.AddAttribute(38, ScopeAttribute);
                // The `as` cast yields null when the context is not a TaxesView, and GetHeaderText
                // then receives null.
                header.AddContent(39, GetHeaderText(context as TaxesView));
                header.CloseElement();
            }));
            builder.AddAttribute(40, "FooterTemplate", (RenderFragment<object>)(context => footer =>
            {
                footer.OpenComponent<SfButton>(41);
                // The dialog's buttons are supplied here, so saving and cancelling go through the
                // inherited Save and Cancel methods. The primary button's label comes from
                // SaveTax.
                footer.AddAttribute(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                footer.AddAttribute(43, "IsPrimary", true);
                footer.AddAttribute(44, "ChildContent", (RenderFragment)(button => button.AddContent(45, SaveTax)));
                footer.CloseComponent();
                footer.OpenComponent<SfButton>(47);
                footer.AddAttribute(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
                footer.AddAttribute(49, "ChildContent", (RenderFragment)(button => button.AddContent(50, Translate("Cancel"))));
                footer.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(52);
            builder.AddAttribute(53, "ChildContent", (RenderFragment)(columns => BuildColumns(columns, perms)));
            builder.CloseComponent();
        }

        /// <summary>
        /// The Field strings must match TaxesView property names exactly, or the columns bind to
        /// nothing. Tax Name, Tax Type, Tax Scope, Label and Percentage are all required in the
        /// edit dialog.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            builder.OpenComponent<GridColumn>(54);
            builder.AddAttribute(55, "Field", "TaxName");
            builder.AddAttribute(56, "HeaderText", Translate("Tax Name"));
            builder.AddAttribute(57, "HeaderTextAlign", TextAlign.Center);
            builder.AddAttribute(58, "ValidationRules", new ValidationRules { Required = true });
            builder.CloseComponent();

            // The stored TaxTypeId is matched against Id in TaxTypesView, and the grid shows the
            // field named by Type from the matching item instead of the raw number.
            builder.OpenComponent<GridForeignColumn<TaxTypesView>>(60);
            builder.AddAttribute(61, "Field", "TaxTypeId");
            builder.AddAttribute(62, "ForeignKeyField", "Id");
            builder.AddAttribute(63, "ForeignKeyValue", Type);
            builder.AddAttribute(64, "ForeignDataSource", TaxTypesView);
            builder.AddAttribute(65, "HeaderText", Translate("Tax Type"));
            builder.AddAttribute(66, "ValidationRules", new ValidationRules { Required = true });
            builder.CloseComponent();

            // This column works the same way as the tax type column, resolving TaxScopeId through
            // TaxScopesView and displaying the field named by Scope.
            builder.OpenComponent<GridForeignColumn<TaxScopesView>>(68);
            builder.AddAttribute(69, "Field", "TaxScopeId");
            builder.AddAttribute(70, "ForeignKeyField", "Id");
            builder.AddAttribute(71, "ForeignKeyValue", Scope);
            builder.AddAttribute(72, "ForeignDataSource", TaxScopesView);
            builder.AddAttribute(73, "HeaderText", Translate("Tax Scope"));
            builder.AddAttribute(74, "HeaderTextAlign", TextAlign.Center);
            builder.AddAttribute(75, "ValidationRules", new ValidationRules { Required = true });
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(77);
            builder.AddAttribute(78, "Field", "TaxLabel");
            builder.AddAttribute(79, "HeaderText", Translate("Label"));
            builder.AddAttribute(80, "HeaderTextAlign", TextAlign.Center);
            builder.AddAttribute(81, "TextAlign", TextAlign.Center);
            builder.AddAttribute(82, "ValidationRules", new ValidationRules { Required = true });
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(84);
            builder.AddAttribute(85, "Field", "TaxPercentage");
            builder.AddAttribute(86, "HeaderText", Translate("Percentage"));
            builder.AddAttribute(87, "HeaderTextAlign", TextAlign.Center);
            builder.AddAttribute(88, "ValidationRules", new ValidationRules { Required = true, Number = true });
            // A custom numeric editor replaces the default one, and validation also requires the
            // value to be a number.
            builder.AddAttribute(89, "EditTemplate", (RenderFragment<object>)(context => editor => BuildPercentageEditor(editor, context)));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(102);
            builder.AddAttribute(103, "Field", "Remarks");
            builder.AddAttribute(104, "HeaderText", Translate("Remarks"));
            // Remarks are optional but limited to 200 characters.
            builder.AddAttribute(105, "ValidationRules", new ValidationRules { MaxLength = 200 });
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(107);
            builder.AddAttribute(108, "Field", "AccountName");
            builder.AddAttribute(109, "HeaderText", Translate("Account"));
            // EditType is set, but the EditTemplate below supplies the editor actually used, a
            // dropdown that writes AccountId while the column displays AccountName.
            builder.AddAttribute(110, "EditType", EditType.DropDownEdit);
            builder.AddAttribute(111, "EditTemplate", (RenderFragment<object>)(context => editor => BuildAccountEditor(editor, context)));
            builder.CloseComponent();

            // The Manage Records column is added only when at least one of EDIT or DELETE is
            // present; BuildCommandColumns then picks the buttons.
            if (perms.ContainsKey("EDIT") || perms.ContainsKey("DELETE"))
            {
                builder.OpenComponent<GridColumn>(126);
                builder.AddAttribute(127, "HeaderText", Translate("Manage Records"));
                builder.AddAttribute(128, "Width", "150");
                builder.AddAttribute(129, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<GridCommandColumns>(130);
                    column.AddAttribute(131, "ChildContent", (RenderFragment)(commands => BuildCommandColumns(commands, perms)));
                    column.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// The editor is limited to 0 through 100 with three decimals, so an entry of 7.5 shows as
        /// 7.500. If the context is not a TaxesView, both the read and the write fall back to a
        /// fresh throwaway TaxesView, so rendering does not throw and the typed value is discarded.
        /// </summary>
        private void BuildPercentageEditor(RenderTreeBuilder builder, object context)
        {
            Expression<System.Func<decimal>> valueExpression = () => (context as TaxesView ?? new TaxesView()).TaxPercentage;

            builder.OpenComponent<SfNumericTextBox<decimal>>(90);
            builder.AddAttribute(91, "CssClass", "e-outline");
            builder.AddAttribute(92, "Format", "n3");
            builder.AddAttribute(93, "Max", 100m);
            builder.AddAttribute(94, "Min", 0m);
            builder.AddAttribute(95, "FloatLabelType", FloatLabelType.Auto);
            builder.AddAttribute(96, "Placeholder", Translate("Percentage"));
            builder.AddAttribute(97, "ShowSpinButton", false);
            builder.AddAttribute(98, "Value", (context as TaxesView ?? new TaxesView()).TaxPercentage);
            builder.AddAttribute(99, "ValueChanged", EventCallback.Factory.Create<decimal>(this, (decimal value) => (context as TaxesView ?? new TaxesView()).TaxPercentage = value));
            // ValueExpression identifies the bound property to Blazor's form validation, tying
            // this box's messages to TaxPercentage.
            builder.AddAttribute(100, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// This editor has no fallback for its cast, so the context must be a TaxesView here. A
        /// scoped label is rendered above the account dropdown.
        /// </summary>
        private void BuildAccountEditor(RenderTreeBuilder builder, object context)
        {
            Expression<System.Func<int?>> valueExpression = () => (context as TaxesView).AccountId;

            builder.OpenElement(112, "label");
            builder.AddAttribute(113, "class", "dialogheader");
            builder.AddAttribute(114, ScopeAttribute);
            builder.AddContent(115, Translate("Account"));
            builder.CloseElement();

            // The dropdown lists Account items, shows each item's AccountName, and writes the
            // selected item's Id into the row's AccountId. A null value means no account is
            // selected.
            builder.OpenComponent<SfDropDownList<int?, ReceivablePayableDto>>(117);
            builder.AddAttribute(118, "DataSource", Account);
            builder.AddAttribute(119, "Value", (context as TaxesView).AccountId);
            builder.AddAttribute(120, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => (context as TaxesView).AccountId = value));
            builder.AddAttribute(121, "ValueExpression", valueExpression);
            builder.AddAttribute(122, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<DropDownListFieldSettings>(123);
                dropDown.AddAttribute(124, "Text", "AccountName");
                dropDown.AddAttribute(125, "Value", "Id");
                dropDown.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Edit and Delete buttons appear only with the matching permission key, while Save and
        /// Cancel are always added for the grid's edit state. The method is static because it reads
        /// nothing but its arguments.
        /// </summary>
        private static void BuildCommandColumns(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            if (perms.ContainsKey("EDIT"))
            {
                builder.OpenComponent<GridCommandColumn>(132);
                builder.AddAttribute(133, "Type", CommandButtonType.Edit);
                builder.AddAttribute(134, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                builder.CloseComponent();
            }
            if (perms.ContainsKey("DELETE"))
            {
                builder.OpenComponent<GridCommandColumn>(135);
                builder.AddAttribute(136, "Type", CommandButtonType.Delete);
                builder.AddAttribute(137, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                builder.CloseComponent();
            }
            builder.OpenComponent<GridCommandColumn>(138);
            builder.AddAttribute(139, "Type", CommandButtonType.Save);
            builder.AddAttribute(140, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-save", CssClass = "e-flat" });
            builder.CloseComponent();
            builder.OpenComponent<GridCommandColumn>(142);
            builder.AddAttribute(143, "Type", CommandButtonType.Cancel);
            builder.AddAttribute(144, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat" });
            builder.CloseComponent();
        }
    }
}
