/*
 * Shows one product attribute as a labelled grid item that holds a filterable combo box of that
 * attribute's variants, loaded from a web API keyed by AttributeId. Picking a variant sends its id
 * through VariantIdChanged and the whole item through OnVariantSelect. Clearing the box resets the
 * id and reloads the list. Text typed while filtering is kept, so that when nothing matches, the
 * no-records panel can create that text as a new variant through the attributes service and then
 * select it. Refreshing and hiding the popup rely on the combo box reference that the render tree
 * captures.
 */
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Components.ProductComponents;

public class AttributeVariantsComponent : ComponentBase
{
    [Inject]
    public LanguageHelper languageHelper { get; set; }

    [Inject]
    public IProductAttributesService PAService { get; set; }


    [Parameter]
    public short VariantId { get; set; }
    [Parameter]
    public EventCallback<short> VariantIdChanged { get; set; }

    [Parameter]
    public EventCallback<ProductAttributeVariantsDto> OnVariantSelect { get; set; }

    [Parameter]
    public EventCallback<ProductAttributeVariantsDto> VariantCreated { get; set; }

    [Parameter]
    public byte AttributeId { get; set; }

    [Parameter]
    public string AttributeName { get; set; } = string.Empty;

    /// <summary>
    /// The initial instance is a placeholder object; the rendered combo box replaces it only when
    /// the reference capture in BuildRenderTree runs on first render.
    /// </summary>
    public SfComboBox<short, ProductAttributeVariantsDto?> VariantsComboBox = new();

    /// <summary>
    /// Holds the most recent filter text rather than the combo box value; NewVariant uses it as the
    /// new variant's name.
    /// </summary>
    public string CustomVariant { get; set; } = string.Empty;
    /// <summary>
    /// Shown in red inside the no-records panel; NewVariant sets it on empty input and clears it on
    /// a non-empty attempt.
    /// </summary>
    public string ErrorMsg { get; set; } = string.Empty;

