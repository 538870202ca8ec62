/*
 * Builds the currency setup page as a hand-written Blazor render tree. It uses members inherited
 * from CurrencyBase: the translation lookup, the permission keys, the currency list, the main
 * currency id and the event handlers. It always renders a screen-access check first, then stops
 * until the dictionary flag is set and the currency data is present. After that it renders a
 * heading, an explanation panel, a delete-confirmation modal and a Syncfusion grid with search,
 * sorting, inline editing and permission-dependent command buttons. References to the modal and
 * the grid are captured into inherited fields so the inherited handlers can call them after
 * rendering.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup;

/// <summary>
/// Only authenticated users can reach this page; it is served at /Currency inside AccountsLayout.
/// </summary>
[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/Currency")]
public class Currency : CurrencyBase
{
    [Inject]
    private HttpClient? Http { get; set; }

    /// <summary>
    /// Each integer is a fixed sequence number that Blazor's diffing uses to match frames between
    /// renders. They must stay literal and unique within each builder, but gaps between them are
    /// allowed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Emitted before the readiness guard, so the screen-code check for ACURR is in the tree on
        // every render, including the first one before any data has loaded.
        builder.OpenComponent<HasScreen>(0);
        builder.AddAttribute(1, "RedirectRoute", "");
        builder.AddAttribute(2, "ReqScreenCode", "ACURR");
        builder.CloseComponent();

        // Renders nothing more until both conditions hold. When the component re-renders after its
        // state changes, the rest of the page appears.
        if (!Cdic || CurrencyViewModel == null)
        {
            return;
        }

        builder.OpenElement(3, "h3");
        // Captions are looked up by their English text, so every key used on this page must exist
        // in the dictionary.
        builder.AddContent(5, CDictionary["Currency"]);
        builder.CloseElement();

        builder.OpenComponent<ScreenExplantionComp>(7);
        builder.AddAttribute(8, "Screenid", 65);
        builder.CloseComponent();

        builder.OpenComponent<DeleteConfirmModal>(10);
        // Creating the callback with this as the receiver makes Blazor re-render this component
        // after Confirmdelete finishes handling the user's answer.
        builder.AddAttribute(11, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, Confirmdelete));
        builder.AddAttribute(12, "ConfirmationMessage", CDictionary["Are you sure you want to delete this currency?"]);
        // The reference is assigned only after the render is applied, so DeleteConfirmation is
        // still unset while the first render is being built.
        builder.AddComponentReferenceCapture(13, value => DeleteConfirmation = (DeleteConfirmModal)value);
        builder.CloseComponent();

        // The grid binds to the inherited currency list, and its toolbar items come from
        // ToolbarAdd.
        builder.OpenComponent<SfGrid<Currencies>>(15);
        builder.AddAttribute(16, "ID", "Currencies");
        builder.AddAttribute(17, "DataSource", CurrencyViewModel);
        builder.AddAttribute(18, "AllowSorting", true);
        builder.AddAttribute(19, "Toolbar", ToolbarAdd);
        builder.AddAttribute(20, "AllowPaging", true);
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(grid =>
        {
            // Adds a centred search box to the grid's toolbar. Each input event on it is passed to
            // the inherited OnInput handler.
            grid.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(22);
            grid.AddAttribute(23, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(24);
                toolbar.AddAttribute(25, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(26);
                    items.AddAttribute(27, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                    items.AddAttribute(28, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Center);
                    items.AddAttribute(29, "Template", (RenderFragment)(template =>
                    {
                        template.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(30);
                        template.AddAttribute(31, "Placeholder", CDictionary["Search"]);
                        template.AddAttribute(32, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                        template.CloseComponent();
                    }));
                    items.CloseComponent();
                }));
                toolbar.CloseComponent();
            }));
            grid.CloseComponent();

            // The rows start out sorted by CurrencyName.
            grid.OpenComponent<GridSortSettings>(34);
            grid.AddAttribute(35, "ChildContent", (RenderFragment)(sort =>
            {
                sort.OpenComponent<GridSortColumns>(36);
                sort.AddAttribute(37, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridSortColumn>(38);
                    columns.AddAttribute(39, "Field", "CurrencyName");
                    columns.CloseComponent();
                }));
                sort.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<GridEvents<Currencies>>(41);
            // Add, edit, save and delete actions begin in ActionBeginHandler, so any checks or
            // server calls for those actions belong there.
            grid.AddAttribute(42, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<Currencies>>(this, ActionBeginHandler));
            grid.CloseComponent();

            grid.OpenComponent<GridEditSettings>(44);
            // Adding is always switched on. Editing and deleting are switched on only when Perms
            // contains the EDIT or DELETE key. Normal mode edits one row inline.
            grid.AddAttribute(45, "AllowAdding", true);
            grid.AddAttribute(46, "AllowEditing", Perms.ContainsKey("EDIT"));
            grid.AddAttribute(47, "AllowDeleting", Perms.ContainsKey("DELETE"));
            grid.AddAttribute(48, "Mode", EditMode.Normal);
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(50);
            grid.AddAttribute(51, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(52);
                columns.AddAttribute(53, "Field", "CurrencyName");
                columns.AddAttribute(54, "HeaderText", CDictionary["Currency Name"]);
                // The name is required and may be at most 10 characters long; the grid enforces
                // this while a row is edited.
                columns.AddAttribute(55, "ValidationRules", new ValidationRules { Required = true, MaxLength = 10 });
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(57);
                columns.AddAttribute(58, "Field", "CurrencyFullName");
                columns.AddAttribute(59, "HeaderText", CDictionary["Currency Full Name"]);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(61);
                columns.AddAttribute(62, "Field", "Rate");
                columns.AddAttribute(63, "HeaderText", CDictionary["Rate"]);
                // The edit template receives the row being edited as an object. If the context is
                // not a Currencies instance, a new empty one is used instead, so the code below
                // never works with null.
                columns.AddAttribute(64, "EditTemplate", (RenderFragment<object>)(context => editor =>
                {
                    var currency = context as Currencies ?? new Currencies();
                    // When the row is the main currency, the rate box is shown read-only with no
                    // change callback, so its rate cannot be changed here. Every other row gets an
                    // editable box.
                    if (currency.Id == MainCurrencyId)
                    {
                        editor.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal>>(65);
                        editor.AddAttribute(66, "Value", currency.Rate);
                        editor.AddAttribute(67, "Enabled", false);
                        editor.CloseComponent();
                    }
                    else
                    {
                        editor.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal>>(68);
                        editor.AddAttribute(69, "Value", currency.Rate);
                        // Writes the new value straight into the row object that was passed in as
                        // the context, rather than into a separate copy.
                        editor.AddAttribute(70, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => currency.Rate = value));
                        editor.CloseComponent();
                    }
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(71);
                columns.AddAttribute(72, "Field", "Symbol");
                columns.AddAttribute(73, "HeaderText", CDictionary["Symbol"]);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(75);
                columns.AddAttribute(76, "Field", "DecimalPlaces");
                columns.AddAttribute(77, "HeaderText", CDictionary["Decimal Places"]);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(79);
                columns.AddAttribute(80, "Field", "Rounding");
                columns.AddAttribute(81, "HeaderText", CDictionary["Rounding"]);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(83);
                columns.AddAttribute(84, "Field", "IsRight");
                columns.AddAttribute(85, "HeaderText", CDictionary["Is Right"]);
                // The boolean value is shown as a centred checkbox instead of as true or false
                // text.
                columns.AddAttribute(86, "DisplayAsCheckBox", true);
                columns.AddAttribute(87, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(89);
                columns.AddAttribute(90, "Field", "Label");
                columns.AddAttribute(91, "HeaderText", CDictionary["Label"]);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(93);
                columns.AddAttribute(94, "Field", "LabelSubUnit");
                columns.AddAttribute(95, "HeaderText", CDictionary["Label Sub Unit"]);
                columns.CloseComponent();

                // The command column is added only when at least one of the EDIT, DELETE or ADD
                // keys is present, so a user with none of them sees no empty column.
                if (Perms.ContainsKey("EDIT") || Perms.ContainsKey("DELETE") || Perms.ContainsKey("ADD"))
                {
                    columns.OpenComponent<GridColumn>(96);
                    columns.AddAttribute(97, "HeaderText", CDictionary["Manage Records"]);
                    columns.AddAttribute(98, "Width", "150");
                    columns.AddAttribute(99, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<GridCommandColumns>(100);
                        column.AddAttribute(101, "ChildContent", (RenderFragment)(commands =>
                        {
                            if (!Perms.ContainsKey("EDIT") && !Perms.ContainsKey("ADD") && !Perms.ContainsKey("DELETE"))
                            {
                                return;
                            }

                            // Edit button, only for users with the EDIT permission.
                            if (Perms.ContainsKey("EDIT"))
                            {
                                commands.OpenComponent<GridCommandColumn>(102);
                                commands.AddAttribute(103, "Type", CommandButtonType.Edit);
                                commands.AddAttribute(104, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                                commands.CloseComponent();
                            }

                            // Save and Cancel are needed both to commit or discard an edited row
                            // and to commit or discard a new one. For example, a user with only
                            // ADD gets Save and Cancel but no Edit button, and a user with only
                            // DELETE gets just Delete.
                            if (Perms.ContainsKey("EDIT") || Perms.ContainsKey("ADD"))
                            {
                                commands.OpenComponent<GridCommandColumn>(105);
                                commands.AddAttribute(106, "Type", CommandButtonType.Save);
                                commands.AddAttribute(107, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-save", CssClass = "e-flat" });
                                commands.CloseComponent();

                                commands.OpenComponent<GridCommandColumn>(109);
                                commands.AddAttribute(110, "Type", CommandButtonType.Cancel);
                                commands.AddAttribute(111, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat" });
                                commands.CloseComponent();
                            }

                            // Delete button, only with the DELETE permission. The grid's
                            // AllowDeleting setting is tied to the same key.
                            if (Perms.ContainsKey("DELETE"))
                            {
                                commands.OpenComponent<GridCommandColumn>(112);
                                commands.AddAttribute(113, "Type", CommandButtonType.Delete);
                                commands.AddAttribute(114, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                                commands.CloseComponent();
                            }
                        }));
                        column.CloseComponent();
                    }));
                    columns.CloseComponent();
                }
            }));
            grid.CloseComponent();
        }));
        // A component reference capture must come after all attributes of the component it refers
        // to, which is why it sits after ChildContent and just before CloseComponent. It fills
        // CurrencyGrid once rendering has been applied.
        builder.AddComponentReferenceCapture(115, value => CurrencyGrid = (SfGrid<Currencies>)value);
        builder.CloseComponent();
    }
}
