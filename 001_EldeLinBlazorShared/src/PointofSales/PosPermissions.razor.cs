/*
 * A Blazor page that lists point-of-sale permissions in a Syncfusion grid and lets users holding
 * an edit permission assign roles to each one in a dialog. Rows arrive page by page from
 * PosPermissionService. OnInitializedAsync loads the first page, Search restarts from page one,
 * and an intersection observer below the grid calls GetNextSet to append later pages. A
 * fetchVersion counter shared by Search and GetPosPermissions drops responses that land after a
 * newer search began. Role edits change the row object directly: OnActionComplete snapshots the
 * row when editing starts, Cancel restores roles from that snapshot, and Save sends the row to the
 * service. BuildRenderTree passes the page as child content to a Perm component, and the EDIT key
 * in the dictionary Perm supplies turns editing on.
 */
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace EldeLin.Blazor.Shared.PointofSales
{
    /// <summary>
    /// Only authorized users reach /POS/Permissions, and the page renders inside
    /// PointofSalesLayout.
    /// </summary>
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/POS/Permissions")]
    public class PosPermissions : ComponentBase
    {
        /// <summary>
        /// Emitted as raw markup at the end of BuildRenderTree. The user-tag class styles the role
        /// chips in the grid's Roles column, and the title class styles the description heading.
        /// </summary>
        private const string PageStyle = @"<style>
    .blue-button {
        background-color: #2699FB;
        color: white;
        border: none;
        font-size: 1.2rem;
        padding: 0.8rem 0.8rem;
        box-shadow: 0px 3px 6px #00000029;
        border-radius: 0.6rem;
        font-weight: bold;
        text-decoration: none;
    }

        .blue-button:hover {
            background-color: #0062b5;
            color: white !important
        }

    .title {
        font-weight: bold;
        color: #606060;
    }

    .user-tag {
        font-size: 1.3rem;
        background-color: #F5F6FA;
        border-radius: 1rem;
        word-break: keep-all;
        word-wrap: normal;
        margin: 0 0.2rem;
        padding: 0.2rem 0.3rem;
        border: 2px solid #BCE0FD;
    }

    .header {
        border-bottom: 1px solid #f96b0152 !important;
        background-color: #f5f6fa !important;
    }

    .no-space {
        margin: 2px 0 !important;
        padding: 0;
    }
</style>";

        [Inject]
        public PosPermissionService PosPermissionService { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        /// <summary>
        /// Filled once in OnInitializedAsync. The render methods index it with fixed English keys,
        /// so every one of those keys must be in the returned dictionary or rendering throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();

        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        /// <summary>
        /// Set by the component reference capture in RenderGrid, so it stays null until the grid
        /// has rendered at least once.
        /// </summary>
        public SfGrid<PosPermissionView> Grid { get; set; }
        /// <summary>
        /// Starts with one blank entry. The first GetPosPermissions run removes it, because the
        /// filter drops rows whose PermName and ForeignPermName are both empty.
        /// </summary>
        public List<PosPermissionView> Permissions { get; set; } = new List<PosPermissionView>() { new() };
        /// <summary>
        /// Replaced by the response's MetaData after every fetch. Its HasNext flag decides whether
        /// GetNextSet requests another page.
        /// </summary>
        public MetaData metaData { get; set; } = new();
        /// <summary>
        /// Sent with every fetch. SearchString is bound two-way to the search bar, and PageNumber
        /// is reset by Search and advanced by GetNextSet.
        /// </summary>
        public PaginationParams Params { get; set; } = new() { PageNumber = 1 };

        /// <summary>
        /// Stays false until the first page and the language dictionary have both loaded. Until
        /// then RenderPage outputs nothing, so no langDictionary lookups run against the empty
        /// dictionary.
        /// </summary>
        public bool IsRender { get; set; }
        /// <summary>
        /// The first fetch runs while IsRender is false, so the grid does not exist yet. Grid is
        /// null at that point, and the Refresh call inside GetPosPermissions throws into its catch
        /// block. The grid then renders with the loaded list once IsRender is set.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await GetPosPermissions();
            langDictionary = await dictionaryService.GetDictionary(242);
            IsRender = true;
        }

        /// <summary>
        /// Example: a request for page 3 is in flight under version 0 when the user searches.
        /// fetchVersion becomes 1, the older response sees the mismatch and is discarded, and only
        /// the page-1 results fill the cleared list.
        /// </summary>
        public async Task Search()
        {
            Params.PageNumber = 1;
            Permissions = new List<PosPermissionView>();
            fetchVersion++;

            await GetPosPermissions();
        }

        /// <summary>
        /// Called by the AsyncOperation that the scroll sentinel renders. The page number advances
        /// before the fetch, so the request asks for the next page. The method stops at once when
        /// the last response reported no further page.
        /// </summary>
        public async Task GetNextSet()
        {
            if (!metaData.HasNext)
            {
                return;
            }

            Params.PageNumber++;

            await GetPosPermissions();
        }

        /// <summary>
        /// Bumped only by Search. GetPosPermissions compares it before and after its await to tell
        /// whether a newer search has started meanwhile.
        /// </summary>
        private int fetchVersion;

        public async Task GetPosPermissions()
        {
            // Captured before the await. A Search that runs while the request is pending changes
            // fetchVersion and causes this result to be dropped.
            var version = fetchVersion;
            var data = await PosPermissionService.GetPermissions(Params);
            if (version != fetchVersion)
                return;

            if (Permissions == null)
            {
                Permissions = new List<PosPermissionView>();
            }

            // Appends the new page to the rows already shown, so scrolling accumulates pages
            // instead of replacing them.
            Permissions.AddRange(data.List);

            // Builds a new list each time. The grid's DataSource is only rebound to it on the next
            // render, and Refresh below asks the grid to redraw.
            Permissions = Permissions.Where(v => !string.IsNullOrEmpty(v.PermName) || !string.IsNullOrEmpty(v.ForeignPermName)).ToList();

            metaData = data.MetaData;
            // Absorbs any exception from Refresh, including the null Grid case during the initial
            // load.
            try
            {
                await Grid.Refresh();
            }
            catch (Exception)
            {
            }
        }
        public void HandleAddClicked()
        {
            Grid.AddRecordAsync();
        }

        /// <summary>
        /// By the time Save runs, AddRole and RemoveRole have already changed the row's Roles list
        /// in place. The service receives the row as edited, and the dialog closes only after the
        /// update call completes.
        /// </summary>
        public async Task Save(PosPermissionView PosPermission)
        {
            await PosPermissionService.UpdatePermission(PosPermission);

            await Grid.EndEditAsync();
        }
        /// <summary>
        /// Copy holds the roles captured when editing started. Cloning them again keeps the row's
        /// list separate from the snapshot, so later edits to the row cannot change Copy.
        /// </summary>
        public async Task Cancel(PosPermissionView posPermissionView)
        {
            posPermissionView.Roles = Copy.Roles.Select(v => v.Clone()).ToList();
            await Grid.EndEditAsync();
        }

        /// <summary>
        /// Snapshot of the row being edited, taken in OnActionComplete and read by Cancel.
        /// </summary>
        public PosPermissionView Copy { get; set; } = new();

        /// <summary>
        /// On BeginEdit or Add, the row is cloned and its Roles are copied item by item into a new
        /// list. As a result, AddRole and RemoveRole on the live row leave the snapshot untouched.
        /// </summary>
        public void OnActionComplete(ActionEventArgs<PosPermissionView> args)
        {
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.BeginEdit) || args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Add))
            {
                args.PreventRender = false;
                Copy = args.RowData.Clone();
                Copy.Roles = args.RowData.Roles.Select(v => v.Clone()).ToList();
            }
        }

        /// <summary>
        /// Three sibling blocks are built here: the permission-gated page, the screen explanation
        /// component, and the style block. The Perm component receives redirect settings and the
        /// ScreenCode that selects its permission set.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", true);
            builder.AddAttribute(2, "RedirectRoute", "/");
            builder.AddAttribute(3, "ScreenCode", "WCQAC");
            // Perm calls this fragment with its permission dictionary. Only the presence of the
            // EDIT key is read, and the resulting flag flows down to the grid's edit settings and
            // command column.
            builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content => RenderPage(content, perms.ContainsKey("EDIT"))));
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(5);
            // The same screen number that OnInitializedAsync passes to GetDictionary.
            builder.AddAttribute(6, "Screenid", 242);
            builder.AddAttribute(7, "Customid", (int?)324);
            builder.AddAttribute(8, "CallerId", 5);
            builder.CloseComponent();

            builder.AddMarkupContent(9, PageStyle);
        }

        /// <summary>
        /// Returns without output until loading has finished. Otherwise it fills PageTemplate's
        /// four slots: title, search, description and the grid.
        /// </summary>
        private void RenderPage(RenderTreeBuilder builder, bool canEdit)
        {
            if (!IsRender)
            {
                return;
            }

            builder.OpenComponent<PageTemplate>(10);
            builder.AddAttribute(11, "BodyPadding", "1rem");
            builder.AddAttribute(12, "TopLeft", (RenderFragment)RenderTitle);
            builder.AddAttribute(13, "TopRight", (RenderFragment)RenderSearch);
            builder.AddAttribute(14, "BottomLeft", (RenderFragment)RenderDescription);
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(content => RenderGrid(content, canEdit)));
            builder.CloseComponent();
        }

        private void RenderTitle(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "d-flex flex-column gap-1");

            // The Home crumb's text depends on IsRTL, and the page crumb's text comes from the
            // language dictionary.
            builder.OpenComponent<Syncfusion.Blazor.Navigations.SfBreadcrumb>(22);
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItems>(24);
                items.AddAttribute(25, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItem>(26);
                    item.AddAttribute(27, "Text", _languageHelper.IsRTL ? "الصفحة الرئسية" : "Home");
                    item.AddAttribute(28, "IconCss", "e-icons e-home");
                    item.AddAttribute(29, "Url", "/");
                    item.CloseComponent();

                    item.OpenComponent<Syncfusion.Blazor.Navigations.BreadcrumbItem>(30);
                    item.AddAttribute(31, "Text", langDictionary["POS Machine Permissions"]);
                    item.AddAttribute(32, "Url", "./POS/Category");
                    item.CloseComponent();
                }));
                items.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<Title>(33);
            builder.AddAttribute(34, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenElement(35, "h1");
                title.AddAttribute(36, "class", "fw-bold");
                title.AddContent(37, langDictionary["POS Machine Permissions"]);
                title.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// The EditForm wraps Params as its model. Each keystroke updates Params.SearchString
        /// through ValueChanged, and HandleSearch runs Search, which restarts paging from page one
        /// with that string.
        /// </summary>
        private void RenderSearch(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(40);
            builder.AddAttribute(41, "Model", Params);
            builder.AddAttribute(42, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<SearchBar2>(43);
                form.AddAttribute(44, "HandleSearch", EventCallback.Factory.Create<string>(this, Search));
                form.AddAttribute(45, "Value", Params.SearchString);
                form.AddAttribute(46, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Params.SearchString = value));
                form.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderDescription(RenderTreeBuilder builder)
        {
            builder.OpenElement(50, "h3");
            builder.AddAttribute(51, "class", "title");
            builder.AddAttribute(52, "style", "font-weight: normal;");
            builder.AddContent(53, langDictionary["This page facilitates the assignment of point-of-sale Billing permissions to roles."]);
            builder.CloseElement();
        }

        /// <summary>
        /// The grid reads Permissions as it was at this render. Below the grid, an observed div
        /// acts as a scroll sentinel for loading more pages.
        /// </summary>
        private void RenderGrid(RenderTreeBuilder builder, bool canEdit)
        {
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "row-3");

            builder.OpenComponent<SfGrid<PosPermissionView>>(62);
            builder.AddAttribute(63, "DataSource", Permissions);
            builder.AddAttribute(64, "Height", "100%");
            builder.AddAttribute(65, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(66, "ChildContent", (RenderFragment)(grid => RenderGridContent(grid, canEdit)));
            builder.AddComponentReferenceCapture(67, component => Grid = (SfGrid<PosPermissionView>)component);
            builder.CloseComponent();

            if (Permissions != null)
            {
                builder.OpenComponent<IntersectionObserve>(68);
                builder.AddAttribute(69, "ChildContent", (RenderFragment<IntersectionObserverContext>)(context => observer =>
                {
                    observer.OpenElement(70, "div");
                    observer.AddAttribute(71, "style", "padding:1rem;");
                    // Hands the sentinel div to the observer context so the observer can report
                    // when it scrolls into view.
                    observer.AddElementReferenceCapture(72, element => context.Ref.Current = element);
                    // The AsyncOperation exists only while the sentinel is visible, and it is
                    // given GetNextSet to run.
                    if (context.IsIntersecting)
                    {
                        observer.OpenComponent<AsyncOperation>(73);
                        observer.AddAttribute(74, "AsyncOpertaion", EventCallback.Factory.Create(this, GetNextSet));
                        observer.CloseComponent();
                    }
                    observer.CloseElement();
                }));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Editing happens in a dialog. Adding and deleting are off, and editing follows the
        /// canEdit flag from Perm. The dialog header, Save/Cancel footer and body are all built
        /// from the row passed in as context.
        /// </summary>
        private void RenderGridContent(RenderTreeBuilder builder, bool canEdit)
        {
            builder.OpenComponent<GridEvents<PosPermissionView>>(80);
            builder.AddAttribute(81, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<PosPermissionView>>(this, OnActionComplete));
            builder.CloseComponent();

            builder.OpenComponent<GridEditSettings>(82);
            builder.AddAttribute(83, "Mode", EditMode.Dialog);
            builder.AddAttribute(84, "AllowAdding", false);
            builder.AddAttribute(85, "AllowEditing", canEdit);
            builder.AddAttribute(86, "AllowDeleting", false);
            builder.AddAttribute(87, "ShowDeleteConfirmDialog", true);
            builder.AddAttribute(88, "HeaderTemplate", (RenderFragment<object>)(context => header =>
            {
                var permission = context as PosPermissionView;
                header.OpenElement(89, "span");
                // Shows the foreign name in right-to-left mode and the plain name otherwise,
                // matching the Name column's field choice.
                header.AddContent(90, _languageHelper.IsRTL ? permission.ForeignPermName : permission.PermName);
                header.CloseElement();
            }));
            builder.AddAttribute(91, "FooterTemplate", (RenderFragment<object>)(context => footer =>
            {
                var permission = context as PosPermissionView;

                footer.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(92);
                // The lambda captures this dialog's row, so Save receives the same object that the
                // dialog body edits.
                footer.AddAttribute(93, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Save(permission)));
                footer.AddAttribute(94, "IsPrimary", true);
                footer.AddAttribute(95, "ChildContent", (RenderFragment)(button => button.AddContent(96, langDictionary["Save"])));
                footer.CloseComponent();

                footer.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(97);
                footer.AddAttribute(98, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Cancel(permission)));
                footer.AddAttribute(99, "ChildContent", (RenderFragment)(button => button.AddContent(100, langDictionary["Cancel"])));
                footer.CloseComponent();
            }));
            builder.AddAttribute(101, "Template", (RenderFragment<object>)(context => dialog => RenderEditDialog(dialog, context as PosPermissionView)));
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(102);
            builder.AddAttribute(103, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(104);
                // A hidden primary key column; the grid identifies rows by TempKey when editing.
                columns.AddAttribute(105, "Field", "TempKey");
                columns.AddAttribute(106, "IsPrimaryKey", true);
                columns.AddAttribute(107, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(108);
                columns.AddAttribute(109, "HeaderText", langDictionary["Name"]);
                // Binds the Name column to ForeignPermName or PermName according to IsRTL.
                columns.AddAttribute(110, "Field", _languageHelper.IsRTL ? "ForeignPermName" : "PermName");
                columns.AddAttribute(111, "ValidationRules", new ValidationRules { Required = true });
                columns.AddAttribute(112, "TextAlign", _languageHelper.IsRTL ? TextAlign.Right : TextAlign.Left);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(113);
                columns.AddAttribute(114, "Field", "Roles");
                columns.AddAttribute(115, "TextAlign", _languageHelper.IsRTL ? TextAlign.Right : TextAlign.Left);
                columns.AddAttribute(116, "HeaderText", langDictionary["Roles"]);
                // Renders each of the row's roles as a user-tag chip. An empty Roles list produces
                // an empty wrapper div.
                columns.AddAttribute(117, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var permission = context as PosPermissionView;
                    cell.OpenElement(118, "div");
                    cell.AddAttribute(119, "class", "d-flex flex-wrap");
                    foreach (var role in permission.Roles)
                    {
                        cell.OpenElement(120, "span");
                        cell.AddAttribute(121, "class", "user-tag");
                        cell.AddContent(122, role.RoleName);
                        cell.CloseElement();
                    }
                    cell.CloseElement();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(123);
                columns.AddAttribute(124, "Width", "150");
                columns.AddAttribute(125, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<GridCommandColumns>(126);
                    column.AddAttribute(127, "ChildContent", (RenderFragment)(commands =>
                    {
                        // The edit button appears only when canEdit is true, which matches
                        // AllowEditing in the edit settings.
                        if (canEdit)
                        {
                            commands.OpenComponent<GridCommandColumn>(128);
                            commands.AddAttribute(129, "Type", CommandButtonType.Edit);
                            commands.AddAttribute(130, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat" });
                            commands.CloseComponent();
                        }
                    }));
                    column.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The combo box loads roles from api/PosRole through a CustomAdaptor, with filtering and
        /// virtualization. Picking a role calls AddRole, and each listed role has a delete icon
        /// that calls RemoveRole. Both change the row object immediately, and those changes hold
        /// until Save or Cancel.
        /// </summary>
        private void RenderEditDialog(RenderTreeBuilder builder, PosPermissionView permission)
        {
            builder.OpenElement(140, "div");
            builder.AddAttribute(141, "class", "d-flex flex-column gap-5");
            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "class", "d-flex flex-column gap-3");

            builder.OpenElement(144, "div");
            builder.OpenElement(145, "div");
            builder.AddContent(146, langDictionary["Roles"]);
            builder.CloseElement();

            var query = new Syncfusion.Blazor.Data.Query();
            builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfComboBox<int?, PosRoleView>>(147);
            builder.AddAttribute(148, "Autofill", true);
            builder.AddAttribute(149, "Placeholder", langDictionary["Search Employees By Name/Code"]);
            builder.AddAttribute(150, "AllowFiltering", true);
            builder.AddAttribute(151, "EnableVirtualization", true);
            builder.AddAttribute(152, "Query", query);
            builder.AddAttribute(153, "ChildContent", (RenderFragment)(combo =>
            {
                combo.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(154);
                combo.AddAttribute(155, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
                combo.AddAttribute(156, "ChildContent", (RenderFragment)(manager =>
                {
                    manager.OpenComponent<CustomAdaptor<PosRoleView>>(157);
                    manager.AddAttribute(158, "Url", "api/PosRole");
                    manager.CloseComponent();
                }));
                combo.CloseComponent();

                combo.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxEvents<int?, PosRoleView>>(159);
                combo.AddAttribute(160, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<PosRoleView>>(this, e => AddRole(permission, e.ItemData)));
                combo.CloseComponent();

                combo.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxFieldSettings>(161);
                combo.AddAttribute(162, "Text", "RoleName");
                // Each option shows RoleName and uses the role's Id as its value.
                combo.AddAttribute(163, "Value", "Id");
                combo.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // Each iteration gets its own role variable, so every delete icon's lambda removes the
            // role shown on its own line.
            foreach (var role in permission.Roles)
            {
                builder.OpenElement(164, "div");
                builder.AddAttribute(165, "class", "d-flex justify-content-between align-items-center");
                builder.OpenElement(166, "span");
                builder.AddContent(167, role.RoleName);
                builder.CloseElement();
                builder.OpenElement(168, "span");
                builder.AddAttribute(169, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveRole(permission, role)));
                builder.OpenComponent<DeleteIcon>(170);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Ignores duplicates by Id. Example: with roles 3 and 5 present, picking 5 changes
        /// nothing, while picking 7 appends a new RoleView with Id 7. Only Id and RoleName are
        /// copied from the PosRoleView.
        /// </summary>
        private static void AddRole(PosPermissionView permission, PosRoleView role)
        {
            if (permission.Roles.Any(u => u.Id == role.Id))
            {
                return;
            }

            permission.Roles.Add(new RoleView { Id = role.Id, RoleName = role.RoleName });
        }

        /// <summary>
        /// Finds the first role with a matching Id and removes that instance. First throws
        /// InvalidOperationException if no role has the Id, so the role must still be in the list
        /// when the icon is clicked.
        /// </summary>
        private static void RemoveRole(PosPermissionView permission, RoleView role)
        {
            var existing = permission.Roles.First(v => v.Id == role.Id);
            permission.Roles.Remove(existing);
        }
    }
}
