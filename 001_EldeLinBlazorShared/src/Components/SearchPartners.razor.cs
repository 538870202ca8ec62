/*
 * Renders a searchable partner picker whose two-way bound PartnerId drives a combo box that loads
 * partner records from an API through a custom data adaptor. When the user picks a value,
 * valueChanged pushes the id back to the parent and looks the partner up among the combo box items
 * to report whether a full record was found. If a search finds nothing, the no-records template
 * offers an add button that either hands off to the parent or opens SwitchPartnerType, whose
 * employee choice comes back through EmployeeSelected. The combo box reference captured during
 * rendering must exist before valueChanged can query its items.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Domain.Entities;

namespace EldeLin.Blazor.Shared.Components;
public class SearchPartners : ComponentBase
{
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Parameter] public EventCallback OnAddPartnerClicked { get; set; }
    [Parameter] public byte? PartnerTypeId { get; set; } = null;
    [Parameter] public int? PartnerId { get; set; }
    [Parameter] public EventCallback<int?> PartnerIdChanged { get; set; }
    [Parameter] public EventCallback<Partner> ChosenPartner { get; set; }
    [Parameter] public EventCallback<bool> OnPartnerSelected { get; set; }
    [Parameter] public string Id { get; set; } = "PartnerName";
    [Parameter] public bool IsEditing { get; set; } = true;
    [CascadingParameter] public string LangCode { get; set; } = string.Empty;
    public bool ShowPartnerSelection { get; set; }
    /// <summary>
    /// OnParametersSet resets this on every parameter update, so a value assigned here or elsewhere
    /// does not survive the next parameter change.
    /// </summary>
    public string AdaptorUrl { get; set; } = "api/Partner?IsActive=true";
    public SfComboBox<int?, Partner> ComboBox { get; set; } = new();
    /// <summary>
    /// Appended to AdaptorUrl when rendering: with PartnerTypeId 3 it yields
    /// "&amp;PartnerTypeId=3", and with null it adds nothing.
    /// </summary>
    public string PartnerTypeQuery => PartnerTypeId is not null ? $"&PartnerTypeId={PartnerTypeId}" : "";
    /// <summary>
    /// Asks the data source for only the PartnerName column, at most 20 rows per request, together
    /// with a total count.
    /// </summary>
    public Query Query = new Query().Select(new List<string>() { "PartnerName" }).Take(20).RequiresCount();
    protected override void OnParametersSet()
    {
        // Read-only mode drops the IsActive=true filter, so a stored partner can still be loaded
        // if it is inactive. With PartnerTypeId 3, editing gives
        // "api/Partner?IsActive=true&PartnerTypeId=3" and read-only gives
        // "api/Partner?&PartnerTypeId=3".
        if (!IsEditing)
        {
            AdaptorUrl = $"api/Partner?";
        }
        else
        {
            AdaptorUrl = "api/Partner?IsActive=true";
        }
    }
    public async Task valueChanged(int? value)
    {
        PartnerId = value;
        await PartnerIdChanged.InvokeAsync(PartnerId);
        // Looks the chosen id up in the combo box's items. A cleared value (null), or an id not
        // among them, raises OnPartnerSelected(false) and does not raise ChosenPartner.
        var data = await ComboBox.GetItemsAsync();
        Partner partner = data.FirstOrDefault(S => S.Id == value);
        if (partner != null)
        {
            await OnPartnerSelected.InvokeAsync(true);
            await ChosenPartner.InvokeAsync(partner);
        }
        else
        {
            await OnPartnerSelected.InvokeAsync(false);
        }
    }
    public void AddNewClickHandler()
    {
        // With no parent handler, the component falls back to opening its own SwitchPartnerType
        // selection.
        if (OnAddPartnerClicked.HasDelegate)
        {
            OnAddPartnerClicked.InvokeAsync();
        }
        else
        {
            ShowPartnerSelection = true;
        }
    }
    public async void EmployeeSelected(EmployeeViewModel employee)
    {
        // The employee's Id is used directly as the partner id.
        PartnerId = employee.Id;
        // The combo box value changes here without going through valueChanged, so ChosenPartner is
        // not raised.
        await PartnerIdChanged.InvokeAsync(PartnerId);
        // Re-renders through InvokeAsync so the combo box receives the new PartnerId as its Value.
        await InvokeAsync(StateHasChanged);
    }
    public string GetPlaceHolder()
    {
        // Only a read-only picker with no partner shows the not-specified text. Otherwise the
        // search prompt is shown, in Arabic when the language helper reports right-to-left.
        if (IsEditing == false && PartnerId is null)
        {
            return _languageHelper.IsRTL ? "غير محدد" : "N/A"; ;
        }
        return _languageHelper.IsRTL ? "البحث عن الطرف بالأسم" : "Search partner By name";
    }
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so Blazor's diffing can match frames between
        // renders. Keep them unique and unchanged when editing this tree.
        builder.OpenComponent<SfComboBox<int?, Partner>>(0);
        builder.AddAttribute(1, "ID", Id);
        builder.AddAttribute(2, "Enabled", IsEditing);
        builder.AddAttribute(3, "Placeholder", GetPlaceHolder());
        builder.AddAttribute(4, "AllowFiltering", true);
        builder.AddAttribute(5, "EnableVirtualization", true);
        builder.AddAttribute(6, "Value", PartnerId);
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
        builder.AddAttribute(8, "Query", Query);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(comboContent =>
        {
            comboContent.OpenComponent<SfDataManager>(10);
            comboContent.AddAttribute(11, "Adaptor", Adaptors.CustomAdaptor);
            comboContent.AddAttribute(12, "ChildContent", (RenderFragment)(managerContent =>
            {
                managerContent.OpenComponent<CustomAdaptor<Partner>>(13);
                // The URL is rebuilt on each render, so changes to IsEditing or PartnerTypeId
                // reach the adaptor on the next render.
                managerContent.AddAttribute(14, "Url", AdaptorUrl + PartnerTypeQuery);
                managerContent.AddAttribute(15, "ExtraParamsIncluded", true);
                managerContent.CloseComponent();
            }));
            comboContent.CloseComponent();
            comboContent.AddMarkupContent(16, "\n\t\t");
            comboContent.OpenComponent<ComboBoxFieldSettings>(17);
            // Names the Partner properties shown as text and stored as the value. "PartnerName"
            // must match the column that Query selects.
            comboContent.AddAttribute(18, "Text", "PartnerName");
            comboContent.AddAttribute(19, "Value", "Id");
            comboContent.CloseComponent();
            comboContent.AddMarkupContent(20, "\n\t\t");
            comboContent.OpenComponent<ComboBoxTemplates<Partner>>(21);
            comboContent.AddAttribute(22, "NoRecordsTemplate", (RenderFragment)(noRecords =>
            {
                noRecords.OpenElement(23, "div");
                noRecords.AddAttribute(24, "class", "d-flex justify-content-center align-items-center flex-column");
                noRecords.OpenElement(25, "div");
                noRecords.AddContent(26, _languageHelper.IsRTL ? "لا يوجد شريك مطابق، هل تريد إضافة الشريك إلى القائمة؟" : "No matched Partner, do you want to add the partner in list?");
                noRecords.CloseElement();
                noRecords.AddMarkupContent(27, "\n\t\t\t\t");
                noRecords.OpenComponent<MdButton>(28);
                // The button runs AddNewClickHandler, which decides whether the parent or
                // SwitchPartnerType handles adding a partner.
                noRecords.AddAttribute(29, "OnClick", EventCallback.Factory.Create(this, AddNewClickHandler));
                noRecords.AddAttribute(30, "IconClass", "fa-solid fa-plus");
                noRecords.AddAttribute(31, "ChildContent", (RenderFragment)(buttonContent =>
                {
                    buttonContent.AddContent(32, _languageHelper.IsRTL ? "إضافة جديد" : "ADD NEW");
                }));
                noRecords.CloseComponent();
                noRecords.CloseElement();
            }));
            comboContent.CloseComponent();
        }));
        // Replaces the placeholder instance from the field initializer with the rendered combo
        // box, which valueChanged queries.
        builder.AddComponentReferenceCapture(33, reference => ComboBox = (SfComboBox<int?, Partner>)reference);
        builder.CloseComponent();
        builder.AddMarkupContent(34, "\n\n");
        builder.OpenComponent<SwitchPartnerType>(35);
        builder.AddAttribute(36, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeSelected));
        builder.AddAttribute(37, "SwitchToPartnerType", (int?)PartnerTypeId);
        builder.AddAttribute(38, "ShowPartnerSelection", ShowPartnerSelection);
        // Updates ShowPartnerSelection when SwitchPartnerType opens or closes its selection,
        // completing the two-way binding.
        builder.AddAttribute(39, "ShowPartnerSelectionChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { ShowPartnerSelection = value; }));
        builder.CloseComponent();
    }
}
