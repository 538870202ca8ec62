/*
 * Builds the Screens dictionary page as a hand-written render tree. A permission wrapper supplies
 * a dictionary, and its keys ADD, EDIT and DELETE decide which toolbar items, edit modes and
 * button columns appear in a batch-edited screens grid. Each screen row expands into a nested
 * claims grid built by BuildClaimsGrid, and the Add Permission button opens the AddNewClaim dialog
 * rendered beside the page. Search input, cell saves and button clicks go to handlers inherited
 * from ScreensBase, which act on the SfGrid, ClaismGrid and AddClaim references captured here.
 */
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Pages.Dictionaries;

/// <summary>
/// Only authenticated users reach the page; Route and Layout register it at /Screens under
/// UserMLayout.
/// </summary>
[Authorize]
[Layout(typeof(Shared.UserMLayout))]
[Route("/Screens")]
public class Screens : ScreensBase
{
    /// <summary>
    /// The page is two sibling components: the permission wrapper holding everything visible, and
    /// the AddNewClaim dialog. The dialog sits outside the wrapper, so its reference is captured
    /// whatever permissions the user holds. Sequence numbers are fixed per source position so
    /// Blazor's diffing can match frames across renders, so they must stay unique literals.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "ScreenCode", "MVFHB");
        // The wrapper hands the permission dictionary to this fragment. Downstream code only calls
        // ContainsKey on it, so the values are ignored and a missing key hides the matching
        // feature.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => page => BuildPage(page, perms)));
        builder.CloseComponent();