    /// <summary>
    /// The tree is built by hand, so each sequence number must stay fixed and unique for its
    /// position, or Blazor's diffing will mismatch elements between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridItem>(0);
        builder.AddAttribute(1, "NameTemplate", (RenderFragment)(nameBuilder =>
        {
            nameBuilder.AddContent(2, AttributeName);
        }));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<SfComboBox<short, ProductAttributeVariantsDto?>>(4);
            contentBuilder.AddAttribute(5, "Value", VariantId);
            contentBuilder.AddAttribute(6, "Placeholder", AttributeName);
            contentBuilder.AddAttribute(7, "AllowFiltering", true);
            contentBuilder.AddAttribute(8, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            contentBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(comboBuilder =>
            {
                comboBuilder.OpenComponent<SfDataManager>(10);
                // The URL embeds AttributeId, so each attribute's combo box queries only its own
                // variants.
                comboBuilder.AddAttribute(11, "Url", $"api/ProductAttributes/VariantsDropDown/{AttributeId}");
                comboBuilder.AddAttribute(12, "Adaptor", Adaptors.WebApiAdaptor);
                comboBuilder.CloseComponent();

                comboBuilder.OpenComponent<ComboBoxFieldSettings>(14);
                // Items display VariantName and bind Id, which matches the combo box's short value
                // type.
                comboBuilder.AddAttribute(15, "Text", "VariantName");
                comboBuilder.AddAttribute(16, "Value", "Id");
                comboBuilder.CloseComponent();

                comboBuilder.OpenComponent<ComboBoxEvents<short, ProductAttributeVariantsDto?>>(18);
                comboBuilder.AddAttribute(19, "ValueChange",
                    EventCallback.Factory.Create<ChangeEventArgs<short, ProductAttributeVariantsDto?>>(this, VariantSelected));
                comboBuilder.AddAttribute(20, "Filtering",
                    EventCallback.Factory.Create<FilteringEventArgs>(this, args =>
                    {
                        // Every filter keystroke overwrites the text, so it always holds what is
                        // currently typed.
                        CustomVariant = args.Text;
                    }));
                comboBuilder.CloseComponent();

                comboBuilder.OpenComponent<ComboBoxTemplates<ProductAttributeVariantsDto?>>(22);
                // Appears only when filtering matches no variant, and offers to add the typed text
                // as a new one.
                comboBuilder.AddAttribute(23, "NoRecordsTemplate", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenElement(24, "div");
                    templateBuilder.AddAttribute(25, "class", "d-flex justify-content-center align-items-center flex-column");
                    templateBuilder.OpenElement(26, "b");
                    templateBuilder.AddAttribute(27, "style", "color:red;");
                    templateBuilder.AddContent(28, ErrorMsg);
                    templateBuilder.CloseElement();

                    templateBuilder.OpenComponent<MdButton>(30);
                    templateBuilder.AddAttribute(31, "IconClass", "fa-solid fa-plus");
                    templateBuilder.AddAttribute(32, "OnClick", EventCallback.Factory.Create(this, NewVariant));
                    templateBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(34, TranslateTxt("Add as a New Variant?"));
                    }));
                    templateBuilder.CloseComponent();
                    templateBuilder.CloseElement();
                }));
                comboBuilder.CloseComponent();
            }));
            contentBuilder.AddComponentReferenceCapture(35, value =>
            {
                VariantsComboBox = (SfComboBox<short, ProductAttributeVariantsDto?>)value;
            });
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// A nonzero value selects the picked item. A value of 0, the short default that a cleared box
    /// yields, resets the bound id to 0, tells the parent, and reloads the list.
    /// </summary>
    public async void VariantSelected(ChangeEventArgs<short, ProductAttributeVariantsDto?> args)
    {
        if (args.Value != 0)
        {
            VariantChanged(args.ItemData);
        }
        else
        {
            VariantId = args.Value;
            await VariantIdChanged.InvokeAsync(VariantId);
            await VariantsComboBox.RefreshDataAsync();
        }
    }

    public async Task NewVariant()
    {
        // With no filter text, the method shows the error and returns without calling the service.
        if (string.IsNullOrEmpty(CustomVariant))
        {
            ErrorMsg = TranslateTxt("Cannot Create Empty Variant");
            return;
        }
        else
        {
            ErrorMsg = string.Empty;
        }

        var newAttr = new ProductAttributeVariantsDto
        {
            ProductAttributeId = AttributeId,
            VariantName = CustomVariant
        };

        var createdVariant = await PAService.CreateAttributeVariants(newAttr);

        // The list is refreshed so the created variant appears, and the popup is closed before
        // that variant is selected.
        await VariantsComboBox.RefreshDataAsync();
        await VariantsComboBox.HidePopupAsync();

        VariantChanged(createdVariant);


    }

    /// <summary>
    /// The id is published before OnVariantSelect fires, so the bound VariantId is already updated
    /// when the parent handles the selection.
    /// </summary>
    public async void VariantChanged(ProductAttributeVariantsDto? args)
    {
        VariantId = args.Id;

        await VariantIdChanged.InvokeAsync(VariantId);
        await OnVariantSelect.InvokeAsync(args);

    }


    /// <summary>
    /// Builds the lookup table on every call. When the language code is "ar" in any letter case, it
    /// returns the Arabic entry, and a key missing from the table yields null; any other language
    /// returns the key unchanged.
    /// </summary>
    public string TranslateTxt(string key)
    {

        Dictionary<string, string> tr = new()
        {
            { "Save","حفظ" },
            { "Discard","إالغاء"},
            { "Add as a New Variant?","إضافة كصفة جديدة؟"},
            { "Cannot Create Empty Variant","ادخل اسما للفئة"}

        };
        if (languageHelper.LangCode.ToLower() == "ar")
        {
            return tr.GetValueOrDefault(key);
        }

        return key;

    }

}
