/*
 * Renders a product autocomplete whose suggestions come from a custom data adaptor that queries a
 * product search endpoint filtered by the current category. Initialization loads a dictionary of
 * display texts, and the autocomplete is rendered only once that load succeeds, because the
 * placeholder and header labels read from it. Each parameter update rebuilds the query URL and
 * refreshes the list once the autocomplete reference exists. A chosen value is matched against the
 * loaded items by product name, and callbacks tell the parent the new name, category and product.
 * Opening the popup is refused while no category is set.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using static System.Net.WebRequestMethods;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Query = Syncfusion.Blazor.Data.Query;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;

namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public class ProductSearchAndinfo : ComponentBase
    {
        [Parameter] public string SelectedName { get; set; }
        [Parameter] public int? CategoryId { get; set; }
        [Parameter] public ProductListDto ProductSearch { get; set; }
        [Parameter] public string TextboxPlaceholder { get; set; } = string.Empty;

        [Parameter] public bool IsEditing { get; set; } = true;
        [Parameter] public string CssClass { get; set; } = string.Empty;
        /// <summary>
        /// Category seen at the previous popup opening; Opened compares it with the current one to
        /// decide whether paging restarts.
        /// </summary>
        protected int? CategoryIdPrevious { get; set; }

        [Parameter] public EventCallback<string> SelectedNameChanged { get; set; }
        [Parameter] public EventCallback<bool> IsEditingChanged { get; set; }
        [Parameter] public EventCallback<bool> OnNameSelected { get; set; }
        [Parameter] public EventCallback<int?> CategoryIdChanged { get; set; }
        [Parameter] public EventCallback<ProductListDto> NameChosen { get; set; }
        [Parameter] public EventCallback<ProductListDto> ProductSearchChanged { get; set; }

        [Inject] public IDictionaryService Dictionary { get; set; }
        /// <summary>
        /// Rebuilt on every parameter update and handed to the adaptor as its Url on each render.
        /// </summary>
        public string urlstring { get; set; } = string.Empty;
        /// <summary>
        /// Assigned by the reference capture after the autocomplete renders, so it is null before
        /// the first render; valueChanged uses it without a null check.
        /// </summary>
        public SfAutoComplete<string, ProductListDto> ProductsAutoComplete { get; set; }

        /// <summary>
        /// Passed to the adaptor as ResetPageNumber and recomputed each time the popup opens.
        /// </summary>
        public bool ResetPage { get; set; } = true;
        /// <summary>
        /// Read by key in the header template and for the placeholder; the Dictionary indexer
        /// throws KeyNotFoundException when a key is absent.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = new();
        /// <summary>
        /// Render gate: set true only after the dictionary loads without an exception.
        /// </summary>
        public bool value { get; set; } = false;

        /// <summary>
        /// Styles the header and item rows as table rows 500px wide, matching PopupWidth, with each
        /// field in its own cell.
        /// </summary>
        private const string ListStyle = "<style>\n\n    .head, .item {\n        display: table;\n        width: 500px;\n        margin: auto;\n    }\n\n    .head {\n        height: 40px;\n        font-size: 15px;\n        text-indent: 16px;\n    }\n\n    .name {\n        display: table-cell;\n        width: 250px;\n        font-size: 1.3rem;\n    }\n\n    .retail {\n        display: table-cell;\n        align-content: end;\n        width: 100px;\n        font-size: 1.3rem;\n    }\n\n    .barcode {\n        display: table-cell;\n        align-content: end;\n        width: 100px;\n        font-size: 1.3rem;\n    }\n\n</style>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Until the dictionary has loaded only the style block is emitted, so the header
            // template never indexes an empty PDictionary.
            if (value)
            {
                builder.OpenComponent<SfAutoComplete<string, ProductListDto>>(0);
                builder.AddAttribute(1, "CssClass", CssClass);
                builder.AddAttribute(2, "ShowPopupButton", true);
                builder.AddAttribute(3, "PopupWidth", "500px");
                builder.AddAttribute(4, "Enabled", IsEditing);
                builder.AddAttribute(5, "Placeholder", TextboxPlaceholder);
                // Value and ValueChanged are wired separately, so a selection reaches SelectedName
                // only through valueChanged, which also notifies the parent.
                builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
                builder.AddAttribute(7, "Value", SelectedName);
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<AutoCompleteEvents<string, ProductListDto>>(9);
                    content.AddAttribute(10, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.PopupEventArgs>(this, Opened));
                    content.CloseComponent();
                    content.AddMarkupContent(11, "\n        ");

                    // The data manager delegates fetching to the custom adaptor, which receives
                    // the current Url and page-reset flag on every render.
                    content.OpenComponent<SfDataManager>(12);
                    content.AddAttribute(13, "Adaptor", Adaptors.CustomAdaptor);
                    content.AddAttribute(14, "ChildContent", (RenderFragment)(dataContent =>
                    {
                        dataContent.OpenComponent<EldeLin.Blazor.Shared.helper.CustomAdaptor<ProductListDto>>(15);
                        dataContent.AddAttribute(16, "ResetPageNumber", ResetPage);
                        dataContent.AddAttribute(17, "ExtraParamsIncluded", true);
                        dataContent.AddAttribute(18, "Url", urlstring);
                        dataContent.CloseComponent();
                    }));
                    content.CloseComponent();
                    content.AddMarkupContent(19, "\n        ");

                    content.OpenComponent<AutoCompleteFieldSettings>(20);
                    // The autocomplete's value is the product's ProductName, which is the string
                    // valueChanged later matches against.
                    content.AddAttribute(21, "Value", "ProductName");
                    content.CloseComponent();
                    content.AddMarkupContent(22, "\n        ");

                    content.OpenComponent<AutoCompleteTemplates<ProductListDto>>(23);
                    content.AddAttribute(24, "ItemTemplate", (RenderFragment<ProductListDto>)(product => item =>
                    {
                        item.OpenElement(25, "span");
                        item.AddAttribute(26, "class", "item");
                        item.OpenElement(27, "span");
                        item.AddAttribute(28, "class", "name");
                        // The name is HTML-encoded before HighLightSearch wraps matching text, so
                        // only the highlight markup is interpreted when it is emitted as a
                        // MarkupString.
                        item.AddContent(29, (MarkupString)ProductsAutoComplete.HighLightSearch(System.Net.WebUtility.HtmlEncode(product.ProductName), true, Syncfusion.Blazor.DropDowns.FilterType.Contains, null));
                        item.CloseElement();
                        item.AddMarkupContent(30, "\n                    ");
                        item.OpenElement(31, "span");
                        item.AddAttribute(32, "class", "retail");
                        item.AddContent(33, product.Retail);
                        item.CloseElement();
                        item.AddMarkupContent(34, "\n                    ");
                        item.OpenElement(35, "span");
                        item.AddAttribute(36, "class", "barcode");
                        item.AddContent(37, product.Barcode);
                        item.CloseElement();
                        item.AddMarkupContent(38, "\n                    ");
                        item.OpenElement(39, "span");
                        item.AddAttribute(40, "class", "barcode");
                        item.AddContent(41, product.SKU);
                        item.CloseElement();
                        item.CloseElement();
                    }));
                    content.AddAttribute(42, "HeaderTemplate", (RenderFragment)(header =>
                    {
                        header.OpenElement(43, "span");
                        header.AddAttribute(44, "class", "head");
                        header.OpenElement(45, "span");
                        header.AddAttribute(46, "class", "name");
                        header.OpenElement(47, "b");
                        header.AddContent(48, PDictionary["Name"]);
                        header.CloseElement();
                        header.CloseElement();
                        header.AddMarkupContent(49, "\n                    ");
                        header.OpenElement(50, "span");
                        header.AddAttribute(51, "class", "retail");
                        header.OpenElement(52, "b");
                        header.AddContent(53, PDictionary["Retail"]);
                        header.CloseElement();
                        header.CloseElement();
                        header.AddMarkupContent(54, "\n                    ");
                        header.OpenElement(55, "span");
                        header.AddAttribute(56, "class", "barcode");
                        header.OpenElement(57, "b");
                        header.AddContent(58, PDictionary["Barcode"]);
                        header.CloseElement();
                        header.CloseElement();
                        header.AddMarkupContent(59, "                   \n                    ");
                        // Fixed text, unlike the other header labels, which come from the
                        // dictionary.
                        header.AddMarkupContent(60, "<span class='barcode'><b>\"Sku\"</b></span>");
                        header.CloseElement();
                    }));
                    content.CloseComponent();
                }));
                // Stores the rendered autocomplete so OnParametersSetAsync and valueChanged can
                // call it.
                builder.AddComponentReferenceCapture(61, component => ProductsAutoComplete = (SfAutoComplete<string, ProductListDto>)component);
                builder.CloseComponent();
            }
            builder.AddMarkupContent(62, ListStyle);
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // If this throws, the message goes to the console and value stays false, leaving
                // the autocomplete unrendered.
                PDictionary = await Dictionary.GetDictionary(38);
                // An empty placeholder is replaced by the dictionary text; any non-empty parameter
                // value is kept.
                TextboxPlaceholder = TextboxPlaceholder.Length == 0 ? PDictionary["Select a Name"] : TextboxPlaceholder;

                value = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        protected override async Task OnParametersSetAsync()
        {
            // CategoryId 5 gives "api/Product/ProductSearchAndinfo?categoryId=5", while a null
            // category leaves the parameter empty.
            urlstring = $"api/Product/ProductSearchAndinfo?categoryId={CategoryId}";
            // On the first parameter set no render has happened yet, so the reference is still
            // null and the refresh is skipped.
            if (ProductsAutoComplete != null)
            {
                await ProductsAutoComplete.RefreshDataAsync();

            }
        }
        /// <summary>
        /// Propagates the new name, then resolves it to a product among the items the autocomplete
        /// currently holds.
        /// </summary>
        public async Task valueChanged(string value)
        {
            SelectedName = value;
            await SelectedNameChanged.InvokeAsync(SelectedName);

            IEnumerable<ProductListDto> ProductList = await ProductsAutoComplete.GetItemsAsync();
            // An exact, case-sensitive name match; with duplicate names the first item wins, and
            // free text that matches nothing gives null.
            var product = ProductList.FirstOrDefault(S => S.ProductName == value);
            ProductSearch = product;
            // Raised on every change with the unchanged CategoryId.
            await CategoryIdChanged.InvokeAsync(CategoryId);
            if (product != null)
            {
                // The three callbacks are raised in this order when a product matched.
                await OnNameSelected.InvokeAsync(true);
                await NameChosen.InvokeAsync(product);
                await ProductSearchChanged.InvokeAsync(ProductSearch);
            }
            else
            {
                // When nothing matches, NameChosen is not raised and ProductSearchChanged carries
                // null.
                await OnNameSelected.InvokeAsync(false);
                await ProductSearchChanged.InvokeAsync(ProductSearch);
            }
        }
        /// <summary>
        /// Runs when the popup opens.
        /// </summary>
        public void Opened(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {
            if (CategoryId == null)
            {
                // Cancelling blocks the popup when there is no category, but the tracking below
                // still runs.
                args.Cancel = true;
            }
            // For example, previous 3 and current 3 give false and keep the page, while previous 3
            // and current 7 give true; on the first opening the previous value is null, so any set
            // category resets.
            ResetPage = !(CategoryIdPrevious == CategoryId);
            CategoryIdPrevious = CategoryId;
        }
    }
}