        builder.OpenComponent<AddNewClaim>(134);
        // After the dialog saves, it passes a screen list back, and ReloadList replaces the grid's
        // source with it.
        builder.AddAttribute(135, "ScreenViewModelParameter", EventCallback.Factory.Create<IEnumerable<ScreenViewModel>>(this, ReloadList));
        // AddClaim stays null until this component has rendered once, and AddClaimCall depends on
        // it being set.
        builder.AddComponentReferenceCapture(136, value => AddClaim = (AddNewClaim)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Places the title, subtitle and body in PageTemplate; the grid goes into ChildContent with
    /// the same perms dictionary threaded through.
    /// </summary>
    private void BuildPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        builder.OpenComponent<PageTemplate>(3);
        builder.AddAttribute(4, "BodyPadding", "1rem");
        builder.AddAttribute(5, "TopLeft", (RenderFragment)(top =>
            top.AddMarkupContent(6, "<h1>\n                Screens Claims\"\n            </h1>")));
        builder.AddAttribute(7, "BottomLeft", (RenderFragment)(bottom =>
            bottom.AddMarkupContent(8, "<h3>\n                \"The following offers a convenient and efficient method to define page permissions.\n            </h3>")));
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => BuildScreensGrid(content, perms)));
        builder.CloseComponent();
    }

    private void BuildScreensGrid(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        // Without ADD the toolbar keeps only the column chooser; for example, a user holding EDIT
        // and DELETE but not ADD sees no Add button.
        var toolbar = perms.ContainsKey("ADD")
            ? new List<string> { "Add", "ColumnChooser" }
            : new List<string> { "ColumnChooser" };

        builder.OpenComponent<SfGrid<ScreenViewModel>>(10);
        // DataSource is read on each render, so assigning a new collection to screens, as
        // ReloadList does, shows up after the next render.
        builder.AddAttribute(11, "DataSource", screens);
        builder.AddAttribute(12, "AllowPaging", true);
        builder.AddAttribute(13, "AllowSorting", true);
        builder.AddAttribute(14, "AllowFiltering", true);
        builder.AddAttribute(15, "ShowColumnChooser", true);
        builder.AddAttribute(16, "Toolbar", toolbar);
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(grid => BuildScreensGridContent(grid, perms)));
        // Captured so OnInput and the save handlers can reach the grid; it is null before the
        // first render.
        builder.AddComponentReferenceCapture(132, value => SfGrid = (SfGrid<ScreenViewModel>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Adds the grid's sub-components in order: Excel-style filtering, a search box, batch edit
    /// settings gated by perms, the cell-save hook, the columns and the per-row detail template.
    /// </summary>
    private void BuildScreensGridContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        builder.OpenComponent<GridFilterSettings>(18);
        builder.AddAttribute(19, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
        builder.CloseComponent();

        // The search box sends each input's text through OnInput to the grid's search.
        builder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(21);
        builder.AddAttribute(22, "ChildContent", (RenderFragment)(toolbar =>
        {
            toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(23);
            toolbar.AddAttribute(24, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(25);
                items.AddAttribute(26, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                items.AddAttribute(27, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Center);
                items.AddAttribute(28, "Template", (RenderFragment)(item =>
                {
                    item.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(29);
                    item.AddAttribute(30, "Placeholder", "Search");
                    item.AddAttribute(31, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                    item.CloseComponent();
                }));
                items.CloseComponent();
            }));
            toolbar.CloseComponent();
        }));
        builder.CloseComponent();

        // Batch mode collects edits across cells. Each permission key toggles one capability, and
        // EDIT controls both normal editing and double-click editing.
        builder.OpenComponent<GridEditSettings>(33);
        builder.AddAttribute(34, "AllowEditing", perms.ContainsKey("EDIT"));
        builder.AddAttribute(35, "AllowAdding", perms.ContainsKey("ADD"));
        builder.AddAttribute(36, "AllowDeleting", perms.ContainsKey("DELETE"));
        builder.AddAttribute(37, "AllowEditOnDblClick", perms.ContainsKey("EDIT"));
        builder.AddAttribute(38, "Mode", EditMode.Batch);
        builder.CloseComponent();

        builder.OpenComponent<GridEvents<ScreenViewModel>>(40);
        // Every saved cell goes to BeforeBatchAddHandler, which posts when the action is Add and
        // puts otherwise.
        builder.AddAttribute(41, "OnCellSave", EventCallback.Factory.Create<CellSaveArgs<ScreenViewModel>>(this, BeforeBatchAddHandler));
        builder.CloseComponent();

        builder.OpenComponent<GridColumns>(43);
        builder.AddAttribute(44, "ChildContent", (RenderFragment)(columns =>
        {
            columns.OpenComponent<GridColumn>(45);
            columns.AddAttribute(46, "Field", "Id");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(48);
            columns.AddAttribute(49, "Field", "ScreenCode");
            columns.AddAttribute(50, "HeaderText", "Screen Code");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(52);
            columns.AddAttribute(53, "Field", "ScreenName");
            columns.AddAttribute(54, "HeaderText", "Screen Name");
            columns.AddAttribute(55, "Visible", true);
            columns.CloseComponent();

            // Foreign columns store a code or id in the row and display the matching name from
            // screenModules or screenTypes. For example, a row whose ModuleCode equals a module's
            // ModuleCode shows that module's ModuleName.
            columns.OpenComponent<GridForeignColumn<ModuleViewModel>>(57);
            columns.AddAttribute(58, "HeaderText", "Module");
            columns.AddAttribute(59, "ForeignDataSource", screenModules);
            columns.AddAttribute(60, "ForeignKeyField", "ModuleCode");
            columns.AddAttribute(61, "ForeignKeyValue", "ModuleName");
            columns.AddAttribute(62, "Field", "ModuleCode");
            columns.CloseComponent();

            columns.OpenComponent<GridForeignColumn<ScreenTypeViewModel>>(64);
            columns.AddAttribute(65, "HeaderText", "Screen Type");
            columns.AddAttribute(66, "ForeignDataSource", screenTypes);
            columns.AddAttribute(67, "ForeignKeyField", "Id");
            columns.AddAttribute(68, "ForeignKeyValue", "ScreenTypeName");
            columns.AddAttribute(69, "Field", "ScreenTypeId");
            columns.CloseComponent();

            // The Add Permission column is added only when ADD is present.
            if (perms.ContainsKey("ADD"))
            {
                columns.OpenComponent<GridColumn>(70);
                columns.AddAttribute(71, "Template", (RenderFragment<object>)(context => cell =>
                {
                    // If the context is not a ScreenViewModel, a blank instance is used, so the
                    // button would open the dialog with the default id and a null code.
                    var screen = context as ScreenViewModel ?? new ScreenViewModel();
                    cell.OpenComponent<SfButton>(72);
                    cell.AddAttribute(73, "CssClass", "e-flat");
                    // The lambda captures this row's screen, so each button passes its own Id and
                    // ScreenCode.
                    cell.AddAttribute(74, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddClaimCall(screen.Id, screen.ScreenCode)));
                    cell.AddAttribute(75, "IsToggle", true);
                    cell.AddAttribute(76, "IsPrimary", true);
                    cell.AddAttribute(77, "ChildContent", (RenderFragment)(label =>
                        label.AddMarkupContent(78, "<span class=\"fas fa-plus\"></span> Add Permission\n                                    ")));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridTemplates>(80);
        // Expanding a row renders that screen's claims grid, with the row as context.
        builder.AddAttribute(81, "DetailTemplate", (RenderFragment<object>)(context => detail =>
        {
            var screen = context as ScreenViewModel ?? new ScreenViewModel();
            BuildClaimsGrid(detail, screen, perms);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the nested claims grid for one screen, bound to its ScreenClaims list. Its edit
    /// permissions mirror the outer grid, and its saves go to UpdateClaim.
    /// </summary>
    private void BuildClaimsGrid(RenderTreeBuilder builder, ScreenViewModel screen, Dictionary<string, string> perms)
    {
        builder.OpenComponent<SfGrid<ScreenClaimDto>>(82);
        builder.AddAttribute(83, "AllowSorting", true);
        builder.AddAttribute(84, "DataSource", screen.ScreenClaims);
        builder.AddAttribute(85, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridEditSettings>(86);
            grid.AddAttribute(87, "AllowEditing", perms.ContainsKey("EDIT"));
            grid.AddAttribute(88, "AllowAdding", perms.ContainsKey("ADD"));
            grid.AddAttribute(89, "AllowDeleting", perms.ContainsKey("DELETE"));
            grid.AddAttribute(90, "AllowEditOnDblClick", perms.ContainsKey("EDIT"));
            grid.AddAttribute(91, "Mode", EditMode.Batch);
            grid.CloseComponent();

            grid.OpenComponent<GridEvents<ScreenClaimDto>>(93);
            grid.AddAttribute(94, "OnCellSave", EventCallback.Factory.Create<CellSaveArgs<ScreenClaimDto>>(this, UpdateClaim));
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(96);
            grid.AddAttribute(97, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(98);
                columns.AddAttribute(99, "Field", "ClaimType");
                // The claim type is shown but locked against editing.
                columns.AddAttribute(100, "AllowEditing", false);
                columns.AddAttribute(101, "HeaderText", "Claim Type");
                columns.AddAttribute(102, "Visible", true);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(104);
                columns.AddAttribute(105, "Field", "ClaimName");
                columns.AddAttribute(106, "HeaderText", "Claim Name");
                columns.AddAttribute(107, "Visible", true);
                // The edit template binds a text box directly to the row object, so typed text is
                // written onto the DTO instance passed in as the row.
                columns.AddAttribute(108, "EditTemplate", (RenderFragment<object>)(row => cell =>
                {
                    // With the fallback instance, edits to a row that is not a ScreenClaimDto land
                    // on an object no grid holds.
                    var claim = row as ScreenClaimDto ?? new ScreenClaimDto();
                    cell.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(109);
                    cell.AddAttribute(110, "Value", claim.ClaimName);
                    cell.AddAttribute(111, "ValueChanged", EventCallback.Factory.Create<string>(this, value => claim.ClaimName = value));
                    cell.AddAttribute(112, "ValueExpression", (Expression<Func<string>>)(() => claim.ClaimName));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(114);
                columns.AddAttribute(115, "Field", "FxClaimName");
                columns.AddAttribute(116, "HeaderText", "Fx Claim Name");
                columns.AddAttribute(117, "Visible", true);
                columns.AddAttribute(118, "EditTemplate", (RenderFragment<object>)(row => cell =>
                {
                    var claim = row as ScreenClaimDto ?? new ScreenClaimDto();
                    cell.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(119);
                    cell.AddAttribute(120, "Value", claim.FxClaimName);
                    cell.AddAttribute(121, "ValueChanged", EventCallback.Factory.Create<string>(this, value => claim.FxClaimName = value));
                    cell.AddAttribute(122, "ValueExpression", (Expression<Func<string>>)(() => claim.FxClaimName));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();

                // Delete buttons appear only with DELETE. This Id column is not editable and
                // renders the button in place of the value.
                if (perms.ContainsKey("DELETE"))
                {
                    columns.OpenComponent<GridColumn>(123);
                    columns.AddAttribute(124, "Field", "Id");
                    columns.AddAttribute(125, "AllowEditing", false);
                    columns.AddAttribute(126, "Template", (RenderFragment<object>)(row => cell =>
                    {
                        var claim = row as ScreenClaimDto ?? new ScreenClaimDto();
                        cell.OpenComponent<SfButton>(127);
                        // Each button captures its own claim and sends it to Delete.
                        cell.AddAttribute(128, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Delete(claim)));
                        cell.AddAttribute(129, "IconCss", "e-icons e-delete colorBlue");
                        cell.AddAttribute(130, "CssClass", "e-flat");
                        cell.CloseComponent();
                    }));
                    columns.CloseComponent();
                }
            }));
            grid.CloseComponent();
        }));
        // Every expanded detail row renders its own grid and runs this capture, so ClaismGrid
        // refers to whichever claims grid rendered most recently.
        builder.AddComponentReferenceCapture(131, value => ClaismGrid = (SfGrid<ScreenClaimDto>)value);
        builder.CloseComponent();
    }
}
