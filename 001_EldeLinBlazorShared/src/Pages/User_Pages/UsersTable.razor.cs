/*
 * Renders the user list as a TableLayout2 of UserDto, where each user gets a main row and a nested
 * second row holding ExtraUserDetails. The inherited container supplies the rows through
 * usersList, the labels through dictionary, and the checked state of the row checkboxes through
 * SelectedUserIds. User actions go to inherited handlers: the header checkbox calls
 * HandleSelectAll, a row checkbox calls selectUser, a row click calls HandleUserCLick, and
 * checkbox hover calls HandleHoverOverCheckBox. The header and the main row both have six cells: a
 * checkbox cell, then Id, user name, email, phone and status.
 */
using System.Linq;
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Pages.User_Pages;

public class UsersTable : UsersTableBase
{
    /// <summary>
    /// Put as a valueless attribute on every plain HTML element this class opens, so all of them
    /// share one marker.
    /// </summary>
    private const string ScopeAttribute = "b-eq8zg341gy";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<TableLayout2<UserDto>>(0);
        __builder.AddAttribute(1, "NestedRow", true);
        // ToList builds a fresh list from usersList on every render.
        __builder.AddAttribute(2, "Items", container.usersList.ToList());
        __builder.AddAttribute(3, "RowClicked", EventCallback.Factory.Create<UserDto>(this, HandleUserCLick));
        __builder.AddAttribute(4, "TableHeader", (RenderFragment)BuildTableHeader);
        // Each row fragment receives one UserDto as context and passes it to the helper together
        // with the row's builder.
        __builder.AddAttribute(45, "TableRow", (RenderFragment<UserDto>)(context => row => BuildTableRow(row, context)));
        __builder.AddAttribute(98, "TableRow2", (RenderFragment<UserDto>)(context => row => BuildTableRow2(row, context)));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Renders the select-all checkbox cell, then five labeled header cells through
    /// AddHeaderColumn.
    /// </summary>
    private void BuildTableHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TableHeaderColumn>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<CheckBox>(7);
            header.AddAttribute(8, "IsChecked", selectAllUsers);
            header.AddAttribute(9, "OnClick", EventCallback.Factory.Create<bool>(this, HandleSelectAll));
            header.CloseComponent();
        }));
        builder.CloseComponent();

        // Each AddHeaderColumn call uses six sequence numbers, start to start+5, so starts of 11,
        // 18, 25, 32 and 39 cover 11–44 without overlap; a new column's start must be at least 7
        // past the previous one.
        AddHeaderColumn(builder, 11, container.dictionary["User Id"]);
        AddHeaderColumn(builder, 18, DictionaryExtension.GetValueOrDefault(container.dictionary, "User Name"));
        AddHeaderColumn(builder, 25, container.dictionary["Email"]);
        AddHeaderColumn(builder, 32, container.dictionary["Contact No"]);
        AddHeaderColumn(builder, 39, container.dictionary["Status"]);
    }

    /// <summary>
    /// Puts the text inside a bold h2 in a TableHeaderColumn, numbering its frames from the given
    /// start.
    /// </summary>
    private void AddHeaderColumn(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenComponent<TableHeaderColumn>(sequence);
        builder.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenElement(sequence + 2, "h2");
            header.AddAttribute(sequence + 3, "class", "fw-bold");
            header.AddAttribute(sequence + 4, ScopeAttribute);
            header.AddContent(sequence + 5, text);
            header.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the six main-row cells for one user.
    /// </summary>
    private void BuildTableRow(RenderTreeBuilder builder, UserDto context)
    {
        builder.OpenComponent<TableColumn>(46);
        builder.AddAttribute(47, "ChildContent", (RenderFragment)(column =>
        {
            // The user with Id 2 gets an empty first cell and no checkbox, so it can't be selected
            // here.
            if (context.Id != 2)
            {
                column.OpenElement(48, "input");
                // The checked state is recomputed from SelectedUserIds on each render, so the box
                // only stays toggled if selectUser updates that set.
                column.AddAttribute(49, "checked", container.SelectedUserIds.Contains(context.Id));
                column.AddAttribute(50, "style", "cursor:pointer");
                column.AddAttribute(51, "class", "form-check-input");
                column.AddAttribute(52, "type", "checkbox");
                column.AddAttribute(53, "id", "flexCheckDefault");
                // Each toggle passes the whole UserDto to selectUser; the event's own value is
                // ignored.
                column.AddAttribute(54, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => { selectUser(context); }));
                // Entering the checkbox reports true and leaving it reports false, so the handler
                // knows while the pointer is over the box.
                column.AddAttribute(55, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, () => { HandleHoverOverCheckBox(true); }));
                column.AddAttribute(56, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, () => { HandleHoverOverCheckBox(false); }));
                column.AddAttribute(57, ScopeAttribute);
                column.CloseElement();
            }
        }));
        builder.CloseComponent();

        // The same 7-step spacing applies here: starts of 59, 66, 73 and 80 each use start to
        // start+5, which leaves 87 free for the status cell.
        AddDataColumn(builder, 59, container.dictionary["User Id"], context.Id);
        AddDataColumn(builder, 66, container.dictionary["UserName"], context.UserName);
        AddDataColumn(builder, 73, container.dictionary["Email"], context.Email);
        // A null or empty phone number shows "N/A" instead.
        AddDataColumn(builder, 80, container.dictionary["Contact No"], string.IsNullOrEmpty(context.PhoneNumber) ? "N/A" : context.PhoneNumber);

        builder.OpenComponent<TableColumn>(87);
        builder.AddAttribute(88, "DataAttr", container.dictionary["Status"]);
        builder.AddAttribute(89, "ChildContent", (RenderFragment)(column =>
        {
            // Active users get green "Active" text; all others get amber "Inactive".
            if (context.Active)
            {
                column.OpenElement(90, "span");
                column.AddAttribute(91, "style", "color: #03ab0e; font-size: 1.8rem;");
                column.AddAttribute(92, ScopeAttribute);
                column.AddContent(93, DictionaryExtension.GetValueOrDefault(container.dictionary, "Active"));
                column.CloseElement();
            }
            else
            {
                column.OpenElement(94, "span");
                column.AddAttribute(95, "style", "color: #dfa60a; font-size: 1.8rem;");
                column.AddAttribute(96, ScopeAttribute);
                column.AddContent(97, DictionaryExtension.GetValueOrDefault(container.dictionary, "Inactive"));
                column.CloseElement();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders value inside an h4 in a TableColumn whose DataAttr is the given label, numbering its
    /// frames from the given start.
    /// </summary>
    private void AddDataColumn(RenderTreeBuilder builder, int sequence, string dataAttr, object value)
    {
        builder.OpenComponent<TableColumn>(sequence);
        builder.AddAttribute(sequence + 1, "DataAttr", dataAttr);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(column =>
        {
            column.OpenElement(sequence + 3, "h4");
            column.AddAttribute(sequence + 4, ScopeAttribute);
            column.AddContent(sequence + 5, value);
            column.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void BuildTableRow2(RenderTreeBuilder builder, UserDto context)
    {
        builder.OpenComponent<TableColumn>(99);
        // The span of 6 matches the six cells of the main row (checkbox, Id, name, email, phone,
        // status), so the details stretch across the full row.
        builder.AddAttribute(100, "ColSpan", 6);
        builder.AddAttribute(101, "ChildContent", (RenderFragment)(column =>
        {
            column.OpenComponent<ExtraUserDetails>(102);
            column.AddAttribute(103, "Id", context.Id);
            column.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
