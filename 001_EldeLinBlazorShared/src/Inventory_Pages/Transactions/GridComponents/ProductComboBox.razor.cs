/*
 * Product picker built on a Syncfusion drop-down whose data query fetches at most 20 rows and
 * requests a total count. Typing replaces the query with a case-insensitive contains filter over
 * both product name fields. Clearing the text restores the unfiltered query. At start-up the
 * display field is ProductName when the user's language matches the active company's language, and
 * ProductName2 otherwise. A selected product is passed to OnProductSelect only when it is not
 * null.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public partial class ProductComboBox : ComponentBase
    {
        [Parameter] public int ProductId { get; set; }
        [Parameter] public EventCallback<int> ProductIdChanged { get; set; }
        [Parameter] public EventCallback<ProductComboBoxList> OnProductSelect { get; set; }
        [Parameter] public string? AdaptorUrl { get; set; }
        [Inject] private SharedAuthService _sharedAuthService { get; set; }
        [Inject] private LanguageHelper _languageHelper { get; set; }
        Query Query = new Query().Take(20).RequiresCount();

        public SfDropDownList<int?, ProductComboBoxList> ComboBox { get; set; }
        private string FieldName { get; set; } = "ProductName";

        protected override void OnInitialized()
        {
            // Compares case-insensitively through ToLower, so "EN" and "en" still select
            // ProductName.
            FieldName = _languageHelper.LangCode.ToLower() == _sharedAuthService.ActiveCompany.LanguageCode.ToLower() ?
                "ProductName" : "ProductName2";
        }

        public async Task ValueChange(ProductComboBoxList product)
        {
            // A cleared selection arrives as null and raises no callback.
            if (product != null)
            {
                await OnProductSelect.InvokeAsync(product);
            }
        }

        public void Filtering(FilteringEventArgs args)
        {
            // Matches either name, so typing "bolt" finds a product whose first or second name
            // contains it.
            var filterCondition = WhereFilter.Or(new List<WhereFilter>() {
                    new WhereFilter(){ Field = "ProductName", Operator = "contains", value = args.Text, IgnoreCase = true},
                    new WhereFilter(){ Field = "ProductName2", Operator = "contains", value = args.Text, IgnoreCase =  true},
                });
            Query query = new Query().Take(20).RequiresCount()
            .Where(filterCondition);
            // For null or empty text the filtered query is discarded in favour of a fresh
            // unfiltered one.
            query = !string.IsNullOrEmpty(args.Text) ? query : new Query().Take(20).RequiresCount();
            Query = query;
        }

        /// <summary>
        /// Property names must match the field strings used in the filter and in FieldName.
        /// </summary>
        public class ProductComboBoxList
        {
            public int Id { get; set; }
            public string ProductName { get; set; } = string.Empty;
            public string ProductName2 { get; set; } = string.Empty;
            public string Sku { get; set; } = string.Empty;
            public string CategoryName { get; set; } = string.Empty;
        }
    }
}
