/*
 * Wraps a filterable combo box that loads active suppliers from the server and adds a view icon
 * and an add-supplier dialog around it. Picking a supplier in the combo box, or saving a new one
 * in the dialog, both go through valueChanged. It updates the bound id, tells the parent, reloads
 * the list and raises selection callbacks with the matching row. The add button in the
 * empty-results template shows only once the screen permissions loaded in OnInitializedAsync
 * contain an "ADD" key. The component references captured during rendering are what valueChanged
 * and the eye icon call into later.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.Pages;

namespace EldeLin.Blazor.Shared.Components;

public class SearchSuppliers : ComponentBase
{
	[Inject]
	public IAuthService authService { get; set; }

	[Inject]
	public SharedAuthService SharedAuthService { get; set; }

	[Inject]
	public LanguageHelper _languageHelper { get; set; }

	[Parameter]
	public bool IsEditing { get; set; } = true;

	[Parameter]
	public byte CallerId { get; set; } = 2;

	[Parameter]
	public bool AllowAdding { get; set; } = true;

	[Parameter]
	public int? SupplierIdValue { get; set; }

	[Parameter]
	public EventCallback<int?> SupplierIdValueChanged { get; set; }

	[Parameter]
	public EventCallback<bool> IsEditingChanged { get; set; }

	[Parameter]
	public EventCallback<bool> OnSupplierSelected { get; set; }

	[Parameter]
	public EventCallback<SupplierDTO> SupplierChosen { get; set; }

	/// <summary>
	/// Set by the reference capture after the first render, so valueChanged can call it only once
	/// the component has rendered.
	/// </summary>
	public SfComboBox<int?, SupplierDTO> ComboBox { get; set; }
	public AddSupplierDialog AddSupplierDialog { get; set; }
	public bool ShowAddtionDialog { get; set; }
	/// <summary>
	/// Starts empty, so until OnInitializedAsync fills it the no-records template shows no add
	/// button.
	/// </summary>
	public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();

	/// <summary>
	/// Sequence numbers are fixed literals so the renderer's diff can match frames between renders;
	/// changing them shifts how existing elements and components are reused.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "search-sup-container");

		builder.OpenComponent<SfComboBox<int?, SupplierDTO>>(2);
		builder.AddAttribute(3, "Value", SupplierIdValue);
		builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
		builder.AddAttribute(5, "Placeholder", _languageHelper.IsRTL ? "البحث عن الموردين بالاسم / الرمز" : "Search Suppliers By Name/Code");
		builder.AddAttribute(6, "AllowFiltering", true);
		builder.AddAttribute(7, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
		builder.AddAttribute(8, "Enabled", IsEditing);
		builder.AddAttribute(9, "ChildContent", (RenderFragment)(comboContent =>
		{
			comboContent.OpenComponent<SfDataManager>(10);
			comboContent.AddAttribute(11, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
			comboContent.AddAttribute(12, "ChildContent", (RenderFragment)(managerContent =>
			{
				managerContent.OpenComponent<CustomAdaptor<SupplierDTO>>(13);
				managerContent.AddAttribute(14, "ExtraParamsIncluded", true);
				// The URL is rebuilt on every render with the current selection, e.g.
				// SupplierIdValue 15 gives
				// "api/Helper/GetSuppliersList?IsActive=true&ChosenId=15".
				managerContent.AddAttribute(15, "Url", $"api/Helper/GetSuppliersList?IsActive=true&ChosenId={SupplierIdValue}");
				managerContent.CloseComponent();
			}));
			comboContent.CloseComponent();

			comboContent.OpenComponent<ComboBoxFieldSettings>(17);
			// These map to the SupplierDTO property names, so renaming SupplierName or Id on that
			// class breaks the display and value binding.
			comboContent.AddAttribute(18, "Text", "SupplierName");
			comboContent.AddAttribute(19, "Value", "Id");
			comboContent.CloseComponent();

			comboContent.OpenComponent<ComboBoxTemplates<SupplierDTO>>(21);
			comboContent.AddAttribute(22, "NoRecordsTemplate", (RenderFragment)(templateContent =>
			{
				// Both conditions must hold: the parent may disable adding, and the user's screen
				// permissions must include the "ADD" key.
				if (AllowAdding && Perms.ContainsKey("ADD"))
				{
					templateContent.OpenElement(23, "div");
					templateContent.AddAttribute(24, "class", "d-flex justify-content-center align-items-center flex-column");
					templateContent.OpenElement(25, "div");
					templateContent.AddContent(26, _languageHelper.IsRTL ? "لا يوجد مورد مطابق ، هل تريد إضافة المورد في القائمة؟" : "No matched Supplier, do you want to add the Supplier in list?");
					templateContent.CloseElement();

					templateContent.OpenComponent<MdButton>(28);
					templateContent.AddAttribute(29, "IconClass", "fa-solid fa-plus");
					templateContent.AddAttribute(30, "OnClick", EventCallback.Factory.Create(this, AddNewClicked));
					templateContent.AddAttribute(31, "ChildContent", (RenderFragment)(buttonContent =>
					{
						buttonContent.AddContent(32, _languageHelper.IsRTL ? "اضف جديد" : "ADD NEW");
					}));
					templateContent.CloseComponent();
					templateContent.CloseElement();
				}
			}));
			comboContent.CloseComponent();
		}));
		builder.AddComponentReferenceCapture(33, value => ComboBox = (SfComboBox<int?, SupplierDTO>)value);
		builder.CloseComponent();

		// The eye icon appears only when a supplier is selected, because its handler reads
		// SupplierIdValue.Value.
		if (SupplierIdValue.HasValue)
		{
			builder.OpenElement(34, "div");
			builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddSupplierDialog.Open(SupplierIdValue.Value, false)));
			builder.AddAttribute(36, "class", "icon_style");
			builder.AddMarkupContent(37, "<i class=\"fa-solid fa-eye\"></i>");
			builder.CloseElement();
		}
		builder.CloseElement();

		builder.OpenComponent<AddSupplierDialog>(39);
		builder.AddAttribute(40, "CallerId", (int)CallerId);
		builder.AddAttribute(41, "OnSave", EventCallback.Factory.Create<SupplierDto>(this, HandleNewSupplierAdded));
		// Visibility is two-way bound: AddNewClicked sets the flag to show the dialog, and the
		// dialog reports closing through VisibleChanged.
		builder.AddAttribute(42, "Visible", ShowAddtionDialog);
		builder.AddAttribute(43, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible => ShowAddtionDialog = visible));
		builder.AddComponentReferenceCapture(44, value => AddSupplierDialog = (AddSupplierDialog)value);
		builder.CloseComponent();

		builder.AddMarkupContent(46, "<style>\n\t.search-sup-container {\n\t\tdisplay: flex;\n\t\twidth: 100%;\n\t\talign-items: center;\n\t\tgap:10px;\n\t}\n\n\t.icon_style {\n\t\tcursor: pointer;\n\t\tcolor: #2699FB;\n\t\tfont-size: 1.8rem;\n\t}\n</style>");
	}

	protected override async Task OnInitializedAsync()
	{
		Perms = await authService.GetUserScreenPerms("PSUP");
	}

	/// <summary>
	/// Called by the combo box and by HandleNewSupplierAdded. The parent is notified of the new id
	/// before the list is refreshed. The refresh matters for a supplier that was just added, which
	/// would otherwise be missing from the cached items. Clearing the selection passes null. No
	/// row's int Id equals null, so OnSupplierSelected receives false and SupplierChosen is not
	/// raised.
	/// </summary>
	public async Task valueChanged(int? value)
    {
        SupplierIdValue = value;
        await SupplierIdValueChanged.InvokeAsync(SupplierIdValue);
        await this.ComboBox.RefreshDataAsync();
        IEnumerable<SupplierDTO>? Suppliers = await ComboBox.GetItemsAsync();
        // A null item list ends the method without raising either selection callback.
        if (Suppliers == null) return;
        SupplierDTO supplier = Suppliers.FirstOrDefault(S => S.Id == value);
        if (supplier != null)
        {
            await OnSupplierSelected.InvokeAsync(true);
            await SupplierChosen.InvokeAsync(supplier);
        }
        else
        {
            await OnSupplierSelected.InvokeAsync(false);
        }
    }

	public void AddNewClicked()
	{
		ShowAddtionDialog = true;
	}

	/// <summary>
	/// Receives the dialog's SupplierDto type, not the nested SupplierDTO. It reuses the normal
	/// selection path, so the parent sees the new id and the refreshed list includes the new row.
	/// </summary>
	public async Task HandleNewSupplierAdded(SupplierDto supplierDTO)
	{
		await valueChanged(supplierDTO.Id);
	}

	/// <summary>
	/// Row shape the custom adaptor binds the combo box to; only Id and SupplierName are used by
	/// the field settings here, and the whole row is handed to SupplierChosen.
	/// </summary>
	public class SupplierDTO
	{
		public int Id { get; set; }

		public string SupplierName { get; set; } = string.Empty;

		public string SupplierCode { get; set; } = string.Empty;

		public string? Address { get; set; }

		public string? Mobile { get; set; }

		public string? Phone { get; set; }

		public string? Email { get; set; }

		public string? WebSite { get; set; }

		public byte CurrencyId { get; set; }

		public string CurrencyName { get; set; } = string.Empty;

		public decimal CurrencyRate { get; set; }

		public byte DecimalPlaces { get; set; }

		public byte CompanyId { get; set; }

		public bool? IsIndividual { get; set; }

		public string PaymentTemplateName { get; set; } = string.Empty;

		public byte DefaultTax { get; set; }

		public virtual ICollection<PaymentTermView> PaymentTerms { get; set; }
	}
}
