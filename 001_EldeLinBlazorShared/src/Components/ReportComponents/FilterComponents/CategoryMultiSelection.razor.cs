/*
 * Offers a multi-select of categories fetched from the categories service and reports the chosen
 * category ids, and optionally their names, to the host page. The category list is reloaded
 * whenever parameters are set and passed to the dropdown as a local data source. Select and remove
 * events edit the Categories list in place, and the CategoriesDisplay list too when present, each
 * followed by its Changed callback. Clearing replaces both lists with new empty ones.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using System.Linq;


namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents
{
    public class CategoryMultiSelection : ComponentBase
    {
        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>
        {
           {"Select a Categories","اختر الفئة" }
        };


        [Inject] public ICategoriesService CategoryService { get; set; }

        #region Supplier

        /// <summary>
        /// Items shown in the dropdown; empty until OnParametersSetAsync finishes its first load.
        /// </summary>
        public List<SearchCategories> CategoryData { get; set; } = new List<SearchCategories>();

        [Parameter] public List<int> Categories { get; set; } = new List<int>();
        [Parameter] public EventCallback<List<int>> CategoriesChanged { get; set; }
        [Parameter] public List<string> CategoriesDisplay { get; set; } = new List<string>();
        [Parameter] public EventCallback<List<string>> CategoriesDisplayChanged { get; set; }

        [Inject] private LanguageHelper languageHelper { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            // Reloads on every parameter update, not just the first render.
            CategoryData = (await CategoryService.GetSearchCategories()).ToList();
        }

        public async Task HandleRemoveSelect(RemoveEventArgs<SearchCategories> args)
        {
            // Only the first occurrence of the id is removed; an absent id leaves the list
            // unchanged, but the host is still notified.
            Categories.Remove(args.ItemData.Id);
            await CategoriesChanged.InvokeAsync(Categories);
            if (CategoriesDisplay != null)
            {
                // The name list receives CategoryName, while the dropdown labels its items with
                // DisplayName, so the names reported can differ from those shown.
                CategoriesDisplay.Remove(args.ItemData.CategoryName);
                await CategoriesDisplayChanged.InvokeAsync(CategoriesDisplay);
            }
        }

        public async Task HandleSelect(SelectEventArgs<SearchCategories> args)
        {
            // Ids are appended in selection order and names in the same order, so index i in both
            // lists refers to the same category as long as the host passed a display list from the
            // start.
            Categories.Add(args.ItemData.Id);
            await CategoriesChanged.InvokeAsync(Categories);
            if (CategoriesDisplay != null)
            {
                CategoriesDisplay.Add(args.ItemData.CategoryName);
                await CategoriesDisplayChanged.InvokeAsync(CategoriesDisplay);
            }
        }

        private async Task Cleared()
        {
            // New instances are assigned, so lists the host still references keep their items; the
            // callbacks hand over the empty ones.
            Categories = new List<int>();
            CategoriesDisplay = new List<string>();
            await CategoriesChanged.InvokeAsync(Categories);
            await CategoriesDisplayChanged.InvokeAsync(CategoriesDisplay);
        }

        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfMultiSelect<List<int>, SearchCategories>>(0);
            builder.AddAttribute(1, "Placeholder", Translate("Select a Categories"));
            builder.AddAttribute(2, "DataSource", CategoryData);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<MultiSelectFieldSettings>(4);
                childBuilder.AddAttribute(5, "Text", "DisplayName");
                childBuilder.AddAttribute(6, "Value", "Id");
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<MultiSelectEvents<List<int>, SearchCategories>>(8);
                childBuilder.AddAttribute(9, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<SearchCategories>>(this, HandleRemoveSelect));
                childBuilder.AddAttribute(10, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<SearchCategories>>(this, HandleSelect));
                childBuilder.AddAttribute(11, "Cleared", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cleared));
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private string Translate(string key)
        {
            // Arabic mode looks the key up in Lang and yields null for an unknown key; every other
            // language returns the English key.
            if (languageHelper.LangCode.ToLower() == "ar")
            {
                return Lang.GetValueOrDefault(key);
            }
            else
            {
                return key;
            }
        }
    }
}
