/*
 * Renders a two-step category picker for a product form and keeps the parent form's CategoryId and
 * CategoryParentId bound through their Changed callbacks. OnParametersSetAsync loads every
 * category from ICategoriesService, splits them into root and child lists, and walks up from the
 * incoming CategoryId to find its root. The root combo box then narrows the sub-category combo box
 * through SubCategoryQuery. Each selection in the sub-category box or the hierarchy component
 * becomes the current CategoryId, and the list drills down to that category's children. When a
 * filter matches nothing, an "add new" template opens one of two edit dialogs, and the saved
 * category is added to the matching list and selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;
using SfDropDownBase = Syncfusion.Blazor.DropDowns.SfDropDownBase<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories.SearchCategories>;
using SfDropDownList = Syncfusion.Blazor.DropDowns.SfDropDownList<int, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories.SearchCategories>;


namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class CategorySelection : ComponentBase
    {
        [Inject] public ICategoriesService CategoryService { get; set; }
        [Inject] public LanguageHelper languageHelper { get; set; }

        [Parameter] public int CategoryId { get; set; }
        [Parameter] public EventCallback<int> CategoryIdChanged { get; set; }
        [Parameter] public int CategoryParentId { get; set; }
        [Parameter] public EventCallback<int> CategoryParentIdChanged { get; set; }

        [Parameter] public string CategoryName { get; set; } = string.Empty;
        [Parameter] public EventCallback<string> CategoryNameChanged { get; set; }
        [Parameter] public bool Required { get; set; } = true;

        /// <summary>
        /// Stays false until OnParametersSetAsync has loaded the categories, so the first render
        /// emits only the style blocks.
        /// </summary>
        public bool RenderComponent { get; set; }
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Id of the root category shown in the first combo box, written by its two-way binding, by
        /// the ancestor walk in OnParametersSetAsync and by ParentCategorySaved; 0 means no root is
        /// chosen.
        /// </summary>
        public int ParentCategoryId { get; set; }
        public bool EnableParentCategory { get; set; } = true;
        public bool EnableSubCategory { get; set; }
        public string SubCategoryPlaceholder { get; set; } = string.Empty;
        /// <summary>
        /// Filter applied to SubCategories by the second combo box; every selection handler
        /// rebuilds it so that only the children of the current category are offered.
        /// </summary>
        public Query SubCategoryQuery { get; set; } = new Query();

        public List<SearchCategories> Categories { get; set; } = new List<SearchCategories>();
        public List<SearchCategories> ParentCategories { get; set; } = new List<SearchCategories>();
        public List<SearchCategories> SubCategories { get; set; } = new List<SearchCategories>();
        /// <summary>
        /// These placeholder instances are replaced by the reference captures in BuildRenderTree
        /// once the combo boxes have rendered; the handlers below call methods on whichever
        /// instance is held.
        /// </summary>
        public SfComboBox<int, SearchCategories> CategoryComboBox = new SfComboBox<int, SearchCategories>();
        public SfComboBox<int, SearchCategories> ParentCategoryComboBox = new SfComboBox<int, SearchCategories>();
        public ProductCategoryEditDialog ParentCategoryEditDialog { get; set; } = new ProductCategoryEditDialog();
        public ProductCategoryEditDialog SubCategoryEditDialog { get; set; } = new ProductCategoryEditDialog();

        /// <summary>
        /// Each RenderFragment lambda starts its own sequence numbers at 0, so numbers repeat
        /// across nested builders without clashing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (RenderComponent)
            {
                builder.OpenComponent<GridItem>(0);
                builder.AddAttribute(1, "NameTemplate", FieldLabel("Parent Category"));
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(0, "div");
                    content.AddAttribute(1, "style", "width:98%;");
                    content.OpenComponent<SfComboBox<int, SearchCategories>>(2);
                    content.AddAttribute(3, "ID", "ParentCategoriesList");
                    content.AddAttribute(4, "Placeholder", TranslateTxt("Search Categories By Name"));
                    content.AddAttribute(5, "DataSource", ParentCategories);
                    content.AddAttribute(6, "AllowCustom", false);
                    content.AddAttribute(7, "AllowFiltering", true);
                    content.AddAttribute(8, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                    content.AddAttribute(9, "Value", ParentCategoryId);
                    // ValueChanged and ValueExpression make up a two-way binding of
                    // ParentCategoryId; the separate ValueChange event at 79 runs the side effects
                    // of a new selection.
                    content.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ParentCategoryId = value));
                    content.AddAttribute(11, "ValueExpression", (Expression<Func<int>>)(() => ParentCategoryId));
                    content.AddAttribute(12, "ChildContent", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<ComboBoxFieldSettings>(0);
                        settings.AddAttribute(1, "Text", "DisplayName");
                        settings.AddAttribute(2, "Value", "Id");
                        settings.CloseComponent();
                        settings.OpenComponent<ComboBoxEvents<int, SearchCategories>>(3);
                        settings.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int, SearchCategories>>(this, ParentCategorySelected));
                        settings.AddAttribute(5, "Blur", EventCallback.Factory.Create<object>(this, HidePopup));
                        settings.CloseComponent();
                        settings.OpenComponent<ComboBoxTemplates<SearchCategories>>(6);
                        settings.AddAttribute(7, "NoRecordsTemplate", AddNewTemplate(NewParentCategory));
                        settings.CloseComponent();
                    }));
                    content.AddComponentReferenceCapture(13, reference => ParentCategoryComboBox = (SfComboBox<int, SearchCategories>)reference);
                    content.CloseComponent();
                    content.CloseElement();
                }));
                builder.CloseComponent();

                builder.OpenComponent<GridItem>(3);
                builder.AddAttribute(4, "NameTemplate", FieldLabel("Sub-Category"));
                builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(0, "div");
                    content.AddAttribute(1, "style", "width:98%;");
                    // The hierarchy component receives the current CategoryId and reports picks
                    // through CategoryChange, the same path that selections in the sub-category
                    // combo box take.
                    content.OpenComponent<CategoryHierarchyComp>(2);
                    content.AddAttribute(3, "HideLevel1Category", true);
                    content.AddAttribute(4, "ShowSelectedCategory", true);
                    content.AddAttribute(5, "CategoryId", CategoryId);
                    content.AddAttribute(6, "CategoryIdChanged", EventCallback.Factory.Create<int>(this, CategoryChange));
                    content.CloseComponent();
                    content.OpenComponent<SfComboBox<int, SearchCategories>>(7);
                    // Stays disabled until a root is known, either from the ancestor walk at load
                    // or from ParentCategorySelected.
                    content.AddAttribute(8, "Enabled", EnableSubCategory);
                    content.AddAttribute(9, "DataSource", SubCategories);
                    content.AddAttribute(10, "Placeholder", TranslateTxt("Select Sub-Category"));
                    content.AddAttribute(11, "Query", SubCategoryQuery);
                    content.AddAttribute(12, "AllowCustom", false);
                    content.AddAttribute(13, "AllowFiltering", true);
                    content.AddAttribute(14, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                    content.AddAttribute(15, "ChildContent", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<ComboBoxFieldSettings>(0);
                        settings.AddAttribute(1, "Text", "DisplayName");
                        settings.AddAttribute(2, "Value", "Id");
                        settings.CloseComponent();
                        settings.OpenComponent<ComboBoxEvents<int, SearchCategories>>(3);
                        settings.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int, SearchCategories>>(this, SubCategoryChanged));
                        settings.AddAttribute(5, "Blur", EventCallback.Factory.Create<object>(this, HidePopup));
                        settings.CloseComponent();
                        settings.OpenComponent<ComboBoxTemplates<SearchCategories>>(6);
                        settings.AddAttribute(7, "NoRecordsTemplate", AddNewTemplate(NewSubCategory));
                        settings.CloseComponent();
                    }));
                    content.AddComponentReferenceCapture(16, reference => CategoryComboBox = (SfComboBox<int, SearchCategories>)reference);
                    content.CloseComponent();
                    content.CloseElement();
                }));
                builder.CloseComponent();

                // Two separate dialog instances are used so that a save can be told apart: a root
                // save goes to ParentCategorySaved and a child save goes to SubCategorySaved.
                builder.OpenComponent<ProductCategoryEditDialog>(6);
                builder.AddAttribute(7, "CategorySaved", EventCallback.Factory.Create<CategoriesDto>(this, ParentCategorySaved));
                builder.AddComponentReferenceCapture(8, reference => ParentCategoryEditDialog = (ProductCategoryEditDialog)reference);
                builder.CloseComponent();

                builder.OpenComponent<ProductCategoryEditDialog>(9);
                builder.AddAttribute(10, "CategorySaved", EventCallback.Factory.Create<CategoriesDto>(this, SubCategorySaved));
                builder.AddComponentReferenceCapture(11, reference => SubCategoryEditDialog = (ProductCategoryEditDialog)reference);
                builder.CloseComponent();
            }

            // Emitted whether or not RenderComponent is set; the rules lay out TwoRows-grid as two
            // columns and hide elements carrying the e-spinner-pane and e-spin-show classes.
            builder.AddMarkupContent(12, "<style>\n    .TwoRows-grid {\n        white-space: nowrap;\n        display: grid;\n        grid-template-columns: repeat(2,minmax(min-content,700px));\n        justify-content: flex-start;\n        gap: 0 1rem;\n    }\n\n    .align-end {\n        align-items: end;\n    }\n\n    .e-spinner-pane.e-spin-show {\n        display: none !important;\n    }\n</style>\n\n");
            // Below 900px wide the same grid falls back to one column.
            builder.AddMarkupContent(13, "<style media=\"only screen and (max-width: 900px)\">\n    .TwoRows-grid {\n        grid-template-columns: repeat(1,1fr);\n    }\n</style>");
        }

        /// <summary>
        /// Produces a bold translated title, followed by a red asterisk only while Required is
        /// true.
        /// </summary>
        private RenderFragment FieldLabel(string title) => label =>
        {
            label.OpenElement(0, "b");
            label.AddContent(1, TranslateTxt(title));
            label.CloseElement();
            if (Required)
            {
                label.AddMarkupContent(2, "<label style=\"color:red;\"> * </label>");
            }
        };

        /// <summary>
        /// Shown by a combo box when its filter matches no item; the button runs the given handler,
        /// which is NewParentCategory or NewSubCategory.
        /// </summary>
        private RenderFragment AddNewTemplate(Func<Task> addNew) => template =>
        {
            template.OpenElement(0, "div");
            template.AddAttribute(1, "class", "d-flex justify-content-center align-items-center flex-column");
            template.OpenElement(2, "div");
            template.AddContent(3, TranslateTxt("No matched Category, do you want to add the category in list?"));
            template.CloseElement();
            template.OpenComponent<MdButton>(4);
            template.AddAttribute(5, "IconClass", "fa-solid fa-plus");
            template.AddAttribute(6, "OnClick", EventCallback.Factory.Create(this, addNew));
            template.AddAttribute(7, "ChildContent", (RenderFragment)(button => button.AddContent(0, TranslateTxt("ADD NEW"))));
            template.CloseComponent();
            template.CloseElement();
        };

        protected override async Task OnParametersSetAsync()
        {

            // Runs on every parameter update, so the full list is fetched again and both derived
            // lists are rebuilt each time.
            Categories = (await CategoryService.GetSearchCategories()).ToList();
            // Categories with a null ParentId are roots; every other category goes to
            // SubCategories and is filtered later by SubCategoryQuery.
            ParentCategories = Categories.Where(c => c.ParentId is null).ToList();
            SubCategories = Categories.Where(c => c.ParentId is not null).ToList();
            if  (CategoryId != 0)
            {
                // The sub-category list starts by offering the children of the category already
                // chosen.
                SubCategoryQuery = new Query().Where(filter: new WhereFilter { Field = "ParentId", Operator = "equal", value = CategoryId });
                var category = Categories.FirstOrDefault(c => c.Id == CategoryId);
                // Walks up the ParentId chain to the root. With categories 5 (root), 12 (parent 5)
                // and 30 (parent 12), a CategoryId of 30 sets ParentCategoryId to 12 and then to
                // 5, and the loop stops at 5 because its ParentId is null.
                while (category is not null && category.ParentId is not null)
                {
                    ParentCategoryId = category.ParentId.GetValueOrDefault();
                    category = Categories.First(c => c.Id == ParentCategoryId);
                }
                // If CategoryId is itself a root, or is not in the list, the loop never runs and
                // ParentCategoryId keeps its earlier value, which starts as 0.
                EnableSubCategory = ParentCategoryId != 0;

            }

            RenderComponent = true;
        }

        public async void ParentCategorySelected(ChangeEventArgs<int, SearchCategories> e)
        {
            // A value of 0 means the root box was cleared, so the sub-category box is disabled.
            EnableSubCategory = e.Value != 0;
            if (e.Value != 0)
            {
                SubCategoryQuery = new Query().Where(filter: new WhereFilter { Field = "ParentId", Operator = "equal", value = e.Value });
            }
            else
            {
                // With no root chosen, the filter is built with ParentId notequal null, which
                // matches the non-root categories in SubCategories.
                SubCategoryQuery = new Query().Where(filter: new WhereFilter { Field = "ParentId", Operator = "notequal", value = null });
            }

            // Changing the root drops any category chosen under the old root: CategoryId is reset,
            // the sub box is cleared and the parent form is told, before CategoryParentId is
            // reported.
            CategoryId = 0;
            await CategoryComboBox.ClearAsync();
            await CategoryIdChanged.InvokeAsync(CategoryId);

            CategoryParentId = e.Value;
            await CategoryParentIdChanged.InvokeAsync(CategoryParentId);
            // Requests a re-render after the awaited calls so that the Enabled and Query changes
            // reach the sub-category box.
            StateHasChanged();
        }

        public async Task SubCategoryChanged(ChangeEventArgs<int, SearchCategories> e)
        {
            // Clearing the box for the next level raises this with 0; the chosen category stays.
            if (e.Value == 0)
                return;
            // Forwards to the shared handler, so a pick from the list behaves like a pick in the
            // hierarchy component.
            await CategoryChange(e.Value);
        }


        /// <summary>
        /// Makes the given id the selected category and shows its children next. Picking 12 reports
        /// CategoryId 12, filters the list to ParentId 12 and clears the box, and the clear comes
        /// back as a 0 that SubCategoryChanged ignores.
        /// </summary>
        public async Task CategoryChange(int id)
        {
      
            CategoryId = id;
            await CategoryIdChanged.InvokeAsync(CategoryId);
            SubCategoryQuery = new Query().Where(filter: new WhereFilter { Field = "ParentId", Operator = "equal", value = id });
            await CategoryComboBox.ClearAsync();
        }


        public async Task NewParentCategory()
        {
            // Closes the open popups and spinners before the dialog appears on top of them.
            HidePopup();
            await ParentCategoryEditDialog.OpenDialog();
        }
        public async Task ParentCategorySaved(CategoriesDto newparent)
        {
            // Converts the saved DTO into the list item type; a null CategoryLevel becomes 1.
            var customData = new SearchCategories()
            {
                Id = newparent.Id,
                CategoryName = newparent.CategoryName,
                CategoryCode = newparent.CategoryCode,
                BundleCategory = newparent.BundleCategory,
                ParentId = newparent.ParentId,
                CategoryLevel = newparent.CategoryLevel ?? 1
            };
            // The item is added both to the rendered combo box and to the bound ParentCategories
            // list, so it is kept when the list is bound again later.
            await ParentCategoryComboBox.AddItemsAsync(new List<SearchCategories>() { customData });
            ParentCategories.Add(customData);
            // Selects the new root through the bound field; ParentCategorySelected is not called
            // here, so the sub-category filter and EnableSubCategory keep their current state.
            ParentCategoryId = newparent.Id;
            HidePopup();
        }

        public async Task NewSubCategory()
        {
            // The new category goes under the deepest selection. With CategoryId 12 its parent is
            // 12; with CategoryId 0 and root 5 its parent is 5.
            var pId = CategoryId != 0 ? CategoryId : ParentCategoryId;
            HidePopup();
            await SubCategoryEditDialog.OpenDialog(null, pId);

        }
        public async Task SubCategorySaved(CategoriesDto newCategory)
        {

            // Built the same way as in ParentCategorySaved, with a null CategoryLevel becoming 1.
            var customData = new SearchCategories()
            {
                Id = newCategory.Id,
                CategoryName = newCategory.CategoryName,
                CategoryCode = newCategory.CategoryCode,
                BundleCategory = newCategory.BundleCategory,
                ParentId = newCategory.ParentId,
                CategoryLevel = newCategory.CategoryLevel ?? 1
            };
            await CategoryComboBox.AddItemsAsync(new List<SearchCategories>() { customData });
            SubCategories.Add(customData);
            // Selects the new category through CategoryChange, which reports it to the parent form
            // and moves the list on to its children.
            await CategoryChange(newCategory.Id);
            HidePopup();
        }

        /// <summary>
        /// Closes the popup and spinner on both combo boxes; it is used as the Blur handler and
        /// before each dialog opens or after it saves.
        /// </summary>
        public async void HidePopup()
        {
            await CategoryComboBox.HidePopupAsync();
            await CategoryComboBox.HideSpinnerAsync();
            await ParentCategoryComboBox.HidePopupAsync();
            await ParentCategoryComboBox.HideSpinnerAsync();
        }

        public void Dispose()
        {
            // Disposes both combo box instances that are currently held, whether captured from
            // rendering or the initial placeholders.
            CategoryComboBox.Dispose();
            ParentCategoryComboBox.Dispose();
        }


        /// <summary>
        /// Maps the fixed English UI strings to Arabic text when the current language code is "ar",
        /// compared without case; for any other language the key is returned as it is.
        /// </summary>
        public string TranslateTxt(string key)
        {
            // The table is rebuilt on each call and stored in PDictionary.
            PDictionary = new Dictionary<string, string>
            {
                {"Parent Category", "الفئة الرئيسية"},
                {"Select Sub-Category", "اختر الفئة الفرعية"},
                {"Search Categories By Name", "البحث باستخدام اسم الفئة"},
                {"Sub-Category","الفئة الفرعية"},
                {"No matched Category, do you want to add the category in list?","الفئة غير موجودة، هل تريد إنشاء فئة جديدة؟"},
                {"ADD NEW","فئة جديدة"}
            };

            if (languageHelper.LangCode.ToLower() == "ar")
            {
                // A key missing from the table returns null here instead of falling back to the
                // English text.
                return PDictionary.GetValueOrDefault(key);
            }
            return key;
        }

    }
}
