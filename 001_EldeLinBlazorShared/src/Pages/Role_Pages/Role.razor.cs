/*
 * Builds the role administration page by hand with RenderTreeBuilder instead of Razor markup.
 * BuildRenderTree always emits a screen-permission check and a style block; when IsRender is true
 * it also fills PageTemplate's header slots and body through the private builder methods, which
 * are passed along as RenderFragment delegates. State and handlers come from the base class: the
 * builders read Roles, pagination, createRoleRequestDto, ShowUsersDialog and SelectedRole, and
 * wire clicks, searches, scrolling and submits to base-class methods. Grid rows lead to two
 * actions, a users dialog and a delete button, and the create form appears in a modal only while a
 * request object exists.
 */
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Pages.Users;

namespace EldeLin.Blazor.Shared.Pages.Role_Pages;

/// <summary>
/// The page answers the /USRM/Role route inside UserMLayout, and Authorize keeps anonymous users
/// out before any of the rendering below runs.
/// </summary>
[Microsoft.AspNetCore.Components.Route("/USRM/Role")]
[Microsoft.AspNetCore.Components.Layout(typeof(EldeLin.Blazor.Shared.Shared.UserMLayout))]
[Authorize]
public class Role : RoleBase
{
    /// <summary>
    /// Bare attribute stamped onto each element this class renders and onto the style tag, so
    /// hand-built elements carry the same marker as the page's styles.
    /// </summary>
    private const string ScopeId = "b-af8ct00jb9";

    /// <summary>
    /// Emitted as raw markup at the end of every render, whether or not IsRender is set.
    /// </summary>
    private const string PageStyles = "<style b-af8ct00jb9>\n    form {\n        height: 100%;\n        display: flex;\n        flex-direction: column;\n        gap: 1rem;\n        align-items: flex-end;\n        min-height: inherit;\n    }\n\n    .search-bar {\n        width: 200px;\n        height: 35px;\n    }\n\n        .search-bar input {\n            font-size: 1.5rem;\n        }\n\n    i.fa-solid.fa-magnifying-glass.fa-lg {\n        font-size: 1.5rem;\n    }\n\n    #Users_table td {\n        text-align: center;\n        padding: 1rem 0;\n        border: none;\n        width: 100%;\n    }\n\n    .description {\n        font-size: 1.4rem;\n        color: #606060;\n        text-align: right;\n    }\n\n</style>";

    /// <summary>
    /// Lookups through this helper go through DictionaryExtension.GetValueOrDefault, while other
    /// labels here index langDict directly, so the two paths can behave differently for a key the
    /// dictionary lacks.
    /// </summary>
    private string Text(string key) => DictionaryExtension.GetValueOrDefault(langDict, key);

    /// <summary>
    /// Sequence numbers are fixed per call site so Blazor's diff can match frames between renders;
    /// nested fragments restart their own numbering at 0, which is valid because each delegate
    /// builds a separate frame list.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // HasScreen is rendered before and outside the IsRender check, so the screen-code test for
        // "RLE" runs even when the rest of the page is hidden.
        builder.OpenComponent<HasScreen>(0);
        builder.AddAttribute(1, "RedirectRoute", "");
        builder.AddAttribute(2, "ReqScreenCode", "RLE");
        builder.CloseComponent();

