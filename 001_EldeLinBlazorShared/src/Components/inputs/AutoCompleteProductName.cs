/*
 * Provides a product-name autocomplete whose suggestions come from a custom adaptor that calls a
 * product search endpoint scoped to CategoryId, shown as a three-column list of name, retail and
 * barcode. Nothing but the style block renders until OnInitializedAsync has loaded the label
 * dictionary, because the placeholder and column headers read from it. On each value change, the
 * component pushes the name to the parent and looks for a loaded product with exactly that name.
 * It then reports through OnNameSelected whether one matched, and on a match also raises
 * NameChosen and ProductSearchChanged. Opening the popup is cancelled while CategoryId is 0.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Components.inputs;

public class AutoCompleteProductName : ComponentBase
{
    [Parameter]
    public string? SelectedName { get; set; }

    [Parameter]
    public int CategoryId { get; set; }

    [Parameter]
    public string TextboxPlaceholder { get; set; } = string.Empty;

    [Parameter]
    public bool IsEditing { get; set; } = true;

    [Parameter]
    public string CssClass { get; set; }= string.Empty;

    [Parameter]
    public ProductListDto? ProductSearch { get; set; }

    /// <summary>
    /// Records the category seen at the last popup opening; it starts null, so the first opening
    /// always counts as a category change.
    /// </summary>
    protected int? CategoryIdPrevious { get; set; }

    [Parameter]
    public EventCallback<string> SelectedNameChanged { get; set; }

    [Parameter]
    public EventCallback<bool> IsEditingChanged { get; set; }

    [Parameter]
    public EventCallback<bool> OnNameSelected { get; set; }

    [Parameter]
    public EventCallback<int> CategoryIdChanged { get; set; }

    [Parameter]
    public EventCallback<ProductListDto> NameChosen { get; set; }

    [Parameter]
    public EventCallback<ProductListDto> ProductSearchChanged { get; set; }

    [Inject]
    public IDictionaryService Dictionary { get; set; }


    /// <summary>
    /// Assigned by the render tree's reference capture, so it stays null until the autocomplete has
    /// rendered, which requires Visible to be true.
    /// </summary>
    public SfAutoComplete<string, ProductListDto> ProductsAutoComplete { get; set; }

    /// <summary>
    /// Passed to the custom adaptor as ResetPageNumber; Opened sets it true only when the category
    /// differs from the one seen at the previous opening.
    /// </summary>
    public bool ResetPage { get; set; } = true;

    public Dictionary<string, string> PDictionary { get; set; } = new();

    /// <summary>
    /// Sent to the input element as HTML attributes, capping typed names at 120 characters.
    /// </summary>
    public Dictionary<string, object> Max120Chars = new Dictionary<string, object>
    {
        { "maxlength", "120" },
    };

    /// <summary>
    /// Stays false if loading the dictionary throws, so in that case only the style block renders.
    /// </summary>
    public bool Visible { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Visible)
        {
            builder.OpenComponent<SfAutoComplete<string, ProductListDto>>(0);
            builder.AddAttribute(1, "CssClass", CssClass);
            builder.AddAttribute(2, "ShowClearButton", true);
            builder.AddAttribute(3, "ShowPopupButton", true);
            builder.AddAttribute(4, "PopupWidth", "500px");
            builder.AddAttribute(5, "Enabled", IsEditing);
            builder.AddAttribute(6, "Placeholder", TextboxPlaceholder);
            // Value and ValueChanged are wired separately instead of bound, so that valueChanged
            // can run the product lookup and raise the parent callbacks.
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddAttribute(8, "Value", SelectedName);
            builder.AddAttribute(9, "HtmlAttributes", Max120Chars);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenComponent<AutoCompleteEvents<string, ProductListDto>>(11);
                contentBuilder.AddAttribute(12, "Opened", EventCallback.Factory.Create<PopupEventArgs>(this, Opened));
                contentBuilder.AddAttribute(13, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<ProductListDto>>(this, OnValueSelect));
                contentBuilder.AddAttribute(14, "Blur", EventCallback.Factory.Create<object>(this, e =>
                {
                    ProductsAutoComplete.FocusOutAsync();
                    ProductsAutoComplete.HidePopupAsync();
                }));
                contentBuilder.CloseComponent();

                contentBuilder.OpenComponent<SfDataManager>(16);
                contentBuilder.AddAttribute(17, "Adaptor", Adaptors.CustomAdaptor);
                contentBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(adaptorBuilder =>
                {
                    adaptorBuilder.OpenComponent<CustomAdaptor<ProductListDto>>(19);
                    adaptorBuilder.AddAttribute(20, "ResetPageNumber", ResetPage);
                    adaptorBuilder.AddAttribute(21, "ExtraParamsIncluded", true);
                    // The category is placed in the query string each time the component renders,
                    // so a new CategoryId parameter changes the search URL on the next render.
                    adaptorBuilder.AddAttribute(22, "Url", $"api/Product/AutoSearch?categoryId={CategoryId}");
                    adaptorBuilder.CloseComponent();
                }));
                contentBuilder.CloseComponent();

                contentBuilder.OpenComponent<AutoCompleteFieldSettings>(24);
                // Only the Value field is mapped, so the product name serves as both the
                // suggestion text and the string value.
                contentBuilder.AddAttribute(25, "Value", "ProductName");
                contentBuilder.CloseComponent();

                contentBuilder.OpenComponent<AutoCompleteTemplates<ProductListDto>>(27);
                contentBuilder.AddAttribute(28, "ItemTemplate", (RenderFragment<ProductListDto>)(context => itemBuilder =>
                {
                    itemBuilder.OpenElement(29, "span");
                    itemBuilder.AddAttribute(30, "class", "item");
                    itemBuilder.OpenElement(31, "span");
                    itemBuilder.AddAttribute(32, "class", "name");
                    // The name is HTML-encoded before HighLightSearch wraps the matched text. Only
                    // the highlight tags then become markup when output as MarkupString, and
                    // characters in the name show as plain text.
                    itemBuilder.AddContent(33, (MarkupString)ProductsAutoComplete.HighLightSearch(WebUtility.HtmlEncode(context.ProductName), true, Syncfusion.Blazor.DropDowns.FilterType.Contains, null));
                    itemBuilder.CloseElement();
                    itemBuilder.OpenElement(35, "span");
                    itemBuilder.AddAttribute(36, "class", "retail");
                    itemBuilder.AddContent(37, context.Retail);
                    itemBuilder.CloseElement();
                    itemBuilder.OpenElement(39, "span");
                    itemBuilder.AddAttribute(40, "class", "barcode");
                    itemBuilder.AddContent(41, context.Barcode);
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                }));
                contentBuilder.AddAttribute(42, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(43, "span");
                    headerBuilder.AddAttribute(44, "class", "head");
                    headerBuilder.OpenElement(45, "span");
                    headerBuilder.AddAttribute(46, "class", "name");
                    headerBuilder.OpenElement(47, "b");
                    // Header labels are looked up by key, so a dictionary that lacks "Name",
                    // "Retail" or "Barcode" throws KeyNotFoundException during rendering.
                    headerBuilder.AddContent(48, PDictionary["Name"]);
                    headerBuilder.CloseElement();
                    headerBuilder.CloseElement();
                    headerBuilder.OpenElement(50, "span");
                    headerBuilder.AddAttribute(51, "class", "retail");
                    headerBuilder.OpenElement(52, "b");
                    headerBuilder.AddContent(53, PDictionary["Retail"]);
                    headerBuilder.CloseElement();
                    headerBuilder.CloseElement();
                    headerBuilder.OpenElement(55, "span");
                    headerBuilder.AddAttribute(56, "class", "barcode");
                    headerBuilder.OpenElement(57, "b");
                    headerBuilder.AddContent(58, PDictionary["Barcode"]);
                    headerBuilder.CloseElement();
                    headerBuilder.CloseElement();
                    headerBuilder.CloseElement();
                }));
                contentBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(59, value =>
            {
                ProductsAutoComplete = (SfAutoComplete<string, ProductListDto>)value;
            });
            builder.CloseComponent();
        }

        // Emitted whether or not Visible is set. The table layout gives name, retail and barcode
        // widths of 250, 100 and 100 pixels inside a 500-pixel row, the same width as PopupWidth,
        // so that headers and items line up.
        builder.AddMarkupContent(60, "<style>\n\n    .head, .item {\n        display: table;\n        width: 500px;\n        margin: auto;\n    }\n\n    .head {\n        height: 40px;\n        font-size: 15px;\n        text-indent: 16px;\n    }\n\n    .name {\n        display: table-cell;\n        width: 250px;\n        font-size: 1.3rem;\n    }\n\n    .retail {\n        display: table-cell;\n        align-content: end;\n        width: 100px;\n        font-size: 1.3rem;\n    }\n\n    .barcode {\n        display: table-cell;\n        align-content: end;\n        width: 100px;\n        font-size: 1.3rem;\n    }\n\n    .e-custom.e-ddl.e-input-group.e-control-wrapper .e-ddl-icon::before {\n        content: url('https://api.iconify.design/mdi/abjad-arabic.svg');\n        background: url('https://api.iconify.design/mdi/abjad-arabic.svg') no-repeat center center / contain;\n        font-family: 'e-icons';\n        font-size: 16px;\n        opacity: 0.4;\n    }\n\n    .e-custom2.e-ddl.e-input-group.e-control-wrapper .e-ddl-icon::before {\n        content: url('https://api.iconify.design/ri/english-input.svg');\n        background: url('https://api.iconify.design/ri/english-input.svg') no-repeat center center / contain;\n        font-family: 'e-icons';\n        font-size: 16px;\n        opacity: 0.4;\n    }\n\n    .e-input-group.e-control-wrapper .e-input[disabled] {\n        background-color: #F0EFEF;\n    }\n\n</style>");
    }

    protected override async Task OnInitializedAsync()
    {

        try
        {

            // The placeholder falls back to the dictionary's "Select a Name" entry only when the
            // parent passed an empty one; Visible is set last, so a failure before it keeps the
            // autocomplete hidden.
            PDictionary = await Dictionary.GetDictionary(38);
            TextboxPlaceholder = TextboxPlaceholder.Length == 0 ? PDictionary["Select a Name"] : TextboxPlaceholder;
            Visible = true;

        }
        catch (Exception e)
        {
            // Exceptions are only written to the console, which leaves the component showing
            // nothing but its styles.
            System.Console.WriteLine(e.Message);

        }
 
    }

    protected async Task OnValueSelect()
    {

        // The guard covers selection events that arrive before the reference capture has run.
        if (ProductsAutoComplete != null)
        {
            await ProductsAutoComplete.HidePopupAsync();
        }
    }

    /// <summary>
    /// Sets and publishes the name, then reads the items the autocomplete has loaded and takes the
    /// first whose ProductName equals the value exactly, with case counted. For example, with "Tea"
    /// and "Tea Cup" loaded, "Tea" matches the first item, while "tea" finds nothing.
    /// </summary>
    public async Task valueChanged(string value)
    {
        SelectedName = value;

        await SelectedNameChanged.InvokeAsync(SelectedName);

        var dataLoaded = await ProductsAutoComplete.GetItemsAsync();

        var variant = dataLoaded.FirstOrDefault(S => S.ProductName == value);

        // On no match this sets ProductSearch to null locally, but ProductSearchChanged is raised
        // only in the matching branch.
        ProductSearch = variant;

        // Raised with the unchanged CategoryId on every value change, whether or not a product
        // matched.
        await CategoryIdChanged.InvokeAsync(CategoryId);

        if (variant != null)
        {
            await OnNameSelected.InvokeAsync(true);
            await NameChosen.InvokeAsync(variant);
            await ProductSearchChanged.InvokeAsync(ProductSearch);


        }
        else
        {
            await OnNameSelected.InvokeAsync(false);

        }





    }

    public void Opened(PopupEventArgs args)
    {


        // A category of 0 cancels the popup, but the previous-category tracking below still runs
        // for that opening.
        if (CategoryId == 0)
        {
            args.Cancel = true;
        }

        // For example, previous null and category 5 gives changed true, and reopening with 5 gives
        // false; if the category then moves to 7, the next opening resets paging again.
        var changed = CategoryIdPrevious == CategoryId ? false : true;

        ResetPage = changed;

        CategoryIdPrevious = CategoryId;

    }
}
