/*
 * Renders a category search combo box backed by a custom data adaptor that calls
 * api/AssetCategory/SearchCategories. The value is a non-nullable int bound two-way through
 * SelectedCategoryId and SelectedCategoryIdChanged. On change, the id is pushed to the parent
 * first. The matching row is then looked up among the combo's loaded items. OnCategorySelected
 * reports whether a match was found, and a match is also passed to CategoryChosen.
 */
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;

using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components;
public class SearchAssetCategoreis : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfComboBox<int, SearchAssetCategoriesView>>(0);
        builder.AddAttribute(1, "Value", SelectedCategoryId);
        builder.AddAttribute(2, "Enabled", IsEditing);
        builder.AddAttribute(3, "Autofill", true);
        builder.AddAttribute(4, "Placeholder", GetPlaceHolderString());
        builder.AddAttribute(5, "AllowFiltering", true);
        builder.AddAttribute(6, "EnableVirtualization", true);
        // ValueChanged delivers only the id, which is why valueChanged must look the row up
        // through the captured combo reference.
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int>(this, valueChanged));
        builder.AddAttribute(8, "Query", CategoriesQuery);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<SfDataManager>(10);
            // With Adaptors.CustomAdaptor, the data manager delegates fetching to the nested
            // CustomAdaptor component and its Url.
            content.AddAttribute(11, "Adaptor", Adaptors.CustomAdaptor);
            content.AddAttribute(12, "ChildContent", (RenderFragment)(adaptor =>
            {
                adaptor.OpenComponent<CustomAdaptor<SearchAssetCategoriesView>>(13);
                adaptor.AddAttribute(14, "Url", "api/AssetCategory/SearchCategories");
                adaptor.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenComponent<ComboBoxFieldSettings>(15);
            content.AddAttribute(16, "Text", "CategoryName");
            content.AddAttribute(17, "Value", "Id");
            content.CloseComponent();
        }));
        // valueChanged depends on this captured reference.
        builder.AddComponentReferenceCapture(18, value => CategoriesComboBox = (SfComboBox<int, SearchAssetCategoriesView>)value);
        builder.CloseComponent();
    }

    public SfComboBox<int, SearchAssetCategoriesView> CategoriesComboBox { get; set; } = null!;
    [Parameter] public int SelectedCategoryId { get; set; }
    [Parameter] public EventCallback<int> SelectedCategoryIdChanged { get; set; }
    [Parameter] public bool IsEditing { get; set; } = true;
    [Parameter] public EventCallback<bool> IsEditingChanged { get; set; }
    [Parameter] public EventCallback<bool> OnCategorySelected { get; set; }
    [Parameter] public EventCallback<SearchAssetCategoriesView> CategoryChosen { get; set; }

    [Inject] private LanguageHelper LanguageHelper { get; set; } = null!;

    /// <summary>
    /// Each request selects CategoryName, limits results to 20 rows and requests the total count.
    /// </summary>
    public Query CategoriesQuery = new Query().Select(new List<string>() { "CategoryName" }).Take(20).RequiresCount();

    public async Task valueChanged(int value)
    {
        SelectedCategoryId = value;
        await SelectedCategoryIdChanged.InvokeAsync(SelectedCategoryId);

        // Only items the combo currently holds are searched; an id outside them counts as no
        // match.
        var categories = await CategoriesComboBox.GetItemsAsync();
        var category = categories.FirstOrDefault(S => S.Id == value);
        if (category != null)
        {
            // OnCategorySelected(true) always precedes CategoryChosen, so a parent can set state
            // before receiving the row.
            await OnCategorySelected.InvokeAsync(true);
            await CategoryChosen.InvokeAsync(category);
        }
        else
        {
            await OnCategorySelected.InvokeAsync(false);
        }
    }


    private string GetPlaceHolderString()
    {
        // The placeholder is Arabic for right-to-left layouts and English otherwise.
        return LanguageHelper.IsRTL ? "ابحث عن المجموعة بالإسم" : "Search Categories By Name";
    }

}
