/*
 * Renders an employee search combo box whose rows come from a custom adaptor calling
 * api/Helper/GetEmployeesList. The placeholder is translated through a dictionary loaded in
 * OnInitializedAsync. The selected id is bound two-way through EmployeeIdValue and
 * EmployeeIdValueChanged. On change, the id is pushed to the parent first. The row is then looked
 * up among the combo's loaded items, OnEmployeeSelected reports whether it was found, and a found
 * row goes to EmployeeChosen.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;

using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Components
{
    public class SearchEmployee : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfComboBox<int?, EmployeeViewModel>>(0);
            builder.AddAttribute(1, "Enabled", IsEditing);
            builder.AddAttribute(2, "Autofill", true);
            // The placeholder is recomputed on each render, so the translation appears once the
            // dictionary has loaded and the component re-renders.
            builder.AddAttribute(3, "Placeholder", TranslateTxt("Search Employees By Name/Code"));
            builder.AddAttribute(4, "AllowFiltering", true);
            builder.AddAttribute(5, "EnableVirtualization", true);
            builder.AddAttribute(6, "Value", EmployeeIdValue);
            // Only the id arrives here, so valueChanged needs the captured combo to find the full
            // row.
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddAttribute(8, "Query", Query);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SfDataManager>(10);
                content.AddAttribute(11, "Adaptor", Adaptors.CustomAdaptor);
                content.AddAttribute(12, "ChildContent", (RenderFragment)(adaptor =>
                {
                    adaptor.OpenComponent<CustomAdaptor<EmployeeViewModel>>(13);
                    adaptor.AddAttribute(14, "Url", "api/Helper/GetEmployeesList");
                    adaptor.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<ComboBoxFieldSettings>(15);
                content.AddAttribute(16, "Text", "EmployeeName");
                content.AddAttribute(17, "Value", "Id");
                content.CloseComponent();
            }));
            // valueChanged depends on this captured reference.
            builder.AddComponentReferenceCapture(18, value => ComboBox = (SfComboBox<int?, EmployeeViewModel>)value);
            builder.CloseComponent();
        }

        public SfComboBox<int?, EmployeeViewModel> ComboBox { get; set; }
        [Parameter] public int? EmployeeIdValue { get; set; }
        [Parameter] public EventCallback<int?> EmployeeIdValueChanged { get; set; }
        /// <summary>
        /// The box can be searched unless the parent turns this off (a read-only view).
        /// </summary>
        [Parameter] public bool IsEditing { get; set; } = true;
        [Parameter] public EventCallback<bool> IsEditingChanged { get; set; }
        [Parameter] public EventCallback<bool> OnEmployeeSelected { get; set; }
        [Parameter] public EventCallback<EmployeeViewModel> EmployeeChosen { get; set; }


        [Inject] public IDictionaryService _DictionaryService { get; set; } = null!;
        public Dictionary<string, string> Dictionary { get; set; }
        /// <summary>
        /// Lookups are keyed by the English text passed in, such as the placeholder string above.
        /// </summary>
        public string TranslateTxt(string txt) => DictionaryExtension.GetValueOrDefault(Dictionary, txt);
        
        protected override async Task OnInitializedAsync()
        {
            // The dictionary is loaded once per component instance, and finishing this task
            // triggers a re-render.
            Dictionary = await _DictionaryService.GetDictionary(266);
        }
        public async Task valueChanged(int? value)
        {
            EmployeeIdValue = value;
            await EmployeeIdValueChanged.InvokeAsync(EmployeeIdValue);
            // Only items the combo currently holds are searched; a null value or an unloaded id
            // gives no match.
            var employees = await ComboBox.GetItemsAsync();
            var employee = employees.FirstOrDefault(S => S.Id == value);
            if (employee != null)
            {
                // OnEmployeeSelected(true) runs before EmployeeChosen, so the parent's flag is set
                // before it gets the employee.
                await OnEmployeeSelected.InvokeAsync(true);
                await EmployeeChosen.InvokeAsync(employee);
            }
            else
            {
                // A cleared or unmatched value reports false, and EmployeeChosen is not raised.
                await OnEmployeeSelected.InvokeAsync(false);
            }
        }

        public Query Query;
    }
}