        if (IsRender)
        {
            builder.OpenComponent<PageTemplate>(3);
            builder.AddAttribute(4, "BodyPadding", "1rem");
            builder.AddAttribute(5, "TopLeft", (RenderFragment)BuildTitleArea);
            builder.AddAttribute(6, "TopRight", (RenderFragment)BuildAddButton);
            builder.AddAttribute(7, "BottomLeft", (RenderFragment)BuildSubtitle);
            builder.AddAttribute(8, "BottomRight", (RenderFragment)BuildSearchForm);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)BuildRolesList);
            builder.CloseComponent();

            // The modal exists only while createRoleRequestDto is non-null, so the base class
            // opens and closes the create form by setting or clearing that object.
            if (createRoleRequestDto != null)
            {
                builder.OpenComponent<BiggerModal>(10);
                builder.AddAttribute(11, "Height", "fit-content");
                builder.AddAttribute(12, "HandleCancelClicked", EventCallback.Factory.Create(this, CancelRoleCreation));
                builder.AddAttribute(13, "ChildContent", (RenderFragment)BuildCreateRoleForm);
                builder.CloseComponent();
            }

            builder.OpenComponent<SfDialog>(14);
            builder.AddAttribute(15, "ID", "Users_table");
            builder.AddAttribute(16, "IsModal", true);
            builder.AddAttribute(17, "AllowDragging", true);
            builder.AddAttribute(18, "ShowCloseIcon", true);
            builder.AddAttribute(19, "Height", "600px");
            builder.AddAttribute(20, "Width", "800px");
            // Visible and VisibleChanged form a two-way binding: closing the dialog with its close
            // icon writes false back into ShowUsersDialog, so the next render keeps it closed.
            builder.AddAttribute(21, "Visible", ShowUsersDialog);
            builder.AddAttribute(22, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowUsersDialog = value));
            builder.AddAttribute(23, "ChildContent", (RenderFragment)BuildUsersDialogContent);
            builder.CloseComponent();
        }

        builder.AddMarkupContent(24, PageStyles);
    }

    private void BuildTitleArea(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column gap-1");
        builder.AddAttribute(2, ScopeId);

        // The breadcrumb has two entries, a home icon linking to USRM and the translated "Roles"
        // text for the current page.
        builder.OpenComponent<SfBreadcrumb>(3);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(items =>
        {
            items.OpenComponent<BreadcrumbItems>(0);
            items.AddAttribute(1, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<BreadcrumbItem>(0);
                item.AddAttribute(1, "IconCss", "e-icons e-home");
                item.AddAttribute(2, "Url", "USRM");
                item.CloseComponent();
                item.OpenComponent<BreadcrumbItem>(3);
                item.AddAttribute(4, "Text", Text("Roles"));
                item.CloseComponent();
            }));
            items.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Title>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(title =>
        {
            title.OpenElement(0, "h1");
            title.AddAttribute(1, "class", "fw-bold");
            title.AddAttribute(2, ScopeId);
            title.AddContent(3, Text("Roles"));
            title.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildAddButton(RenderTreeBuilder builder)
    {
        // The add button is left out entirely, rather than disabled, when the Perms dictionary has
        // no "ADD" key.
        if (!Perms.ContainsKey("ADD"))
        {
            return;
        }

        builder.OpenComponent<MdButton>(0);
        builder.AddAttribute(1, "OnClick", EventCallback.Factory.Create(this, CreateRole));
        builder.AddAttribute(2, "IconClass", "fa-solid fa-plus");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, langDict["Add Role"])));
        builder.CloseComponent();
    }

    private void BuildSubtitle(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "h3");
        builder.AddAttribute(1, ScopeId);
        builder.AddContent(2, Text("Effortlessly Manage User Roles: Create, Delete, and Assign with Ease"));
        builder.CloseElement();
    }

    private void BuildSearchForm(RenderTreeBuilder builder)
    {
        // EditForm needs a model, so pagination serves as one even though only its SearchString is
        // bound here.
        builder.OpenComponent<EditForm>(0);
        builder.AddAttribute(1, "Model", pagination);
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<SearchBar2>(0);
            // Typing updates pagination.SearchString through ValueChanged, and HandleSearch runs
            // when the search bar raises its search event.
            form.AddAttribute(1, "HandleSearch", EventCallback.Factory.Create<string>(this, HandleSearch));
            form.AddAttribute(2, "Value", pagination.SearchString);
            form.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, value => pagination.SearchString = value));
            form.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildRolesList(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "h4");
        builder.AddAttribute(1, "class", "description");
        builder.AddAttribute(2, ScopeId);
        builder.AddMarkupContent(3, "<i class=\"fa fa-mouse-pointer\" aria-hidden=\"true\" b-af8ct00jb9></i> ");
        builder.AddContent(4, Text("Double Click Entry To View More"));
        builder.CloseElement();

        // The grid is bound to Roles, shows text wrapped, and switches to vertical rows in the
        // mobile adaptive mode.
        builder.OpenComponent<SfGrid<DetailedRoleDto>>(5);
        builder.AddAttribute(6, "DataSource", Roles);
        builder.AddAttribute(7, "AllowPaging", true);
        builder.AddAttribute(8, "AllowTextWrap", true);
        builder.AddAttribute(9, "EnableAdaptiveUI", true);
        builder.AddAttribute(10, "AdaptiveUIMode", AdaptiveMode.Mobile);
        builder.AddAttribute(11, "RowRenderingMode", RowDirection.Vertical);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)BuildGridContent);
        // The captured instance is stored in Grid so base-class code can call into the grid after
        // it renders.
        builder.AddComponentReferenceCapture(13, grid => Grid = (SfGrid<DetailedRoleDto>)grid);
        builder.CloseComponent();

        // The scroll sentinel is rendered only once Roles has been loaded, so nothing is fetched
        // through it before the first page exists.
        if (Roles != null)
        {
            builder.OpenComponent<IntersectionObserve>(14);
            builder.AddAttribute(15, "ChildContent", (RenderFragment<IntersectionObserverContext>)(context => observer =>
            {
                observer.OpenElement(0, "div");
                observer.AddAttribute(1, "style", "padding:1rem;");
                observer.AddAttribute(2, ScopeId);
                // Handing the div's reference to context.Ref lets the observer watch this element;
                // without it IsIntersecting would not change.
                observer.AddElementReferenceCapture(3, element => context.Ref.Current = element);
                // When the sentinel div below the grid scrolls into view, AsyncOperation is
                // rendered and runs GetNextSet, loading the next set of roles as the user reaches
                // the bottom of the list.
                if (context.IsIntersecting)
                {
                    observer.OpenComponent<AsyncOperation>(4);
                    observer.AddAttribute(5, "AsyncOpertaion", EventCallback.Factory.Create(this, GetNextSet));
                    observer.CloseComponent();
                }
                observer.CloseElement();
            }));
            builder.CloseComponent();
        }
    }

    private void BuildGridContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridEvents<DetailedRoleDto>>(0);
        // Double-clicking a row passes its DetailedRoleDto to RoleClicked, which matches the
        // "Double Click Entry To View More" hint above the grid.
        builder.AddAttribute(1, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<DetailedRoleDto>>(this, RoleClicked));
        builder.CloseComponent();

        builder.OpenComponent<GridColumns>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildGridColumns);
        builder.CloseComponent();
    }

    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        // Id is the hidden primary key the grid uses to tell rows apart; it is never shown.
        builder.OpenComponent<GridColumn>(0);
        builder.AddAttribute(1, "Field", "Id");
        builder.AddAttribute(2, "IsPrimaryKey", true);
        builder.AddAttribute(3, "Visible", false);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(4);
        builder.AddAttribute(5, "Field", "Name");
        builder.AddAttribute(6, "HeaderText", langDict["Role Name"]);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(7);
        builder.AddAttribute(8, "Field", "PermissionsCount");
        builder.AddAttribute(9, "HeaderText", langDict["Permissions"]);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(10);
        builder.AddAttribute(11, "Field", "UsersCount");
        builder.AddAttribute(12, "HeaderText", langDict["Users"]);
        builder.AddAttribute(13, "Width", "150");
        builder.AddAttribute(14, "Template", (RenderFragment<object>)(context => cell =>
        {
            // The template receives each row as object; anything that is not a DetailedRoleDto
            // renders an empty cell.
            if (context is not DetailedRoleDto role)
            {
                return;
            }

            cell.OpenElement(0, "div");
            cell.AddAttribute(1, "style", "display: flex; justify-content: center;");
            cell.AddAttribute(2, ScopeId);
            cell.OpenComponent<MdButton>(3);
            cell.AddAttribute(4, "IsWhite", true);
            // The lambda captures this row's role, so each button reports its own Id, for example
            // clicking the button in the row with Id 5 calls HandleUserCountClicked(5).
            cell.AddAttribute(5, "OnClick", EventCallback.Factory.Create(this, () => HandleUserCountClicked(role.Id)));
            cell.AddAttribute(6, "IconClass", "fa-solid fa-users");
            cell.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
            {
                // Cell text is the count, a space and the translated label, for example "3 Users".
                content.AddContent(0, role.UsersCount);
                content.AddContent(1, " ");
                content.AddContent(2, langDict["Users"]);
            }));
            cell.CloseComponent();
            cell.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(15);
        builder.AddAttribute(16, "HeaderText", Text("Manage Records"));
        builder.AddAttribute(17, "Width", "150");
        builder.AddAttribute(18, "Template", (RenderFragment<object>)(context => cell =>
        {
            // Rows whose Id is 1 get no delete button, so that role cannot be deleted from this
            // grid.
            if (context is not DetailedRoleDto role || role.Id == 1)
            {
                return;
            }

            cell.OpenElement(0, "div");
            cell.AddAttribute(1, "style", "display: flex; justify-content: center;");
            cell.AddAttribute(2, ScopeId);
            cell.OpenComponent<MdButton>(3);
            // Confirm is set on the button before OnClick, and ConfirmDeletion receives the whole
            // row object rather than just its Id.
            cell.AddAttribute(4, "Confirm", true);
            cell.AddAttribute(5, "OnClick", EventCallback.Factory.Create(this, () => ConfirmDeletion(role)));
            cell.AddAttribute(6, "Color", MdButton.Colors.Red);
            cell.AddAttribute(7, "IconClass", "fa-solid fa-trash");
            cell.AddAttribute(8, "ChildContent", (RenderFragment)(content => content.AddContent(0, Text("Delete"))));
            cell.CloseComponent();
            cell.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void BuildCreateRoleForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddAttribute(1, "class", "form");
        builder.AddAttribute(2, "Model", createRoleRequestDto);
        // ConfirmRoleCreation runs only after the DataAnnotationsValidator below finds the model
        // valid; invalid input keeps the form open with messages shown.
        builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ConfirmRoleCreation));
        builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<DataAnnotationsValidator>(0);
            form.CloseComponent();

            form.OpenElement(1, "p");
            form.AddAttribute(2, ScopeId);
            // ErrorMessage from the base class is printed above the inputs, for example a failure
            // reported after submitting.
            form.AddContent(3, ErrorMessage);
            form.CloseElement();

            form.OpenComponent<StyledInput>(4);
            form.AddAttribute(5, "Label", langDict["Role Name"]);
            // ValidationFor points at RoleName so StyledInput can show that property's validation
            // messages next to the field.
            form.AddAttribute(6, "ValidationFor", (Expression<Func<object>>)(() => createRoleRequestDto.RoleName));
            form.AddAttribute(7, "Value", createRoleRequestDto.RoleName);
            form.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createRoleRequestDto.RoleName = value));
            form.CloseComponent();

            // DepartmentId has no input on this form, but its validation messages still appear
            // here, so an invalid value from elsewhere is visible to the user.
            form.OpenComponent<ValidationMessage<int>>(9);
            form.AddAttribute(10, "For", (Expression<Func<int>>)(() => createRoleRequestDto.DepartmentId));
            form.CloseComponent();

            form.OpenComponent<Button>(11);
            form.AddAttribute(12, "isSubmit", true);
            form.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddContent(0, langDict["Add"])));
            form.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildUsersDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogTemplates>(0);
        builder.AddAttribute(1, "Header", (RenderFragment)(header => header.AddContent(0, langDict["Users"])));
        builder.AddAttribute(2, "Content", (RenderFragment)(content =>
        {
            // The dialog reuses RoleUsers as a read-only list for SelectedRole, with adding and
            // deleting both turned off.
            content.OpenComponent<RoleUsers>(0);
            content.AddAttribute(1, "AllowDeleting", false);
            content.AddAttribute(2, "AllowAdding", false);
            content.AddAttribute(3, "Id", SelectedRole);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
