/*
 * Renders an employee search combo box only after its localized text has loaded. CallerId selects
 * the data source: 0 uses the purchase-representative endpoint, and any other value, including
 * null, uses the sales-representative one. When no records match and both AllowAdding and the
 * user's "ADD" permission hold, an add button opens the SwitchPartnerType dialog. A choice made in
 * that dialog comes back through EmployeeSelected. OnInitializedAsync loads the dictionary and the
 * screen permissions. A selection raises EmployeeIdValueChanged, OnEmployeeSelected and
 * EmployeeChosen in turn.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.inputs;

namespace EldeLin.Blazor.Shared.Components
{
    public class SearchPurchaseRep : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Until OnInitializedAsync has filled Dictionary, nothing renders. Each key used below
            // must be in the loaded dictionary, because the indexer throws on a missing key.
            if (Dictionary != null)
            {
                builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfComboBox<int?, EmployeeViewModel>>(0);
                // When IsEditing is false the combo box is shown but disabled.
                builder.AddAttribute(1, "Enabled", IsEditing);
                builder.AddAttribute(2, "Autofill", true);
                builder.AddAttribute(3, "Placeholder", Dictionary["Search Employees By Name/Code"]);
                builder.AddAttribute(4, "AllowFiltering", true);
                builder.AddAttribute(5, "EnableVirtualization", true);
                builder.AddAttribute(6, "Value", EmployeeIdValue);
                builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                builder.AddAttribute(8, "Query", Query);
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(comboContent =>
                {
                    comboContent.OpenComponent<SfDataManager>(10);
                    comboContent.AddAttribute(11, "Adaptor", Adaptors.CustomAdaptor);
                    comboContent.AddAttribute(12, "ChildContent", (RenderFragment)(managerContent =>
                    {
                        // The comparison is with 0, so a null CallerId takes the sales branch.
                        // Each branch has its own sequence numbers, 13 and 15, so the renderer
                        // treats the two adaptors as distinct components.
                        if (CallerId == 0)
                        {
                            managerContent.OpenComponent<CustomAdaptor<EmployeeViewModel>>(13);
                            managerContent.AddAttribute(14, "Url", "api/Helper/SearchPurchaseRepresentitive");
                            managerContent.CloseComponent();
                        }
                        else
                        {
                            managerContent.OpenComponent<CustomAdaptor<EmployeeViewModel>>(15);
                            managerContent.AddAttribute(16, "Url", "api/Helper/SearchSaleRepresentitive");
                            managerContent.CloseComponent();
                        }
                    }));
                    comboContent.CloseComponent();
                    comboContent.AddMarkupContent(17, "\n        ");
                    comboContent.OpenComponent<ComboBoxFieldSettings>(18);
                    comboContent.AddAttribute(19, "Text", "EmployeeName");
                    comboContent.AddAttribute(20, "Value", "Id");
                    comboContent.CloseComponent();
                    comboContent.AddMarkupContent(21, "\n        ");
                    comboContent.OpenComponent<ComboBoxTemplates<EmployeeViewModel>>(22);
                    comboContent.AddAttribute(23, "NoRecordsTemplate", (RenderFragment)(templateContent =>
                    {
                        // Perms is keyed by permission code. If either condition fails, the
                        // template renders nothing and the combo box shows an empty no-records
                        // area.
                        if (AllowAdding && Perms.ContainsKey("ADD"))
                        {
                            templateContent.OpenElement(24, "div");
                            templateContent.AddAttribute(25, "class", "d-flex justify-content-center align-items-center flex-column");
                            templateContent.OpenElement(26, "div");
                            templateContent.AddContent(27, Dictionary["No matched Employee, do you want to add the Employee in list?"]);
                            templateContent.CloseElement();
                            templateContent.AddMarkupContent(28, "\n                        ");
                            templateContent.OpenComponent<MdButton>(29);
                            templateContent.AddAttribute(30, "IconClass", "fa-solid fa-plus");
                            // SwitchEmployeeModal is set by the reference capture further down,
                            // which runs after rendering, so it is assigned by the time the user
                            // can click.
                            templateContent.AddAttribute(31, "OnClick", EventCallback.Factory.Create(this, () => SwitchEmployeeModal.OpenDialog()));
                            templateContent.AddAttribute(32, "ChildContent", (RenderFragment)(buttonContent =>
                            {
                                buttonContent.AddContent(33, Dictionary["ADD NEW"]);
                            }));
                            templateContent.CloseComponent();
                            templateContent.CloseElement();
                        }
                    }));
                    comboContent.CloseComponent();
                    comboContent.AddMarkupContent(34, "\n\n        ");
                    comboContent.OpenComponent<SwitchPartnerType>(35);
                    comboContent.AddAttribute(36, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeSelected));
                    // Passes 4 when CallerId is 0 and 5 otherwise, the same split as the endpoint
                    // choice above.
                    comboContent.AddAttribute(37, "SwitchToPartnerType", (int?)(CallerId == 0 ? 4 : 5));
                    comboContent.AddComponentReferenceCapture(38, value =>
                    {
                        SwitchEmployeeModal = (SwitchPartnerType)value;
                    });
                    comboContent.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(39, value =>
                {
                    ComboBox = (Syncfusion.Blazor.DropDowns.SfComboBox<int?, EmployeeViewModel>)value;
                });
                builder.CloseComponent();
            }
        }
        [Inject]
        public IAuthService authService { get; set; }
        [Inject]
        public IDictionaryService _DictionaryService { get; set; }
        public Dictionary<string, string> Dictionary { get; set; }
        /// <summary>
        /// Gives "PREP" for CallerId 0 and "SREP" otherwise. This code selects which screen
        /// permissions OnInitializedAsync loads.
        /// </summary>
        public string ScreenCode => CallerId == 0 ? ("PREP") : ("SREP");
        public Syncfusion.Blazor.DropDowns.SfComboBox<int?, EmployeeViewModel> ComboBox { get; set; }
        public AddNewRepresentitve AddModal { get; set; }
        public SwitchPartnerType SwitchEmployeeModal { get; set; }
        #region Binding
        [Parameter]
        public int? EmployeeIdValue { get; set; }
        [Parameter]
        public int? CallerId { get; set; } = 0;
        [Parameter]
        public EventCallback<int?> EmployeeIdValueChanged { get; set; }
        [Parameter]
        public bool IsEditing { get; set; } = true;
        [Parameter]
        public EventCallback<bool> IsEditingChanged { get; set; }

        [Parameter]
        public bool AllowAdding { get; set; } = true;
        [Parameter]
        public EventCallback<bool> OnEmployeeSelected { get; set; }

        /// <summary>
        /// Starts empty so the ContainsKey check in the template works before the permissions have
        /// loaded.
        /// </summary>
        public Dictionary<string,string> Perms { get; set; } = new Dictionary<string,string>();

        [Parameter]
        public EventCallback<EmployeeViewModel> EmployeeChosen { get; set; }

        #endregion

        #region Properties
        /// <summary>
        /// Fetches only EmployeeName, 20 items at a time, and asks for the total count in the
        /// response.
        /// </summary>
        public Query Query = new Query()
        .Select(new List<string> { "EmployeeName"})
        .Take(20) // Initially fetch 20 items
        .RequiresCount(); // Ensure count is included in the response
        #endregion

        protected override async Task OnInitializedAsync()
        {
            // Parameters are assigned before this runs, so ScreenCode already reflects the
            // CallerId passed by the parent. The dictionary is awaited before the permissions, so
            // the first full render needs both calls to finish.
            Dictionary = await _DictionaryService.GetDictionary(266);
            Perms = await authService.GetUserScreenPerms(ScreenCode);
        }

        /// <summary>
        /// The parent is told the new id before the lookup. The employee record is then looked up
        /// among the items the combo box currently holds, not fetched from the server.
        /// </summary>
        public async Task valueChanged(int? value)
        {
            EmployeeIdValue  = value;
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
                await OnEmployeeSelected.InvokeAsync(false);
                await EmployeeChosen.InvokeAsync(null);
            }

        }
        /// <summary>
        /// Called when the modal reports a chosen employee; this updates the local value and
        /// raises EmployeeIdValueChanged but not EmployeeChosen.
        /// </summary>
        public async void EmployeeSelected(EmployeeViewModel employee)
        {    
            EmployeeIdValue = employee.Id;
            await EmployeeIdValueChanged.InvokeAsync(EmployeeIdValue);
            // StateHasChanged is queued through InvokeAsync so the combo box re-renders with the
            // id chosen in the dialog.
            await InvokeAsync(StateHasChanged);
        }
    }
}
