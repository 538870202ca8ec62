/*
 * Renders a Syncfusion combo box for picking a product tag, loading TagVM rows from the
 * api/EComHomepage/ProductTags endpoint through a CustomAdaptor data manager, with
 * contains-filtering and virtual scrolling. The selected tag Id is two-way bound through
 * TagIdValue and TagIdValueChanged. Each change goes to valueChanged, which forwards the new Id
 * and then searches the items held by the captured ComboBox. It reports whether a tag matched and,
 * when one did, passes on the whole TagVM.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;

namespace EldeLin.Blazor.Shared.ECommerce.Component
{
    public class SearchProductTags : ComponentBase
    {
        /// <summary>
        /// Assigned by the reference capture during rendering, so it is null until the first
        /// render; valueChanged relies on it being set.
        /// </summary>
        public SfComboBox<int?, TagVM> ComboBox { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        /// <summary>
        /// Defaults to true; passing false disables the combo box through its Enabled attribute.
        /// </summary>
        [Parameter] public bool IsEditing { get; set; } = true; 
        [Parameter] public int? TagIdValue { get; set; }
        [Parameter] public EventCallback<int?> TagIdValueChanged { get; set; }
        [Parameter] public string Placeholder { get; set; } = string.Empty;
        [Parameter] public EventCallback<bool> IsEditingChanged { get; set; }
        [Parameter] public EventCallback<bool> OnTagSelected { get; set; }
        [Parameter] public EventCallback<TagVM> TagChosen { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfComboBox<int?, TagVM>>(0);
            builder.AddAttribute(1, "Enabled", IsEditing);
            builder.AddAttribute(2, "Autofill", true);
            // An empty Placeholder falls back to a default chosen by the language helper's IsRTL
            // flag.
            builder.AddAttribute(3, "Placeholder", string.IsNullOrEmpty(Placeholder) ? (_languageHelper.IsRTL ? "البحث عن علامة المنتج" : "Search Product Tag") : Placeholder);
            builder.AddAttribute(4, "ShowClearButton", true);
            builder.AddAttribute(5, "AllowFiltering", true);
            builder.AddAttribute(6, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            builder.AddAttribute(7, "EnableVirtualization", true);
            builder.AddAttribute(8, "Value", TagIdValue);
            // Selection changes go through valueChanged rather than straight into TagIdValue, so
            // the parent and the selection callbacks are notified in a fixed order.
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddAttribute(10, "Query", Query);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)((builder2) => {
                builder2.OpenComponent<SfDataManager>(12);
                builder2.AddAttribute(13, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
                builder2.AddAttribute(14, "ChildContent", (RenderFragment)((builder3) => {
                    builder3.OpenComponent<CustomAdaptor<TagVM>>(15);
                    builder3.AddAttribute(16, "Url", "api/EComHomepage/ProductTags");
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
                builder2.AddMarkupContent(17, "\n     ");
                builder2.OpenComponent<ComboBoxTemplates<TagVM>>(18);
                builder2.AddAttribute(19, "ItemTemplate", (RenderFragment<TagVM>)(context => (builder3) => {
                    builder3.OpenElement(20, "span");
                    builder3.AddContent(21, context.TagName);
                    builder3.CloseElement();
                }));
                builder2.CloseComponent();
                builder2.AddMarkupContent(22, "\n    ");
                builder2.OpenComponent<ComboBoxFieldSettings>(23);
                // Text and Value map to TagName and Id, the same two fields the Query selects; Id
                // supplies the int? value bound to TagIdValue.
                builder2.AddAttribute(24, "Text", "TagName");
                builder2.AddAttribute(25, "Value", "Id");
                builder2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(26, component => ComboBox = (SfComboBox<int?, TagVM>)component);
            builder.CloseComponent();
        }

        public async Task valueChanged(int? value)
        {
            // The local value is updated and the parent notified before the lookup, so the bound
            // Id is current even when no tag is found.
            this.TagIdValue = value;
            await TagIdValueChanged.InvokeAsync(this.TagIdValue);
            // The lookup uses the items the combo box holds at this moment, fetched through the
            // captured reference.
            var tags = await this.ComboBox.GetItemsAsync();
            var tag = tags.FirstOrDefault(S => S.Id == value);
            // When the clear button empties the box, value is null; unless an item has a null Id,
            // nothing matches and only false is sent through OnTagSelected.
            if (tag != null)
            {
                await OnTagSelected.InvokeAsync(true);
                await TagChosen.InvokeAsync(tag);
            }
            else
            {
                await OnTagSelected.InvokeAsync(false);
            }
        }
        /// <summary>
        /// The query selects TagName and Id; the Id field is needed both for the value mapping
        /// and for the lookup in valueChanged. RequiresCount asks the server for a total, which
        /// virtual scrolling uses to size the list.
        /// </summary>
        public Query Query = new Query().Select(new List<string>() { "TagName", "Id" }).Take(20).RequiresCount();
    }
}
