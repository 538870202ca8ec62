/*
 * Renders a Syncfusion combo box that searches records from a server endpoint built from
 * CompanyId, with filtering, virtualization and a 20-item query. Data reaches the combo box
 * through an SfDataManager whose custom adaptor points at Url. The adaptor and combo box instances
 * are captured by reference so Reset can clear both later. The selection is bound two ways: the
 * combo box's ValueChanged goes to valueChanged, which stores the id and raises
 * EmployeeIdValueChanged to the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Components
{
	public class SearchEmployeesByDepartment : ComponentBase

    {
        /// <summary>
        /// Each sequence number must stay fixed for its call site, because the renderer matches
        /// frames between renders by these numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfComboBox<int?, SearchEmployeesByDepartment.CustomerDTO>>(0);
            builder.AddAttribute(1, "Autofill", true);
            builder.AddAttribute(2, "Placeholder", "Search Customers By Name/Code");
            builder.AddAttribute(3, "AllowFiltering", true);
            builder.AddAttribute(4, "EnableVirtualization", true);
            builder.AddAttribute(5, "Value", EmployeeIdValue);
            // Together with Value above, this makes a two-way binding: the combo box shows
            // EmployeeIdValue and reports user picks through valueChanged.
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddAttribute(7, "Query", Query);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(comboContent =>
            {
                comboContent.OpenComponent<SfDataManager>(9);
                comboContent.AddAttribute(10, "Adaptor", Adaptors.CustomAdaptor);
                comboContent.AddAttribute(11, "ChildContent", (RenderFragment)(managerContent =>
                {
                    managerContent.OpenComponent<CustomAdaptor<SearchEmployeesByDepartment.CustomerDTO>>(12);
                    managerContent.AddAttribute(13, "Url", Url);
                    // Adaptor is null until this capture runs after the first render, so Reset
                    // must not be called before then.
                    managerContent.AddComponentReferenceCapture(14, value =>
                    {
                        Adaptor = (CustomAdaptor<SearchEmployeesByDepartment.CustomerDTO>)value;
                    });
                    managerContent.CloseComponent();
                }));
                comboContent.CloseComponent();
                comboContent.AddMarkupContent(15, "\n\t");
                comboContent.OpenComponent<ComboBoxFieldSettings>(16);
                // The display text comes from the DTO's CustomerName, and the bound int? value
                // comes from Id.
                comboContent.AddAttribute(17, "Text", "CustomerName");
                comboContent.AddAttribute(18, "Value", "Id");
                comboContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, value =>
            {
                ComboBox = (SfComboBox<int?, SearchEmployeesByDepartment.CustomerDTO>)value;
            });
            builder.CloseComponent();
        }
        [Parameter]
        public int? EmployeeIdValue { get; set; }
        [Parameter]
        public EventCallback<int?> EmployeeIdValueChanged { get; set; }
        [Parameter]
        public byte CompanyId { get; set; }
        public string Url { get; set;}
        public CustomAdaptor<SearchEmployeesByDepartment.CustomerDTO> Adaptor { get; set; }
        public SfComboBox<int?, SearchEmployeesByDepartment.CustomerDTO> ComboBox { get; set; }
        protected override async Task OnParametersSetAsync()
        {
            // Runs each time parameters are set, so a new CompanyId changes the endpoint; for
            // example, CompanyId 3 gives "api/Helper/GetunlinkedEmployeeList/3".
            Url = $"api/Helper/GetunlinkedEmployeeList/{CompanyId}";
        }
        /// <summary>
        /// Drops the adaptor's cached data first, so the following clear and refresh refetch from a
        /// cleared source. The parent is then told the value is null.
        /// </summary>
        public async Task Reset()
        {
            Adaptor.ResetData();
            await ComboBox.ClearAsync();
            await ComboBox.RefreshDataAsync();
            EmployeeIdValue = null;
            await EmployeeIdValueChanged.InvokeAsync(EmployeeIdValue);
        }
        public async Task valueChanged(int? value)
        {
            EmployeeIdValue = value;
            await EmployeeIdValueChanged.InvokeAsync(EmployeeIdValue);
        }
        /// <summary>
        /// Select limits the requested fields to CustomerName, and Take(20) sets the page size that
        /// virtualization requests at a time.
        /// </summary>
        public Query Query = new Query()
    
        .Select(new List<string> { "CustomerName" })
        .Take(20) // Initially fetch 20 items
        .RequiresCount(); // Ensure count is included in the response

        // Define a DTO class to match the expected API response
        public class CustomerDTO
        {
            /// <summary>
            /// The combo box binds this value through ComboBoxFieldSettings.
            /// </summary>
            public int Id { get; set; }
            public string CustomerName { get; set; } = string.Empty;
            public string? CustomerCode { get; set; }
            public string? Address { get; set; } 
            public string? Mobile { get; set; }
            public string? Phone { get; set; }
            public string? Email { get; set; }
            public string? WebSite { get; set; }
            public byte CurrencyId { get; set; }
            public string? CurrencyName { get; set; }
            public byte CompanyId { get; set; }
            public bool? IsIndividual { get; set; }

        }
    }
}
