/*
 * Shows a category hierarchy loaded from the categories service and lets the user switch to
 * another category. On each parameter update it picks a chevron direction from the RTL setting,
 * loads the hierarchy for CategoryId, and then applies two optional filters: one removes the
 * selected category and the other removes categories without a parent. ChangeCategory notifies the
 * parent through CategoryIdChanged, then reloads the list with the same filters and re-renders.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Components.ProductComponents;

[Authorize]
public partial class CategoryHierarchyComp : ComponentBase
{
    #region Component Parameters

    [Inject] private LanguageHelper _languageHelper { get; set; }
    [Parameter] public int CategoryId { get; set; }
    [Parameter] public EventCallback<int> CategoryIdChanged { get; set; }
    [Parameter] public bool EditState { get; set; } = true;
    [Parameter] public bool ShowSelectedCategory { get; set; } = false;
    [Parameter] public bool HideLevel1Category { get; set; } = false;
    [Inject] public ICategoriesService categoriesService { get; set; }
    public string arrowIcon { get; set; } = string.Empty;
    public List<CategoryHierarchy> categoryHierarchies { get; set; } = new List<CategoryHierarchy>();
    #endregion

    #region Events
    protected override async Task OnParametersSetAsync()
    {
        if (_languageHelper.IsRTL)
        {
            arrowIcon = "e-icons e-chevron-left ArrowIcon";
        }
        else
        {
            arrowIcon = "e-icons e-chevron-right ArrowIcon";
        }

        // A CategoryId of 0 means no selection, so the list is cleared without calling the
        // service.
        if (CategoryId != 0)
        {
            categoryHierarchies = await categoriesService.GetCategoryHierarchy(CategoryId);
            if (!ShowSelectedCategory)
            {
                // For example, if the hierarchy holds ids 1, 5 and 9 and CategoryId is 9, only 1
                // and 5 remain.
                categoryHierarchies.RemoveAll(c => c.Id == CategoryId);
            }

            if (HideLevel1Category)
            {
                // Entries whose ParentId is null are treated as top-level and removed, for example
                // id 1 if it has no parent.
                categoryHierarchies.RemoveAll(c => !c.ParentId.HasValue);
            }
        }
        else
        {
            categoryHierarchies = new List<CategoryHierarchy>();
        }
    }
    #endregion

    #region Methods

    /// <summary>
    /// The argument shadows the CategoryId property, so the filters below compare against the new
    /// id even if the parent has not yet passed it back.
    /// </summary>
    public async Task ChangeCategory(int CategoryId)
    {
        await CategoryIdChanged.InvokeAsync(CategoryId);
        // The parent is notified first. The list loaded here applies the ShowSelectedCategory and
        // HideLevel1Category filters in the same way as a parameter update.
        var hierarchy = await categoriesService.GetCategoryHierarchy(CategoryId);
        if (!ShowSelectedCategory)
        {
            hierarchy.RemoveAll(c => c.Id == CategoryId);
        }

        if (HideLevel1Category)
        {
            hierarchy.RemoveAll(c => !c.ParentId.HasValue);
        }

        categoryHierarchies = hierarchy;
        StateHasChanged();
    }

    #endregion

}
