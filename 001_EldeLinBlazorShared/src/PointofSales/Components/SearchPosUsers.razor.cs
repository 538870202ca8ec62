/*
 * Backs a Syncfusion combo box that picks a user by integer id. When the selection changes,
 * valueChanged stores the id and raises the two-way binding callback. It then searches the combo
 * box's current items for that id and reports whether a match exists, passing any matched UserDto
 * on.
 */
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    public partial class SearchPosUsers
    {

        /// <summary>
        /// Must be assigned before valueChanged runs, because it is dereferenced there without a
        /// null check.
        /// </summary>
        public SfComboBox<int?, UserDto> ComboBox { get; set; }
        [Parameter]
        public int? EmployeeIdValue { get; set; } = null;

        [Parameter]
        public EventCallback<int?> EmployeeIdValueChanged { get; set; }
   [Parameter]
        public bool ShowUsersEmail { get; set; } = false;
   [Parameter]
        public bool ShowUsersId { get; set; } = false;





        [Parameter]
        public EventCallback<bool> IsEditingChanged { get; set; }

        [Parameter]
        public EventCallback<bool> OnEmployeeSelected { get; set; }
        [Parameter]
        public EventCallback<UserDto> EmployeeChosen { get; set; }
        public async Task valueChanged(int? value)
       {
            EmployeeIdValue = value;
            // Raised before the lookup, so the parent receives the new id even when no item
            // matches it.
            await EmployeeIdValueChanged.InvokeAsync(EmployeeIdValue);

            var items = await ComboBox.GetItemsAsync();

            var employee = items.FirstOrDefault(S => S.Id == value);
            if (employee != null)
            {
                await OnEmployeeSelected.InvokeAsync(true);
                await EmployeeChosen.InvokeAsync(employee);
            }
            else
            {
                // A cleared or unmatched value only reports false; EmployeeChosen is not raised.
                await OnEmployeeSelected.InvokeAsync(false);
           }
       }
        #region Query
        /// <summary>
        /// Each request selects only EmployeeName, returns at most 20 rows and asks for a total
        /// count.
        /// </summary>
        public Syncfusion.Blazor.Data.Query Query = new Syncfusion.Blazor.Data.Query()
           .Select(new List<string> { "EmployeeName" })
            .Take(20)
            .RequiresCount();

        #endregion

        //Parameter
        [Parameter]
        public bool IsEditing { get; set; } = true;

        [Parameter]
        public string Placeholder { get; set; } = "Search Employees By Name/Code";
    }




}
