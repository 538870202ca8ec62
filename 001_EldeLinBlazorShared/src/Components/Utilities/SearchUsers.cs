/*
 * Binds an employee id two-way to a combo box. When the value changes, the new id is first sent to
 * EmployeeIdValueChanged. The id is then looked up among the combo box's items, and the result is
 * reported through OnEmployeeSelected and, on a match, EmployeeChosen.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.Components.Utilities;

public partial class SearchUsers
{
    [Inject] public LanguageHelper languageHelper { get; set; } = null!;
    [Parameter] public int? EmployeeIdValue { get; set; }

    [Parameter] public EventCallback<int?> EmployeeIdValueChanged { get; set; }

    [Parameter] public bool ShowUsersEmail { get; set; }

    [Parameter] public bool IsEditing { get; set; } = true;
    [Parameter] public EventCallback<bool> IsEditingChanged { get; set; }

    public SfComboBox<int?, UserDto> ComboBox { get; set; } = null!;
    [Parameter] public string Placeholder { get; set; } = string.Empty;

    public string DefaultPlaceholder
        => languageHelper.IsRTL
            ? "البحث عن الموظفين بالاسم / الرمز"
            : "Search Employees By Name/Code";

    [Parameter] public EventCallback<bool> OnEmployeeSelected { get; set; }
    [Parameter] public EventCallback<UserDto> EmployeeChosen { get; set; }
    /// <summary>
    /// Requests only the EmployeeName field, takes 20 rows, and asks for a total count.
    /// </summary>
    public Query Query = new Query().Select(new List<string>() { "EmployeeName" }).Take(20).RequiresCount();

    public async Task valueChanged(int? value)
    {
        EmployeeIdValue = value;
        // The parent receives the new id before the lookup, even when it matches no item or is
        // null.
        await EmployeeIdValueChanged.InvokeAsync(EmployeeIdValue);

        // ComboBox must already be assigned before the first value change.
        var x = await ComboBox.GetItemsAsync();

        // A null value or an id missing from the current items leads to the false branch.
        var employee = x.FirstOrDefault(S => S.Id == value);

        if (employee != null)
        {
            // The flag is sent before the chosen employee.
            await OnEmployeeSelected.InvokeAsync(true);
            await EmployeeChosen.InvokeAsync(employee);
        }
        else
        {
            await OnEmployeeSelected.InvokeAsync(false);
        }
    }
}
