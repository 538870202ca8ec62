/*
 * Asset picker built on a Syncfusion combo box that filters and virtualizes its list, drawing
 * items through a data manager in custom-adaptor mode with a nested CustomAdaptor pointed at
 * api/FixedAssets/V2. It supports two-way binding through AssetId and AssetIdChanged, and also
 * hands the parent the whole selected VoucherAsset through AssetChosen. A selection enters
 * valueChanged, which updates and reports the id first, then searches the combo's loaded items for
 * the full record. That search uses the reference captured during rendering, so it works only
 * after the combo has been rendered.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class SearchAssets : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<SfComboBox<int?, VoucherAsset>>(0);
            __builder.AddAttribute(1, "ID", "ProductId");
            __builder.AddAttribute(2, "Autofill", true);
            // The English placeholder is used unless the language helper reports a right-to-left
            // language, which switches it to Arabic text.
            __builder.AddAttribute(3, "Placeholder", !_languageHelper.IsRTL ? "Search Assets" : "البحث عن الأصل");
            __builder.AddAttribute(4, "AllowFiltering", true);
            __builder.AddAttribute(5, "EnableVirtualization", true);
            __builder.AddAttribute(6, "Value", AssetId);
            // Selection is routed through valueChanged rather than straight to AssetIdChanged so
            // that the component can also raise AssetChosen.
            __builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            __builder.AddAttribute(8, "Query", Query);
            __builder.AddAttribute(9, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(10);
                // In custom-adaptor mode the data manager leaves data reading to the nested
                // adaptor component, which is given the URL below.
                __builder2.AddAttribute(11, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
                __builder2.AddAttribute(12, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<CustomAdaptor<VoucherAsset>>(13);
                    __builder3.AddAttribute(14, "Url", "api/FixedAssets/V2");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(15, "\n    ");
                // Items show their AssetName text and are keyed by Id, and that Id is what the
                // int? Value is compared against.
                __builder2.OpenComponent<ComboBoxFieldSettings>(16);
                __builder2.AddAttribute(17, "Text", "AssetName");
                __builder2.AddAttribute(18, "Value", "Id");
                __builder2.CloseComponent();
            }));
            // Stores the live combo instance so that valueChanged can call GetItemsAsync on it.
            __builder.AddComponentReferenceCapture(19, value => ComboBox = (SfComboBox<int?, VoucherAsset>)value);
            __builder.CloseComponent();
        }

        public SfComboBox<int?, VoucherAsset> ComboBox { get; set; }
        /// <summary>
        /// Example: picking the asset with Id 7 sets AssetId to 7, sends 7 to AssetIdChanged, then
        /// raises AssetChosen with the loaded item whose Id is 7; if the value is cleared to null
        /// or no loaded item matches, AssetChosen is not raised.
        /// </summary>
        public async Task valueChanged(int? value)
        {
            AssetId = value;
            await AssetIdChanged.InvokeAsync(AssetId);
            var selectItem = (await ComboBox.GetItemsAsync())
                .FirstOrDefault(S => S.Id == value);
            if (selectItem != null)
                await AssetChosen.InvokeAsync(selectItem);
        }
        /// <summary>
        /// Each request asks for at most 20 items plus the total count, which virtual scrolling
        /// uses to size the list.
        /// </summary>
        public Syncfusion.Blazor.Data.Query Query = new Syncfusion.Blazor.Data.Query()
            .Select(new List<string>() { "SupplierName" })
            .Take(20)
            .RequiresCount();


        [Parameter]
        public int? AssetId { get; set; }
        [Parameter]
        public EventCallback<int?> AssetIdChanged { get; set; }

        [Parameter]
        public EventCallback<VoucherAsset> AssetChosen { get; set; }

        [Inject] public LanguageHelper _languageHelper { get; set; }
    }
}
