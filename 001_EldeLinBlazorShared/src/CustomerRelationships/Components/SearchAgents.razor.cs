/*
 * Wraps a filtering, virtualized Syncfusion combo box for picking a support agent, with rows
 * supplied by a custom data adaptor bound to "api/Agent". Each row, and the selected value, shows
 * a desktop icon coloured by whether the agent's UserId appears in AgentSessions. That session
 * list is fetched in OnInitializedAsync and fetched again whenever the hub service raises
 * NewSessionReceived; Dispose detaches the handler. A selection goes through valueChanged, which
 * pushes the new id to the two-way binding and then reports whether a matching agent was found.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using EldeLin.Application.Shared;
using EldeLin.Domain;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using System.Collections.Immutable;
using EldeLin.Blazor.Shared.Services.CRMServices;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.helper;
using System.Web;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.CustomerRelationships.Components
{
    public class SearchAgents : ComponentBase, IDisposable
    {
        /// <summary>
        /// Assigned by the reference capture during render, so it is null until the combo box has
        /// rendered once. valueChanged relies on it.
        /// </summary>
        public SfComboBox<int?, SupportAgentView> ComboBox { get; set; }

        [Inject] public CRMAgentsService CrmAgentService { get; set; }
        [Inject] public CRMAgentHubService CrmAgentHubService { get; set; }


        /// <summary>
        /// Holds the combo box value, which the field settings map to the agent's UserId.
        /// </summary>
        [Parameter]
        public int? EmployeeIdValue { get; set; }
        [Parameter]
        public bool IsEditing { get; set; } = true;
        [Parameter]
        public EventCallback<int?> EmployeeIdValueChanged { get; set; }
        [Parameter]
        public EventCallback<bool> IsEditingChanged { get; set; }

        /// <summary>
        /// Raised after each selection: true when the chosen id matched a loaded agent, false
        /// otherwise, including when the box is cleared.
        /// </summary>
        [Parameter]
        public EventCallback<bool> OnEmployeeSelected { get; set; }
        [Parameter]
        public EventCallback<SupportAgentView> EmployeeChosen { get; set; }
        [Parameter]
        public string Placeholder { get; set; } = "Search Agent By Name/Code";
        /// <summary>
        /// Sent with every data request. It selects EmployeeName and asks for at most 20 records
        /// plus a total count.
        /// </summary>
        public Query Query = new Query().Select(new List<string>() { "EmployeeName" }).Take(20).RequiresCount();
        public List<CrmAgentSessionView> AgentSessions { get; set; } = new List<CrmAgentSessionView>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfComboBox<int?, SupportAgentView>>(0);
            builder.AddAttribute(1, "Enabled", IsEditing);
            builder.AddAttribute(2, "ShowClearButton", true);
            builder.AddAttribute(3, "Autofill", true);
            builder.AddAttribute(4, "Placeholder", Placeholder);
            builder.AddAttribute(5, "AllowFiltering", true);
            builder.AddAttribute(6, "EnableVirtualization", true);
            builder.AddAttribute(7, "Value", EmployeeIdValue);
            // Routes selection through valueChanged rather than setting EmployeeIdValue directly,
            // so the parent and the selection callbacks are notified.
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddAttribute(9, "Query", Query);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(comboContent =>
            {
                comboContent.OpenComponent<SfDataManager>(11);
                comboContent.AddAttribute(12, "Adaptor", Adaptors.CustomAdaptor);
                comboContent.AddAttribute(13, "ChildContent", (RenderFragment)(managerContent =>
                {
                    managerContent.OpenComponent<CustomAdaptor<SupportAgentView>>(14);
                    managerContent.AddAttribute(15, "Url", "api/Agent");
                    managerContent.CloseComponent();
                }));
                comboContent.CloseComponent();

                comboContent.OpenComponent<DropDownListTemplates<SupportAgentView>>(17);
                comboContent.AddAttribute(18, "ItemTemplate", (RenderFragment<SupportAgentView>)(agentInfo => itemContent =>
                {
                    // Scans AgentSessions once for each rendered item. Example: if the sessions
                    // hold UserId 5, the row for UserId 5 gets "green" and UserId 7 gets "red".
                    // The class is never empty, so the icon is always drawn.
                    string sessionClass = AgentSessions.Any(item => item.UserId == agentInfo.UserId) ? "green" : "red";
                    itemContent.OpenElement(19, "h4");
                    if (!string.IsNullOrEmpty(sessionClass))
                    {
                        itemContent.OpenElement(20, "i");
                        itemContent.AddAttribute(21, "class", "fa fa-desktop " + sessionClass);
                        itemContent.AddAttribute(22, "style", "padding: 0px 8px;");
                        itemContent.CloseElement();
                    }
                    itemContent.AddContent(23, agentInfo.UserName);
                    itemContent.AddContent(24, " - ");
                    itemContent.AddContent(25, agentInfo.UserEmail);
                    itemContent.CloseElement();
                }));
                comboContent.AddAttribute(26, "ValueTemplate", (RenderFragment<SupportAgentView>)(agentInfo => valueContent =>
                {
                    string sessionClass = AgentSessions.Any(item => item.UserId == agentInfo.UserId) ? "green" : "red";
                    valueContent.OpenElement(27, "sp");
                    if (!string.IsNullOrEmpty(sessionClass))
                    {
                        valueContent.OpenElement(28, "i");
                        valueContent.AddAttribute(29, "class", "fa fa-desktop " + sessionClass);
                        valueContent.AddAttribute(30, "style", "padding: 3px 8px;");
                        valueContent.CloseElement();
                    }
                    valueContent.AddContent(31, agentInfo.UserName);
                    valueContent.CloseElement();
                }));
                comboContent.CloseComponent();

                // Maps the list text to UserName and the value to UserId, which is what
                // EmployeeIdValue and the session lookup compare against.
                comboContent.OpenComponent<ComboBoxFieldSettings>(33);
                comboContent.AddAttribute(34, "Text", "UserName");
                comboContent.AddAttribute(35, "Value", "UserId");
                comboContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(36, component => ComboBox = (SfComboBox<int?, SupportAgentView>)component);
            builder.CloseComponent();
            // The .red and .green rules colour the desktop icons. This style tag carries no
            // scoping marker, so its rules apply to the whole page.
            builder.AddMarkupContent(38, "<style>\n    .red {\n        color: red;\n    }\n\n    .green {\n        color: green;\n    }\n\n    .e-dropdownbase .e-list-item\n    {\n        text-indent: 2px !important;\n        padding: 9px 0;\n    }\n</style>");
        }

        protected override async Task OnInitializedAsync()
        {
            // Until this fetch finishes the list is empty, so every icon renders red. The hub
            // handler is attached only after the fetch completes.
            AgentSessions = await CrmAgentService.GetAgentSessions();
            CrmAgentHubService.NewSessionReceived += OnNewSessionReceived;

        }

        /// <summary>
        /// Ignores State and fetches the whole session list again, then requests a re-render so the
        /// icon colours update.
        /// </summary>
        public async void OnNewSessionReceived(bool State)
        {
            try
            {
                AgentSessions = await CrmAgentService.GetAgentSessions();
                StateHasChanged();
            }
            catch (Exception)
            {
                // Keep the previously loaded sessions; the next hub event reloads them.
            }
        }

        public void Dispose()
        {
            // Removes the handler added in OnInitializedAsync so the hub service stops calling
            // into this component after disposal.
            CrmAgentHubService.NewSessionReceived -= OnNewSessionReceived;
        }
        /// <summary>
        /// The order is fixed: the id goes to EmployeeIdValueChanged first, then the item is looked
        /// up among the combo box's items. A null value, or an id with no loaded item, ends in
        /// OnEmployeeSelected(false) and EmployeeChosen is not raised.
        /// </summary>
        public async Task valueChanged(int? value)
        {
            EmployeeIdValue = value;
            await EmployeeIdValueChanged.InvokeAsync(EmployeeIdValue);
            var items = await ComboBox.GetItemsAsync();
            var employee = items.FirstOrDefault(S => S.UserId == value);
            if (employee != null)
            {
                await OnEmployeeSelected.InvokeAsync(true);
                await EmployeeChosen.InvokeAsync(employee);
            }
            else
                await OnEmployeeSelected.InvokeAsync(false);

        }
    }
}
