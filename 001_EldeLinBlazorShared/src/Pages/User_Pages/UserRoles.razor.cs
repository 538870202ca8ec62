/*
 * Renders one user's role page: an Add button, a paged grid of the user's roles and a modal
 * add-role dialog. Nothing is rendered until both Roles and Perms are non-null. The data (Roles,
 * NonUserRoles, NewNonUserRoles, Perms, langDict, userId) and the handlers are inherited from
 * UserRolesBase, and this class only wires them to Syncfusion components. The Add button calls
 * HandleAddClicked, and the dialog's multi-select writes the picked roles into NewNonUserRoles.
 * Save passes its click to HandleAddConfirmed, and a row's delete button passes that row's RoleDto
 * to HandleDeleteConfirmed. The dialog's visibility is bound both ways to AddRole.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ResponseDto;
using AdaptiveMode = Syncfusion.Blazor.Grids.AdaptiveMode;
using RowDirection = Syncfusion.Blazor.Grids.RowDirection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Pages.User_Pages;

/// <summary>
/// Only authorized users reach this page; the route needs an integer userId segment, and the page
/// renders inside the UserDetails layout.
/// </summary>
[Authorize]
[Layout(typeof(UserDetails))]
[Route("/USRM/User/{userId:int}")]
public class UserRoles : UserRolesBase
{
    /// <summary>
    /// Added as a valueless attribute to every plain HTML element this class opens, so all of them
    /// carry the same marker; changing it here changes it everywhere in the class.
    /// </summary>
    private const string ScopeAttribute = "b-rdznpn1pf8";

    /// <summary>
    /// The renderer diffs frames by their sequence numbers, so each number must stay a fixed
    /// literal per call site; when adding markup, give it unused numbers rather than renumbering
    /// existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // While either collection is null the page renders nothing at all, not even the Add
        // button.
        if (
            Roles != null &&
            Perms != null
        )
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex flex-row gap-3 flex-wrap justify-content-end");
            __builder.AddAttribute(2, "style", "margin: 10px 0;");
            __builder.AddAttribute(3, ScopeAttribute);
            __builder.OpenComponent<MdButton>(4);
            __builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create(this, new System.Action(HandleAddClicked)));
            __builder.AddAttribute(6, "IconClass", "fa-solid fa-plus");
            __builder.AddAttribute(7, "FontSize", 1.5);
            __builder.AddAttribute(8, "ChildContent", (RenderFragment)(b => b.AddContent(9, langDict["Add Role"])));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenComponent<SfGrid<RoleDto>>(10);
            __builder.AddAttribute(11, "DataSource", Roles);
            __builder.AddAttribute(12, "AllowPaging", true);
            __builder.AddAttribute(13, "AllowTextWrap", true);
            __builder.AddAttribute(14, "EnableAdaptiveUI", true);
            __builder.AddAttribute(15, "AdaptiveUIMode", AdaptiveMode.Mobile);
            __builder.AddAttribute(16, "RowRenderingMode", RowDirection.Vertical);
            // The columns are built by BuildGridColumns, which reads Perms and userId on every
            // render, so a permission change shows up on the next render.
            __builder.AddAttribute(17, "ChildContent", (RenderFragment)BuildGridColumns);
            // After the grid renders, Grid holds the SfGrid instance for base-class code; it stays
            // unset until a render happens with both collections loaded.
            __builder.AddComponentReferenceCapture(42, value => Grid = (SfGrid<RoleDto>)value);
            __builder.CloseComponent();

            __builder.OpenComponent<SfDialog>(43);
            __builder.AddAttribute(44, "Width", "335px");
            __builder.AddAttribute(45, "IsModal", true);
            __builder.AddAttribute(46, "ShowCloseIcon", true);
            __builder.AddAttribute(47, "Visible", AddRole);
            // Writing the new value back into AddRole keeps it in step when the dialog closes
            // itself, for example through the close icon, so the next render does not reopen it.
            __builder.AddAttribute(48, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { AddRole = value; }));
            __builder.AddAttribute(49, "ChildContent", (RenderFragment)BuildDialogContent);
            __builder.CloseComponent();
        }
    }

    /// <summary>
    /// Builds a hidden Id key column, the role name column and, when allowed, a delete column.
    /// </summary>
    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridColumns>(18);
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(columns =>
        {
            columns.OpenComponent<GridColumn>(20);
            columns.AddAttribute(21, "Field", "Id");
            columns.AddAttribute(22, "IsPrimaryKey", true);
            // Id serves only as the grid's primary key for row identity and is never shown.
            columns.AddAttribute(23, "Visible", false);
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(25);
            columns.AddAttribute(26, "Field", nameof(RoleDto.Name));
            columns.AddAttribute(27, "HeaderText", langDict["Role Name"]);
            columns.CloseComponent();

            // The delete column exists only when Perms has an "EDIT" key and userId is not 1;
            // otherwise the name is the only visible column.
            if (Perms.ContainsKey("EDIT") && userId != 1)
            {
                columns.OpenComponent<GridColumn>(28);
                columns.AddAttribute(29, "HeaderText", DictionaryExtension.GetValueOrDefault(langDict, "Manage Records"));
                columns.AddAttribute(30, "Width", "150");
                columns.AddAttribute(31, "Template", (RenderFragment<object>)(context => template =>
                {
                    // The template context arrives as object; anything that is not a RoleDto
                    // leaves the cell empty instead of throwing.
                    var role = context as RoleDto;
                    if (role != null)
                    {
                        template.OpenElement(32, "div");
                        template.AddAttribute(33, "style", "display: flex; justify-content: center;");
                        template.AddAttribute(34, ScopeAttribute);
                        template.OpenComponent<MdButton>(35);
                        template.AddAttribute(36, "Confirm", true);
                        // The lambda captures this row's role, so each button hands its own row's
                        // record to HandleDeleteConfirmed.
                        template.AddAttribute(37, "OnClick", EventCallback.Factory.Create(this, () => HandleDeleteConfirmed(role)));
                        template.AddAttribute(38, "Color", MdButton.Colors.Red);
                        template.AddAttribute(39, "IconClass", "fa-solid fa-trash");
                        template.AddAttribute(40, "ChildContent", (RenderFragment)(b => b.AddContent(41, DictionaryExtension.GetValueOrDefault(langDict, "Delete"))));
                        template.CloseComponent();
                        template.CloseElement();
                    }
                }));
                columns.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Fills the dialog with a header, a content area holding the error text and a role picker, and
    /// a single Save button.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogTemplates>(50);
        builder.AddAttribute(51, "Header", (RenderFragment)(b => b.AddContent(52, langDict["Add Role"])));
        builder.AddAttribute(53, "Content", (RenderFragment)(content =>
        {
            content.OpenElement(54, "h5");
            content.AddAttribute(55, "style", "color: red;");
            content.AddAttribute(56, ScopeAttribute);
            // The red heading is always rendered; with a null or empty AddRoleErrorMessage it just
            // shows no text.
            content.AddContent(57, AddRoleErrorMessage);
            content.CloseElement();

            content.OpenComponent<SfMultiSelect<List<RoleDto>, RoleDto>>(59);
            content.AddAttribute(60, "AllowFiltering", true);
            content.AddAttribute(61, "ShowDropDownIcon", true);
            // The options come from NonUserRoles, and the current selection lives in
            // NewNonUserRoles through the Value and ValueChanged pair.
            content.AddAttribute(62, "DataSource", NonUserRoles);
            content.AddAttribute(63, "Placeholder", DictionaryExtension.GetValueOrDefault(langDict, "Please Select Roles From The List."));
            content.AddAttribute(64, "Value", NewNonUserRoles);
            content.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<List<RoleDto>>(this, (List<RoleDto> value) => { NewNonUserRoles = value; }));
            // ValueExpression names the bound property, which Blazor input components use together
            // with Value and ValueChanged.
            content.AddAttribute(66, "ValueExpression", (Expression<Func<List<RoleDto>>>)(() => NewNonUserRoles));
            content.AddAttribute(67, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<MultiSelectFieldSettings>(68);
                // Each option shows the role's Name and is keyed by its Id.
                settings.AddAttribute(69, "Text", "Name");
                settings.AddAttribute(70, "Value", "Id");
                settings.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<DialogButtons>(72);
        builder.AddAttribute(73, "ChildContent", (RenderFragment)(buttons =>
        {
            buttons.OpenComponent<DialogButton>(74);
            buttons.AddAttribute(75, "IconCss", "fa-solid fa-save");
            buttons.AddAttribute(76, "Content", DictionaryExtension.GetValueOrDefault(langDict, "Save"));
            buttons.AddAttribute(77, "IsPrimary", true);
            // Only the click arguments reach HandleAddConfirmed; the chosen roles are read from
            // NewNonUserRoles.
            buttons.AddAttribute(78, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleAddConfirmed));
            buttons.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
