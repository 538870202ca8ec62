/*
 * Expense-product picker on a Syncfusion combo box that virtualizes and filters items. Its items
 * come through a nested CustomAdaptor pointed at api/ExpenseProduct, and each item shows its
 * ProductName and is keyed by its Id. Two independent paths reach the parent. The combo's
 * ValueChanged goes through valueChanged to update ProductIdValue and raise ProductIdValueChanged.
 * Separately, the combo's OnValueSelect event passes the selected item's data straight to
 * ProductChosen, so no lookup among loaded items is needed.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class SearchExpenseProducts : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<SfComboBox<int?, ExpenseProduct>>(0);
            __builder.AddAttribute(1, "ID", "ProductId");
            __builder.AddAttribute(2, "Autofill", true);
            // Shows the English placeholder unless the injected helper reports a right-to-left
            // language.
            __builder.AddAttribute(3, "Placeholder", !_languageHelper.IsRTL ? "Search products" : "البحث عن الصنف");
            __builder.AddAttribute(4, "AllowFiltering", true);
            __builder.AddAttribute(5, "EnableVirtualization", true);
            __builder.AddAttribute(6, "Value", ProductIdValue);
            // Keeps ProductIdValue in step with the combo so that the parent's two-way binding
            // sees the new id.
            __builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            __builder.AddAttribute(8, "Query", Query);
            __builder.AddAttribute(9, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(10);
                // Custom-adaptor mode hands item loading to the nested
                // CustomAdaptor<ExpenseProduct> component, which is given the endpoint URL.
                __builder2.AddAttribute(11, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
                __builder2.AddAttribute(12, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<CustomAdaptor<ExpenseProduct>>(13);
                    __builder3.AddAttribute(14, "Url", "api/ExpenseProduct");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(15, "\n    ");
                __builder2.OpenComponent<ComboBoxFieldSettings>(16);
                __builder2.AddAttribute(17, "Text", "ProductName");
                __builder2.AddAttribute(18, "Value", "Id");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(19, "\n    ");
                __builder2.OpenComponent<ComboBoxEvents<int?, ExpenseProduct>>(20);
                // Fires when the user selects an item, and passes that item's ExpenseProduct data
                // on unchanged to ProductChosen.
                __builder2.AddAttribute(21, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ExpenseProduct>>(this, e => ProductChosen.InvokeAsync(e.ItemData)));
                __builder2.CloseComponent();
            }));
            // Keeps a reference to the rendered combo in ComboBox.
            __builder.AddComponentReferenceCapture(22, value => ComboBox = (SfComboBox<int?, ExpenseProduct>)value);
            __builder.CloseComponent();
        }

        public SfComboBox<int?, ExpenseProduct> ComboBox { get; set; }
        /// <summary>
        /// Limits each request to 20 items and asks for the total count alongside them.
        /// </summary>
        public Syncfusion.Blazor.Data.Query Query = new Syncfusion.Blazor.Data.Query()
            .Select(new List<string>() { "SupplierName" })
            .Take(20)
            .RequiresCount();


        [Parameter]
        public int? ProductIdValue { get; set; }
        [Parameter]
        public EventCallback<int?> ProductIdValueChanged { get; set; }

        [Parameter]
        public EventCallback<ExpenseProduct> ProductChosen { get; set; }

        [Inject] public LanguageHelper _languageHelper { get; set; } = null!;

        /// <summary>
        /// Sets the local value before notifying the parent, so the parent receives the new id,
        /// including null when the selection is cleared.
        /// </summary>
        public async Task valueChanged(int? value)
        {
            ProductIdValue = value;
            await ProductIdValueChanged.InvokeAsync(ProductIdValue);
        }
    }
}
