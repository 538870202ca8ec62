/*
 * Renders a modal dialog where the user picks an employee from a search box, sees that employee's
 * code, name, email and phone as read-only fields, and saves the employee under the partner type
 * in SwitchToPartnerType. Dialog visibility is a two-way bound parameter: its setter raises
 * ShowPartnerSelectionChanged whenever the value changes, so the parent stays in step. A search
 * selection runs EmployeeSelected, which loads the employee and reveals the Save button. AddProRef
 * then writes the partner type through the employee service, raises EmployeeChosen and closes the
 * dialog. Labels come from a dictionary loaded once in OnInitializedAsync.
 */
using BlazorInputFile;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Components
{
    public class SwitchPartnerType: ComponentBase
    {
        /// <summary>
        /// Defaults apply when the parent passes nothing; the search box's change callback also
        /// writes EmployeeId back.
        /// </summary>
        [Parameter] public int? EmployeeId { get; set; } = 2583;
        /// <summary>
        /// Chooses the dialog header and the partner type that AddProRef saves; AddProRef falls
        /// back to 3 when this is null.
        /// </summary>
        [Parameter] public int? SwitchToPartnerType { get; set; } = 3;

        [Inject] public LanguageHelper _languageHelper { get; set; }
		[Inject] public IDictionaryService _DictionaryService { get; set; }
		/// <summary>
		/// Maps label keys to display text and starts empty until OnInitializedAsync replaces it;
		/// GetValueOrDefault yields null for keys it lacks.
		/// </summary>
		public Dictionary<string, string> OPDictionary { get; set; } = new Dictionary<string, string>();
		[Inject] public IEmployeeService EmployeeService{ get; set; }
		[Inject] public IToastService ToastService { get; set; }
		[Parameter] public EventCallback<EmployeeViewModel> EmployeeChosen { get; set; }
		/// <summary>
		/// Holds the employee from the last successful lookup; the info block renders only while
		/// this is non-null, and Discard and AddProRef clear it.
		/// </summary>
		public EmployeeViewModel employeeView { get; set; }
        /// <summary>
        /// Set true only together with employeeView, and cleared alongside it, so the Save button
        /// appears only once an employee is loaded.
        /// </summary>
        private bool ShowAddButtom { get; set; } 

        private bool IsRender { get; set; }
        /// <summary>
        /// Picks the right-to-left text when the language helper reports RTL and the English text
        /// otherwise; the next two properties follow the same pattern.
        /// </summary>
        private string EmployeeString
        {
            get
            {
                string _employeeString = string.Empty;
                if (_languageHelper.IsRTL)
                    _employeeString = "اختر الموظف";

                else
                    _employeeString = "Select Employee";
                return _employeeString;
            }
        }
        private string PurchasesRepresentativesString
        {
            get
            {
                string _PurchasesRepresentativesString = string.Empty;
                if (_languageHelper.IsRTL)
                    _PurchasesRepresentativesString = "ممثلو المشتريات";

                else
                    _PurchasesRepresentativesString = "Purchases Representatives";
                return _PurchasesRepresentativesString;
            }
        }

        private string SalesRepresentativesString
        {
            get
            {
                string         _SalesRepresentativesString = string.Empty;
                if (_languageHelper.IsRTL)
                    _SalesRepresentativesString = "مندوب المبيعات";

                else
                    _SalesRepresentativesString = "Sales Representatives";
                return _SalesRepresentativesString;
            }
        }

        /// <summary>
        /// A null SwitchToPartnerType fails every comparison and falls through to the employee
        /// header. For example, 2 gives the employee header, 4 the purchases header, 5 the sales
        /// header, and 7 the employee header again.
        /// </summary>
        private string HeaderString
        {
            get
            {
                if (SwitchToPartnerType <= 3)
                    return EmployeeString;
                if (SwitchToPartnerType == 4)
                    return PurchasesRepresentativesString;
                if (SwitchToPartnerType == 5)
                    return SalesRepresentativesString;
                return EmployeeString;
            }
        }

        /// <summary>
        /// Visible and VisibleChanged bind the dialog to ShowPartnerSelection, so closing it with
        /// the close icon runs the setter and notifies the parent. Sequence numbers are fixed
        /// constants so the renderer can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "IsModal", true);
            builder.AddAttribute(2, "ShowCloseIcon", true);
            builder.AddAttribute(3, "Width", "600px");
            builder.AddAttribute(4, "Visible", ShowPartnerSelection);
            builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowPartnerSelection = value));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(7);
                dialog.AddAttribute(8, "Header", (RenderFragment)(header => header.AddContent(9, HeaderString)));
                // BuildContent gets its own builder frame as a render fragment, so its sequence
                // numbers start again at 0.
                dialog.AddAttribute(10, "Content", (RenderFragment)BuildContent);
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
            // The style block is emitted after the dialog and defines the info-heading class used
            // for the employee heading.
            builder.AddMarkupContent(11, "<style>\n    .info-heading {\n        background: deepskyblue;\n        font-weight: bold !important;\n        color: white;\n        text-align: center;\n        padding: 0.6rem;\n        border-radius: 6px;\n        cursor: default;\n    }\n</style>");
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-3");

            builder.OpenComponent<SearchEmployee>(2);
            // EmployeeSelected reads EmployeeId, which the two-way binding on the next two
            // attributes keeps updated from the search box.
            builder.AddAttribute(3, "OnEmployeeSelected", EventCallback.Factory.Create<bool>(this, EmployeeSelected));
            builder.AddAttribute(4, "EmployeeIdValue", EmployeeId);
            builder.AddAttribute(5, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => EmployeeId = value));
            builder.CloseComponent();

            if (employeeView != null)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "d-flex flex-column gap-4");
                builder.AddAttribute(8, "style", "margin: 2rem; ");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "d-flex flex-column gap-4 justify-content-center flex-grow-1 info-heading");
                builder.OpenElement(11, "h3");
                builder.AddContent(12, OPDictionary.GetValueOrDefault("Employee Information"));
                builder.CloseElement();
                builder.CloseElement();

                // Each field gets its own outer sequence; AddInfoField wraps it in a region, so
                // the inner numbers can repeat across the four calls.
                AddInfoField(builder, 13, "Employee Code", employeeView.EmployeeCode, value => employeeView.EmployeeCode = value, () => employeeView.EmployeeCode);
                AddInfoField(builder, 14, "Employee Name", employeeView.EmployeeName, value => employeeView.EmployeeName = value, () => employeeView.EmployeeName);
                AddInfoField(builder, 15, "Employee Email", employeeView.Email, value => employeeView.Email = value, () => employeeView.Email);
                AddInfoField(builder, 16, "Employee Phone", employeeView.Phone, value => employeeView.Phone = value, () => employeeView.Phone);

                builder.CloseElement();
            }

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-flex flex-row justify-content-end gap-3");

            builder.OpenComponent<MdButton>(19);
            builder.AddAttribute(20, "OnClick", EventCallback.Factory.Create(this, Discard));
            builder.AddAttribute(21, "Color", MdButton.Colors.White);
            builder.AddAttribute(22, "IconClass", " fa-solid fa-times");
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddContent(24, OPDictionary.GetValueOrDefault("Cancel"))));
            builder.CloseComponent();

            // Save is drawn only after a lookup succeeds, so AddProRef runs with employeeView
            // already loaded.
            if (ShowAddButtom)
            {
                builder.OpenComponent<MdButton>(25);
                builder.AddAttribute(26, "OnClick", EventCallback.Factory.Create(this, AddProRef));
                builder.AddAttribute(27, "Color", MdButton.Colors.Green);
                builder.AddAttribute(28, "IconClass", " fa-solid fa-save");
                builder.AddAttribute(29, "ChildContent", (RenderFragment)(content => content.AddContent(30, OPDictionary.GetValueOrDefault("Save"))));
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds a disabled, outlined text box whose floating placeholder is the translated label.
        /// The region opened at the given sequence scopes the inner numbers 0 to 8, so every call
        /// can reuse them without clashing. Value, ValueChanged and ValueExpression form the usual
        /// binding triple for the Syncfusion input.
        /// </summary>
        private void AddInfoField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            builder.AddAttribute(1, "Enabled", false);
            builder.AddAttribute(2, "CssClass", "e-outline");
            builder.AddAttribute(3, "maxlength", "100");
            builder.AddAttribute(4, "Placeholder", OPDictionary.GetValueOrDefault(label));
            builder.AddAttribute(5, "FloatLabelType", FloatLabelType.Auto);
            builder.AddAttribute(6, "Value", value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddAttribute(8, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

		protected override async Task OnInitializedAsync()
		{
			// Until this await completes, every label looked up from OPDictionary comes back
			// missing.
			OPDictionary = await _DictionaryService.GetDictionary(3393);
			IsRender = true;
		}
        private bool _ShowPartnerSelection;
        /// <summary>
        /// The setter notifies the parent only on an actual change, so assigning true twice raises
        /// ShowPartnerSelectionChanged once.
        /// </summary>
        [Parameter]
        public bool ShowPartnerSelection
        {
            get
            {
                return _ShowPartnerSelection;
            }
            set
            {
                if (_ShowPartnerSelection != value)
                {
                    _ShowPartnerSelection = value;
                    ShowPartnerSelectionChanged.InvokeAsync(value);
                }
            }
        }

        [Parameter]
        public EventCallback<bool> ShowPartnerSelectionChanged { get; set; }

        /// <summary>
        /// Clears the previous result first, so a null id or an empty lookup leaves nothing shown
        /// instead of the old employee. After the awaited call, the component re-renders through
        /// InvokeAsync(StateHasChanged).
        /// </summary>
        public async void EmployeeSelected(bool arg)
        {
            employeeView = null;
            ShowAddButtom = false;
            if (EmployeeId != null)
            {
                var _employeeView = await EmployeeService.GetEmployee(EmployeeId.Value);
                // A null result leaves no employee shown and no Save button.
                if (_employeeView != null)
                {
                    employeeView = _employeeView;
                    ShowAddButtom = true;
                }

            }
            await InvokeAsync(StateHasChanged);

		}
		/// <summary>
		/// Opening goes through the property setter, so the parent is notified before the re-render
		/// is requested.
		/// </summary>
		public async Task OpenDialog()
		{
			ShowPartnerSelection = true;
			StateHasChanged();
		}

        /// <summary>
        /// Resets the selection and hides the dialog; hiding through the setter also notifies the
        /// parent.
        /// </summary>
        public void Discard()
        {
            employeeView = null;
            ShowAddButtom = false;
            ShowPartnerSelection = false;

        }
        /// <summary>
        /// Steps run in this order: set the partner type, persist it, show a toast, hand the model
        /// to EmployeeChosen, then close and clear.
        /// </summary>
        public async Task AddProRef()
        {
            // For example, a SwitchToPartnerType of 5 stores byte 5, and null stores 3.
            employeeView.PartnerTypeId = (byte)SwitchToPartnerType.GetValueOrDefault(3);
            await EmployeeService.UpdateEmolpyee(employeeView);
            ToastService.ShowSuccess(OPDictionary.GetValueOrDefault("Representative was added successfully."));
            ShowAddButtom = false;
            if (EmployeeChosen.HasDelegate)
            {
                await EmployeeChosen.InvokeAsync(employeeView);
            }
            // The view is closed and cleared only after EmployeeChosen has run, so the handler
            // still receives the populated view model.
            ShowPartnerSelection = false;
            employeeView = null;
            await InvokeAsync(StateHasChanged);

        }

    }
}
