/*
 * Renders a filterable, virtualized combo box for choosing a product category by name. Its data is
 * loaded on demand through a custom data adaptor pointed at api/Product/SearchCategories, with
 * each request shaped by CategoriesQuery. When the user picks a value, the new id is pushed back
 * through two-way binding and then looked up among the combo box's loaded items.
 * OnCategorySelected reports whether a matching item was found, and CategoryChosen passes the item
 * itself when there is one. Placeholder text comes from the dictionary loaded at initialization.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class SearchProductsCategories : ComponentBase
    {
        [Parameter]
        public int? SelectedCategoryId { get; set; }
        [Parameter]
        public EventCallback<int?> SelectedCategoryIdChanged { get; set; }
        [Parameter]
        public EventCallback<bool> IsEditingChanged { get; set; }
        [Parameter]
        public EventCallback<bool> OnCategorySelected { get; set; }
        [Parameter]
        public EventCallback<SearchCategories?> CategoryChosen { get; set; }
        [Parameter]
        public bool IsEditing { get; set; } = true;
        [Inject]
        public IDictionaryService? Dictionary { get; set; }
        public SfComboBox<int?, SearchCategories> CategoriesComboBox { get; set; } = new SfComboBox<int?, SearchCategories>();
        /// <summary>
        /// Each request selects CategoryName, asks for at most 20 items and requests the total
        /// count, which virtual scrolling relies on to page through more results.
        /// </summary>
        public Query CategoriesQuery = new Query().Select(new List<string>() { "CategoryName" }).Take(20).RequiresCount();
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The combo box is rendered only while PDictionary is non-null; the placeholder is
            // read through GetValueOrDefault rather than the indexer.
            if (PDictionary != null)
            {
                builder.OpenComponent<SfComboBox<int?, SearchCategories>>(0);
                builder.AddAttribute(1, "Value", SelectedCategoryId);
                builder.AddAttribute(2, "Enabled", IsEditing);
                builder.AddAttribute(3, "Autofill", true);
                builder.AddAttribute(4, "Placeholder", DictionaryExtension.GetValueOrDefault(PDictionary, "Search Categories By Name"));
                builder.AddAttribute(5, "AllowFiltering", true);
                builder.AddAttribute(6, "EnableVirtualization", true);
                builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
                builder.AddAttribute(8, "Query", CategoriesQuery);
                builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderComboBoxContent);
                // Replaces the initially constructed SfComboBox with the rendered instance, so
                // GetItemsAsync in valueChanged reads the items actually loaded on screen.
                builder.AddComponentReferenceCapture(10, component => CategoriesComboBox = (SfComboBox<int?, SearchCategories>)component);
                builder.CloseComponent();
            }
        }

        private void RenderComboBoxContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDataManager>(0);
            // With the custom adaptor, item loading goes through the CustomAdaptor component and
            // its Url, not a fixed local list.
            builder.AddAttribute(1, "Adaptor", Adaptors.CustomAdaptor);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(adaptor =>
            {
                adaptor.OpenComponent<CustomAdaptor<SearchCategories>>(0);
                adaptor.AddAttribute(1, "Url", "api/Product/SearchCategories");
                adaptor.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenComponent<ComboBoxFieldSettings>(3);
            builder.AddAttribute(4, "Text", "CategoryName");
            builder.AddAttribute(5, "Value", "Id");
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            PDictionary = await Dictionary.GetDictionary(207);
        }
        /// <summary>
        /// Updates SelectedCategoryId and raises SelectedCategoryIdChanged before looking up the
        /// item, so the parent's bound value changes even when no match is found.
        /// </summary>
        public async Task valueChanged(int? value)
        {
            SelectedCategoryId = value;
            await SelectedCategoryIdChanged.InvokeAsync(SelectedCategoryId);
            // Only items already loaded into the combo box are searched, so the lookup depends on
            // that component instance, captured during rendering.
            var categoryItems = await CategoriesComboBox.GetItemsAsync();

            var category = categoryItems.FirstOrDefault(S => S.Id == value);
            // On a match, OnCategorySelected(true) is raised and the item is passed to
            // CategoryChosen; when no loaded item has that Id, only OnCategorySelected(false) is
            // raised and CategoryChosen is not invoked.
            if (category != null)
            {
                await OnCategorySelected.InvokeAsync(true);
                await CategoryChosen.InvokeAsync(category);
            }
            else
            {
                await OnCategorySelected.InvokeAsync(false);
            }
        }
    }
}
