/*
 * Renders the product list page by building its render tree by hand. A permission wrapper hands a
 * permission dictionary to the page body. The body holds a search box, an optional advanced-search
 * panel (query builder plus tag multi-select) and either a Syncfusion grid or a card view.
 * OnInitializedAsync loads product types, localizes the query-builder operators, applies a route
 * Tag and fetches the translation dictionary; the body renders only after that dictionary arrives.
 * Filter and ResetFilters rebuild AdaptorUrl from the selected tags, push it into whichever view
 * is active, then copy the query-builder rules into GridQuery, which both views receive. Choosing
 * a row either raises ProductSelected (ViewOnly) or navigates under RedirectRoute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.QueryBuilder;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductLists;

[Authorize]


[Route("/Products")]

[Route("/ProductsByTag/{Tag}")]
[Layout(typeof(InventoryLayout))]
public class ProductsListComp : ComponentBase
{

    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// Supplies PDictionary through GetDictionary; the markup looks up translations by English
    /// phrases such as "Product Name" and "Reset".
    /// </summary>
    [Inject] public IDictionaryService Dictionary { get; set; }
    /// <summary>
    /// ActiveCompany supplies two values: the language code compared in OnInitializedAsync and the
    /// currency name printed beside each price.
    /// </summary>
    [Inject] public SharedAuthService SharedAuthService { get; set; }
    [Inject] public IMastersService MastersService { get; set; }
    /// <summary>
    /// Used by RowDataBoundHandler to fetch a product image as a Base64 string.
    /// </summary>
    [Inject] public IProductsService ProductsService { get; set; }

    #region AddButton
    /// <summary>
    /// When non-null, AddProduct navigates to this URL instead of opening CreateProductDialog.
    /// </summary>
    [Parameter] public string AddButtonUrl { get; set; }
    /// <summary>
    /// Rendered through TranslateTxt, so it acts as a dictionary key; a text with no dictionary
    /// entry renders as empty rather than throwing.
    /// </summary>
    [Parameter] public string AddButtonText { get; set; } = "Create Product";
    #endregion

    #region ScreenExplain
    /// <summary>
    /// Forwarded to ScreenExplantionComp as CallerId and to CreateProductDialog. BuildRenderTree
    /// reads .Value, so it must not be null while ShowScreenExplain is true.
    /// </summary>
    [Parameter] public int? ScreenExpCAllerID { get; set; } = 2;
    #endregion

    #region Responsibility

    /// <summary>
    /// Cascaded error handler; OnInitializedAsync passes any startup exception to ProcessError
    /// along with the current text direction.
    /// </summary>
    [CascadingParameter] public Error Error { get; set; } = new Error();
    #endregion

    #region Perm
    /// <summary>
    /// Handed to Perm. The permission dictionary that Perm returns decides whether the ADD button
    /// and the VCOST column appear.
    /// </summary>
    [Parameter] public string ScreenCode { get; set; } = "IPRO";
    #endregion

    #region Layout
    /// <summary>
    /// Base path for detail navigation: a row opens {RedirectRoute}/{ProductMasterId}/{Id}, e.g.
    /// "Products", master 5 and id 12 give Products/5/12.
    /// </summary>
    [Parameter] public string RedirectRoute { get; set; } = "Products";

    /// <summary>
    /// Used as a key into PDictionary, not shown as is; BuildRenderTree indexes the dictionary with
    /// it, so a missing entry throws KeyNotFoundException during render.
    /// </summary>
    [Parameter] public string Pagetitle { get; set; } = "Products";

    [Parameter] public bool ShowSideBar { get; set; } = true;
    /// <summary>
    /// OnParametersSet forces this to false whenever ViewOnly is true.
    /// </summary>
    [Parameter] public bool ShowToolbar { get; set; } = true;
    [Parameter] public bool ShowScreenExplain { get; set; } = true;
    #endregion


    #region NormalInputs
    /// <summary>
    /// Base listing URL. AdaptorUrl is derived from it by appending tag query strings, and it is
    /// restored from here on every reset.
    /// </summary>
    [Parameter] public string MainAdaptorUrl { get; set; }= "api/Product/ListProducts";
    /// <summary>
    /// Dictionary.GetValueOrDefault returns null for a missing key, so this lookup never throws,
    /// unlike the PDictionary[...] indexing used elsewhere in the markup.
    /// </summary>
    public string TranslateTxt(string txt) => PDictionary.GetValueOrDefault(txt);
    /// <summary>
    /// Gates the page body in BuildRenderTree, so dictionary lookups happen only after
    /// GetDictionary has returned.
    /// </summary>
    public bool DictionaryInitialized { get; set; }
    /// <summary>
    /// False when the UI language differs from the company language; in that case the Name column
    /// prefers ProductName2 when it is non-blank.
    /// </summary>
    public bool CurrentLangISDefault { get; set; }
    public Dictionary<string, string> PDictionary { get; set; } = new();
    
    /// <summary>
    /// Current data URL for both views, e.g. api/Product/ListProducts?tags=a&amp;tags=b after
    /// Filter runs with tags a and b selected.
    /// </summary>
    public string AdaptorUrl { get; set; } = "api/Product/ListProducts";
    public bool ShowAdvancedSearch { get; set; }

    /// <summary>
    /// Chooses between the SfGrid table (true) and the ProductsGridView cards (false). Filter and
    /// ResetFilters check the same flag to decide which view to reload.
    /// </summary>
    public bool TableView { get; set; } = false;
    
    /// <summary>
    /// Query passed to both views. It holds either the query-builder rules (after
    /// QueryBuilderCreated) or the searchString parameter from the search box, whichever was set
    /// last.
    /// </summary>
    public Syncfusion.Blazor.Data.Query GridQuery { get; set; } = new();

    #endregion

    #region Data
    /// <summary>
    /// Passed as local data to the query builder and to the grid's data manager; nothing in this
    /// class adds items to it.
    /// </summary>
    public List<ProductListDto> Productslist { get; set; } = new List<ProductListDto>();
    /// <summary>
    /// Loaded in OnInitializedAsync and used as the data source of the product-type value picker in
    /// the query builder.
    /// </summary>
    public List<ProductTypeDto> ProductTypes { get; set; } = new List<ProductTypeDto>();
    /// <summary>
    /// Selected tag names, bound two-way to the tags multi-select; Filter turns each one into a
    /// tags= query parameter.
    /// </summary>
    public string[] tagsArray { get; set; } = Array.Empty<string>();
    public string NameSearch { get; set; } = string.Empty;
    /// <summary>
    /// Initial rule list for the query builder's root "and" group.
    /// </summary>
    public List<RuleModel> ProductSearchState { get; set; } = new();
    /// <summary>
    /// Replaced with the rendered grid through component reference capture when TableView is on;
    /// Filter and ResetFilters use it only in that mode.
    /// </summary>
    public SfGrid<ProductListDto> ProductsGrid { get; set; } = new();
    /// <summary>
    /// Replaced through reference capture; OnSearchBoxCreated uses it to append the search icon.
    /// </summary>
    public SfTextBox SearchBox { get; set; } = new();
    public bool CreateProductDialogOpened { get; set; } = false;
    /// <summary>
    /// Replaced through reference capture once the dictionary has loaded; AddProduct opens it when
    /// AddButtonUrl is null.
    /// </summary>
    public CreateProductDialog CreateProductDialog { get; set; } = new();
    #endregion

    #region Dropdown
    /// <summary>
    /// Captured multi-select control; ResetAdaptorUrl clears its visible selection in addition to
    /// clearing tagsArray.
    /// </summary>
    public SfMultiSelect<string[], TagVM> tagsMultiSelect { get; set; } = new();
    #endregion


    #region QueryBuilder

    /// <summary>
    /// Has no initializer, so it stays null until the advanced-search panel renders and reference
    /// capture sets it. Filter and ResetFilters dereference it, and their buttons exist only inside
    /// that panel.
    /// </summary>
    public SfQueryBuilder<ProductListDto> ProductsQueryBuilderComp { get; set; }

    /// <summary>
    /// Captured card view; it is set only after a render with TableView false.
    /// </summary>
    public ProductsGridView ProductsCardView { get; set; }

    /// <summary>
    /// English operator lists for the query-builder columns. Text is what the user sees and Value
    /// is the operator key the query builder applies. SetQueryBuilderOperators replaces the text,
    /// number and dropdown lists during initialization.
    /// </summary>
    public List<OperatorsModel> textOperators = new List<OperatorsModel>()
    {
        new OperatorsModel() { Text = "Contains", Value = "contains" },
        new OperatorsModel() { Text = "Equal", Value = "equal" },
        new OperatorsModel() { Text = "Not Equal", Value = "notequal" },
        new OperatorsModel() { Text = "Starts With", Value = "startswith" }
    };
    public List<OperatorsModel> numbersOperators = new List<OperatorsModel>()
    {
        new OperatorsModel() { Text = "Equal", Value = "equal" },
        new OperatorsModel() { Text = "Not Equal", Value = "notequal" },
        new OperatorsModel() { Text = "Greater Than", Value = "greaterthan" },
        new OperatorsModel() { Text = "Greater Than Or Equal", Value = "greaterthanorequal" },
        new OperatorsModel() { Text = "Less Than", Value = "lessthan" },
        new OperatorsModel() { Text = "Less Than Or Equal", Value = "lessthanorequal" },
    };

    public List<OperatorsModel> DropDownsOperators = new List<OperatorsModel>()
    {
        new OperatorsModel() { Text = "Equal", Value = "equal" },
        new OperatorsModel() { Text = "Not Equal", Value = "notequal" }

    };
    #endregion



    /// <summary>
    /// Runs on every parameter update, so ViewOnly overrides any ShowToolbar value supplied by the
    /// parent; with ViewOnly false, ShowToolbar stays as passed.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (ViewOnly)
        {
            ShowToolbar = false;
        }
    }  
    /// <summary>
    /// Bound from the /ProductsByTag/{Tag} route; null or empty means no preselected tag.
    /// </summary>
    [Parameter]
    public string Tag { get; set; }

    /// <summary>
    /// Turns the list into a picker. It hides the toolbar, the add button and the Cost, Qty and
    /// Reference columns, and raises ProductSelected instead of navigating.
    /// </summary>
    [Parameter] public bool ViewOnly { get; set; } = false;
    /// <summary>
    /// Receives the product Id, not ProductMasterId, of the chosen row when ViewOnly is true.
    /// </summary>
    [Parameter] public EventCallback<int> ProductSelected { get; set; }
    /// <summary>
    /// The order matters. Operators are set before the query builder can render, and
    /// DictionaryInitialized is set last, so the body renders only with translations available. Any
    /// exception skips the remaining steps and leaves DictionaryInitialized false, so the page body
    /// stays empty.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {

        try
        {
            // Start from the base URL; a route tag replaces it below.
            AdaptorUrl = MainAdaptorUrl;
        // Only the company code is lowercased; LangCode is compared as is.
        CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;
        ProductTypes = (await MastersService.GetProductTypes()).ToList();
        // Lowercases LangCode here, unlike SetQueryBuilderOperators. Overwriting TypeName means
        // the product-type dropdown, which displays TypeName, shows ForeignTypeName for Arabic.
        if (_languageHelper.LangCode.ToLower() == "ar")
        {
            ProductTypes.ForEach(p => p.TypeName = p.ForeignTypeName);
        }
        SetQueryBuilderOperators();
        if (!string.IsNullOrEmpty(Tag))
        {
            // E.g. Tag "summer" gives api/Product/ListProducts?&tags=summer. The tag is also
            // preselected in the multi-select, and the panel is opened so the active filter is
            // visible.
            AdaptorUrl = MainAdaptorUrl + "?&tags=" + Tag;
            tagsArray = new string[] { Tag };
            ShowAdvancedSearch = true;
        }
        // Fetched after the other setup, so product types and operators are already in place if
        // this call fails.
        PDictionary = await Dictionary.GetDictionary(38);
        DictionaryInitialized = true;
        }
        catch (Exception ex)
        {
            // Reports the failure through the cascaded Error component, passing the text direction
            // from the language helper.
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }
    /// <summary>
    /// Only the displayed Text differs between languages; the Value keys are identical, so rules
    /// produce the same operators in either language. LangCode is compared to "ar" without
    /// lowercasing.
    /// </summary>
    public void SetQueryBuilderOperators()
    {
        if (_languageHelper.LangCode == "ar")
        {
            textOperators = new List<OperatorsModel>()
            {
                new OperatorsModel() { Text = "يتضمن", Value = "contains" },
                new OperatorsModel() { Text = "يساوي", Value = "equal" },
                new OperatorsModel() { Text = "لا يساوي", Value = "notequal" },
                new OperatorsModel() { Text = "يبدأ ب", Value = "startswith" }
            };
            numbersOperators = new List<OperatorsModel>()
            {
                new OperatorsModel() { Text = "يساوي", Value = "equal" },
                new OperatorsModel() { Text = "لا يساوي", Value = "notequal" },
                new OperatorsModel() { Text = "أكبر من", Value = "greaterthan" },
                new OperatorsModel() { Text = "أكبر من أو يساوي", Value = "greaterthanorequal" },
                new OperatorsModel() { Text = "أقل من", Value = "lessthan" },
                new OperatorsModel() { Text = "أقل من أو يساوي", Value = "lessthanorequal" },
            };

            DropDownsOperators = new List<OperatorsModel>()
            {
                new OperatorsModel() { Text = "يساوي", Value = "equal" },
                new OperatorsModel() { Text = "لا يساوي", Value = "notequal" }

            };
        }
        else
        {
            // Rebuilds the English lists so they match the field initializers whenever the
            // language is not Arabic.
            textOperators = new List<OperatorsModel>()
            {
                new OperatorsModel() { Text = "Contains", Value = "contains" },
                new OperatorsModel() { Text = "Equal", Value = "equal" },
                new OperatorsModel() { Text = "Not Equal", Value = "notequal" },
                new OperatorsModel() { Text = "Starts With", Value = "startswith" }
            };
            numbersOperators = new List<OperatorsModel>()
            {
                new OperatorsModel() { Text = "Equal", Value = "equal" },
                new OperatorsModel() { Text = "Not Equal", Value = "notequal" },
                new OperatorsModel() { Text = "Greater Than", Value = "greaterthan" },
                new OperatorsModel() { Text = "Greater Than Or Equal", Value = "greaterthanorequal" },
                new OperatorsModel() { Text = "Less Than", Value = "lessthan" },
                new OperatorsModel() { Text = "Less Than Or Equal", Value = "lessthanorequal" },
            };

            DropDownsOperators = new List<OperatorsModel>()
            {
                new OperatorsModel() { Text = "Equal", Value = "equal" },
                new OperatorsModel() { Text = "Not Equal", Value = "notequal" }

            };
        }
    }

    /// <summary>
    /// Copies the builder's current rules into GridQuery, which both views receive as a parameter.
    /// StateHasChanged re-renders so the new query reaches them. It also replaces any searchString
    /// query set from the search box.
    /// </summary>
    private void QueryBuilderCreated()
    {
        GridQuery = ProductsQueryBuilderComp.GetDataManagerQuery();
        StateHasChanged();
    }
    /// <summary>
    /// The part of the header ID after the first underscore is used as the group id for AddRule,
    /// e.g. "x_y" gives "y". An ID without an underscore throws IndexOutOfRangeException.
    /// </summary>
    private void AddCondition(MouseEventArgs args, HeaderTemplateModel model)
    {
        var Idparams = model.ID.Split('_')[1];
        ProductsQueryBuilderComp.AddRule(new RuleModel(), Idparams);
    }

    /// <summary>
    /// Writes the picked id into the rule, and a cleared selection (null) becomes 0. byte? values
    /// from the product-type dropdown widen to int? on the way in.
    /// </summary>
    private static void ChangeValue(int? args, RuleModel Rule)
    {
        Rule.Value = args.GetValueOrDefault();
    }

    /// <summary>
    /// Rebuilds AdaptorUrl from the tags, points the active view at it and reloads that view, then
    /// copies the query-builder rules into GridQuery. With no tags selected it falls back to
    /// ResetAdaptorUrl, which also clears the multi-select.
    /// </summary>
    public async void Filter()
    {

        if (tagsArray is not null && tagsArray.Count() > 0)
        {
            // E.g. tags ["a","b"] give "tags=a&tags=b", so AdaptorUrl becomes
            // api/Product/ListProducts?tags=a&tags=b.
            string combinedTags = string.Join("&", tagsArray.Select(x => $"tags={x}"));
            AdaptorUrl = MainAdaptorUrl + $"?{combinedTags}";
        }
        else
        {
            ResetAdaptorUrl();
        }


        if (TableView)
        {
            // Setting the data manager's URL before Refresh makes the reload use the new tag URL.
            ProductsGrid.DataManager.Url = AdaptorUrl;

            await ProductsGrid.Refresh();
        }
        else
        {
            // The card view takes the URL as an argument and reloads itself from it.
            await ProductsCardView.RefreshGrid(AdaptorUrl);
        }

        // Runs after the reload, so the rules reach the views through GridQuery on the next
        // render.
        QueryBuilderCreated();
    }
    /// <summary>
    /// Clears tags and query-builder rules, reloads the active view from the base URL, then copies
    /// the now-empty rules into GridQuery.
    /// </summary>
    public async void ResetFilters()
    {
        ResetAdaptorUrl();
        // Reset runs on a thread-pool task and is awaited before the active view reloads.
        await Task.Run(() => { ProductsQueryBuilderComp.Reset(); });
        if (TableView)
        {
            ProductsGrid.DataManager.Url = AdaptorUrl;
            await ProductsGrid.Refresh();
        }
        else
        {
            await ProductsCardView.RefreshGrid(AdaptorUrl);
        }
        QueryBuilderCreated();
    }

    /// <summary>
    /// Clears tag state in three places: the bound array, the URL and the multi-select control. The
    /// two assignments run before the first await, so callers that continue without awaiting
    /// already see the reset values.
    /// </summary>
    private async void ResetAdaptorUrl()
    {
        tagsArray = Array.Empty<string>();
        AdaptorUrl = MainAdaptorUrl;
        await tagsMultiSelect.ClearAsync();
        StateHasChanged();
    }
    /// <summary>
    /// With ViewOnly set, raises ProductSelected with the row Id; otherwise it navigates to the
    /// detail route built from RedirectRoute, ProductMasterId and Id.
    /// </summary>
    public async void RecordDoubleClickHandler(RecordDoubleClickEventArgs<ProductListDto> args)
    {
        if (ViewOnly)
        {
            await ProductSelected.InvokeAsync(args.RowData.Id);
        }
        else
        {
            NavigationManager.NavigateTo($"{RedirectRoute}/{args.RowData.ProductMasterId}/{args.RowData.Id}");
        }

    }
    /// <summary>
    /// Applies the same rule as the grid double-click, but takes both ids directly.
    /// </summary>
    public async void ViewDetailsPage(int MasterId, int ProductId)
    {
        if (ViewOnly)
        {
            await ProductSelected.InvokeAsync(ProductId);
        }
        else
        {
            NavigationManager.NavigateTo($"{RedirectRoute}/{MasterId}/{ProductId}");
        }
    }

    /// <summary>
    /// Wired to the grid's RowDataBound; it greys out the rows of disabled products in table view.
    /// </summary>
    public void TableViewRowDataBound(RowDataBoundEventArgs<ProductListDto> args)
    {
        if (args.Data.Disabled)
        {
            args.Row.AddStyle(new string[] { "background-color:#E7E7E7; !important" });
        }
    }
    /// <summary>
    /// Stores the fetched Base64 image on the row's DTO. When ImagePath is null or empty, no call
    /// is made and ImageBase64 keeps whatever value it had.
    /// </summary>
    public async Task RowDataBoundHandler(RowDataBoundEventArgs<ProductListDto> args)
    {
        if (!args.Data.ImagePath.IsNullOrEmpty() && args.Data.ImagePath.Length > 0)
        {
            string path = args.Data.ImagePath!;
            ProductImageBase64 imageVM =
                await ProductsService.GetBase64Image(path);
            args.Data.ImageBase64 = imageVM.Base64;

        }
    }
    /// <summary>
    /// Runs when the search box is created and appends the search icon to it through the captured
    /// SfTextBox.
    /// </summary>
    public async Task OnSearchBoxCreated()
    {
        await SearchBox.AddIconAsync("append", "e-icons e-search");
    }
    /// <summary>
    /// Replaces GridQuery with a new query that carries only the trimmed text as the searchString
    /// parameter, dropping any query-builder rules. Both views receive it on the next render.
    /// </summary>
    public void OnSearchBoxInput(Syncfusion.Blazor.Inputs.ChangedEventArgs eventArgs)
    {
        GridQuery = new Syncfusion.Blazor.Data.Query().AddParams("searchString", eventArgs.Value.Trim());
    }
    /// <summary>
    /// Keeps tagsArray in step when the user empties the multi-select with its clear button;
    /// AdaptorUrl does not change until Filter runs.
    /// </summary>
    private void TagsCleared(MouseEventArgs args)
    {
        tagsArray = Array.Empty<string>();
    }

    /// <summary>
    /// Any non-null AddButtonUrl wins, including an empty string; only a null URL opens the
    /// captured dialog.
    /// </summary>
    public async void AddProduct()
    {
        if (AddButtonUrl != null)
        {
            NavigationManager.NavigateTo(AddButtonUrl ?? "");
        }
        else
        {
            await CreateProductDialog.OpenDialog();
        }
    }

    #region Markup
    /// <summary>
    /// Sequence numbers are fixed per call site and must stay unique and stable so Blazor's diff
    /// can match frames between renders. The style block at the end renders even before the
    /// dictionary loads.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ShowScreenExplain)
        {
            // Placed outside the Perm component, so Perm's child-content template does not control
            // it.
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 38);
            builder.AddAttribute(2, "Customid", (int?)219);
            builder.AddAttribute(3, "CallerId", ScreenExpCAllerID.Value);
            builder.CloseComponent();
        }
        builder.OpenComponent<Perm>(4);
        builder.AddAttribute(5, "RedirectRoute", "");
        builder.AddAttribute(6, "ScreenCode", ScreenCode);
        // Perm calls this template with its permission dictionary; the ADD and VCOST keys control
        // the add button and the Cost column.
        builder.AddAttribute(7, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => page =>
        {
            if (DictionaryInitialized)
            {
                page.OpenComponent<ProductPagesLayout>(8);
                // Indexes PDictionary directly, so the Pagetitle key must exist in the loaded
                // dictionary.
                page.AddAttribute(9, "PageTitle", PDictionary[Pagetitle]);
                page.AddAttribute(10, "ShowSidebar", ShowSideBar);
                page.AddAttribute(11, "ShowToolbar", ShowToolbar);
                page.AddAttribute(12, "ChildContent", (RenderFragment)(content => RenderContent(content, perms)));
                page.CloseComponent();
                // Rendered next to the layout so AddProduct can open it; reference capture stores
                // the instance in CreateProductDialog.
                page.OpenComponent<CreateProductDialog>(299);
                page.AddAttribute(300, "ScreenExpCAllerID", ScreenExpCAllerID);
                page.AddAttribute(301, "RedirectRoute", RedirectRoute);
                page.AddComponentReferenceCapture(302, value => CreateProductDialog = (CreateProductDialog)value);
                page.CloseComponent();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(303, "\n\n");
        // Page-wide CSS emitted as raw markup; its selectors target the IDs TagsMultiSelect,
        // tagTextBox and QueryBuilder_Card used by the panels below.
        builder.AddMarkupContent(304, "<style>\n    .TagsCard {\n        height: 30rem;\n    }\n\n    .QueryBuilderCard {\n        height: 30rem;\n    }\n\n    #QueryBuilder_Card .e-card-content {\n        overflow-y: auto;\n    }\n\n    .e-sidebar {\n        background: inherit;\n    }\n\n    .TagsFilterDiv {\n        border: 1px solid;\n        border-radius: 0.4rem;\n        border-color: #e0e0e0;\n        padding: 12px;\n        margin: 0.5rem;\n    }\n\n    .FilterButtons {\n        display: flex;\n        flex-direction: column;\n        justify-content: space-evenly;\n    }\n\n    #tagTextBox.e-input-group:not(.e-success):not(.e-warning):not(.e-error).e-disabled, .e-input-group.e-control-wrapper:not(.e-success):not(.e-warning):not(.e-error).e-disabled {\n        border-style: solid;\n        margin: 0.5rem;\n        width: fit-content;\n    }\n\n    #TagsMultiSelect.e-input-group:not(.e-success):not(.e-warning):not(.e-error), .e-input-group.e-control-wrapper:not(.e-success):not(.e-warning):not(.e-error) {\n        border-color: #ced4da;\n        margin: 0.5rem;\n    }\n\n\n    #TagsMultiSelect.e-multiselect .e-multi-select-wrapper .e-chips .e-chipcontent {\n        font-family: sans-serif;\n        -webkit-text-fill-color: #90929F;\n    }\n\n    #TagsMultiSelect.e-multi-select-wrapper .e-chips {\n        background-color: #E3E5EF;\n    }\n\n    #TagsMultiSelect.e-multiselect .e-multi-select-wrapper .e-chips .e-chipcontent:before {\n        content: \"\\23\";\n        display: inline-block;\n        padding-right: 3px;\n        vertical-align: middle;\n    }\n\n    #TagsMultiSelect.e-multi-select-wrapper .e-chips .e-chips-close::before {\n        -webkit-text-fill-color: red;\n        color: red;\n        font-size: 14px;\n    }\n\n    #TagsMultiSelect.e-multiselect input.e-multiselect::placeholder {\n        color: red;\n    }\n\n    #TagsMultiSelect.e-multiselect.e-input-group.e-control-wrapper.e-control-container.e-float-input .e-float-text.e-label-top {\n        color: #2319b8;\n    }\n\n</style>");
    }

    /// <summary>
    /// Lays out the search box, the action row and the optional advanced panel, then one of the
    /// table or card views, depending on TableView.
    /// </summary>
    private void RenderContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "grid");

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "style", "display:flex; justify-content:center; width: 100%;");
        builder.OpenComponent<SfTextBox>(17);
        builder.AddAttribute(18, "CssClass", "e-icons e-search");
        // Uses TranslateTxt, so a missing key yields no placeholder rather than an exception.
        builder.AddAttribute(19, "Placeholder", TranslateTxt("Search by Product Name, Barcode, SKU, Supplier Code"));
        builder.AddAttribute(20, "Created", EventCallback.Factory.Create<object>(this, OnSearchBoxCreated));
        // Each value change from the box replaces GridQuery through OnSearchBoxInput.
        builder.AddAttribute(21, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, OnSearchBoxInput));
        builder.AddComponentReferenceCapture(22, value => SearchBox = (SfTextBox)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "d-flex justify-content-between align-items-end gap-2");
        builder.AddAttribute(26, "style", "margin: 1rem 0;");
        // Shows the add button only for editable lists whose permissions include ADD.
        if (!ViewOnly && perms.ContainsKey("ADD"))
        {
            builder.OpenComponent<MdButton>(27);
            builder.AddAttribute(28, "Color", MdButton.Colors.Blue);
            builder.AddAttribute(29, "IconClass", "e-icons e-plus");
            builder.AddAttribute(30, "OnClick", EventCallback.Factory.Create(this, AddProduct));
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(text => text.AddContent(32, TranslateTxt(AddButtonText))));
            builder.CloseComponent();
        }
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "d-flex gap-3 align-items-center");
        builder.OpenComponent<SfCheckBox<bool>>(35);
        builder.AddAttribute(36, "EnablePersistence", true);
        builder.AddAttribute(37, "Label", TranslateTxt("Table View"));
        builder.AddAttribute(38, "Checked", TableView);
        // Updating TableView swaps which view renders on the next render; Filter and ResetFilters
        // read the same flag.
        builder.AddAttribute(39, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => TableView = value));
        builder.AddAttribute(40, "CheckedExpression", (Expression<Func<bool>>)(() => TableView));
        builder.CloseComponent();
        builder.OpenComponent<MdButton>(42);
        builder.AddAttribute(43, "IsWhite", true);
        // Toggles the advanced-search panel; the label below switches between "Close" and "Open"
        // to match the current state.
        builder.AddAttribute(44, "OnClick", EventCallback.Factory.Create(this, () => ShowAdvancedSearch = !ShowAdvancedSearch));
        builder.AddAttribute(45, "IconClass", "fa-solid fa-cogs");
        builder.AddAttribute(46, "ChildContent", (RenderFragment)(text => text.AddContent(47, ShowAdvancedSearch
            ? TranslateTxt("Close") + " " + TranslateTxt("Advanced Search")
            : TranslateTxt("Open") + " " + TranslateTxt("Advanced Search"))));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        if (ShowAdvancedSearch)
        {
            RenderAdvancedSearch(builder);
        }
        if (TableView)
        {
            RenderTableView(builder, perms);
        }
        if (!TableView)
        {
            // The card view receives the same GridQuery and AdaptorUrl as the table and can write
            // a new URL back through AdaptorURLChanged.
            builder.OpenComponent<ProductsGridView>(290);
            builder.AddAttribute(291, "Perms", perms);
            builder.AddAttribute(292, "CardQuery", GridQuery);
            // Forwards the parent's ProductSelected callback, so card clicks reach the same
            // listener as grid double-clicks.
            builder.AddAttribute(293, "ProductSelected", EventCallback.Factory.Create<int>(this, ProductSelected));
            builder.AddAttribute(294, "ViewOnly", ViewOnly);
            builder.AddAttribute(295, "RedirectRoute", RedirectRoute);
            builder.AddAttribute(296, "AdaptorURL", AdaptorUrl);
            builder.AddAttribute(297, "AdaptorURLChanged", EventCallback.Factory.Create<string>(this, value => AdaptorUrl = value));
            builder.AddComponentReferenceCapture(298, value => ProductsCardView = (ProductsGridView)value);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Builds two auto-fit grid cells of at least 300px: the query-builder card, and a column
    /// holding the tags card above the Reset and Filter buttons.
    /// </summary>
    private void RenderAdvancedSearch(RenderTreeBuilder builder)
    {
        builder.OpenElement(48, "div");
        builder.AddAttribute(49, "style", "display: grid; padding: 2rem; grid-gap: 1rem; grid-template-columns: repeat(auto-fit, minmax(300px, 1fr));");

        builder.OpenComponent<SfCard>(50);
        builder.AddAttribute(51, "CssClass", "QueryBuilderCard");
        builder.AddAttribute(52, "ID", "QueryBuilder_Card");
        builder.AddAttribute(53, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<CardHeader>(54);
            card.AddAttribute(55, "Title", PDictionary.GetValueOrDefault("Custom Filter"));
            card.CloseComponent();
            card.OpenComponent<CardContent>(57);
            card.AddAttribute(58, "ChildContent", (RenderFragment)RenderQueryBuilder);
            card.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(147, "div");
        builder.AddAttribute(148, "class", "d-flex flex-column gap-3");
        builder.OpenComponent<SfCard>(149);
        builder.AddAttribute(150, "CssClass", "TagsCard");
        builder.AddAttribute(151, "ID", "Card");
        builder.AddAttribute(152, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<CardHeader>(153);
            card.AddAttribute(154, "Title", PDictionary.GetValueOrDefault("Filter by Tags"));
            card.CloseComponent();
            card.OpenComponent<CardContent>(156);
            card.AddAttribute(157, "ChildContent", (RenderFragment)RenderTagsFilter);
            card.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(199, "div");
        builder.AddAttribute(200, "class", "d-flex flex-row justify-content-end gap-3");
        builder.OpenComponent<MdButton>(201);
        builder.AddAttribute(202, "IconClass", "fa-solid fa-window-restore");
        builder.AddAttribute(203, "MinWidth", "20%");
        builder.AddAttribute(204, "FontSize", 1.5);
        builder.AddAttribute(205, "Color", MdButton.Colors.White);
        builder.AddAttribute(206, "OnClick", EventCallback.Factory.Create(this, ResetFilters));
        // Reset and Filter labels index PDictionary directly, so both keys must exist.
        builder.AddAttribute(207, "ChildContent", (RenderFragment)(text => text.AddContent(208, PDictionary["Reset"])));
        builder.CloseComponent();
        builder.OpenComponent<MdButton>(210);
        builder.AddAttribute(211, "IconClass", "fa-solid fa-sort-amount-asc");
        builder.AddAttribute(212, "MinWidth", "20%");
        builder.AddAttribute(213, "FontSize", 1.5);
        builder.AddAttribute(214, "Color", MdButton.Colors.Green);
        builder.AddAttribute(215, "OnClick", EventCallback.Factory.Create(this, Filter));
        builder.AddAttribute(216, "ChildContent", (RenderFragment)(text => text.AddContent(217, PDictionary["Filter"])));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderQueryBuilder(RenderTreeBuilder builder)
    {
        // Starts from ProductSearchState combined with "and". The header template replaces the
        // default header with one add-condition button, and reference capture stores the builder
        // for Filter and ResetFilters.
        builder.OpenComponent<SfQueryBuilder<ProductListDto>>(59);
        builder.AddAttribute(60, "ID", "QueryBuilder");
        builder.AddAttribute(61, "DataSource", Productslist);
        builder.AddAttribute(62, "EnablePersistence", true);
        builder.AddAttribute(63, "ChildContent", (RenderFragment)(queryBuilder =>
        {
            queryBuilder.OpenComponent<QueryBuilderEvents<ProductListDto>>(64);
            queryBuilder.CloseComponent();

            queryBuilder.OpenComponent<QueryBuilderRule>(66);
            queryBuilder.AddAttribute(67, "Condition", "and");
            queryBuilder.AddAttribute(68, "Rules", ProductSearchState);
            queryBuilder.CloseComponent();

            queryBuilder.OpenComponent<QueryBuilderTemplates>(70);
            // Each group header gets its own button, which passes that header's model to
            // AddCondition so the rule lands in the right group.
            queryBuilder.AddAttribute(71, "HeaderTemplate", (RenderFragment<HeaderTemplateModel>)(header => button =>
            {
                button.OpenComponent<SfButton>(72);
                button.AddAttribute(73, "CssClass", "e-custom-button e-icons e-plus");
                button.AddAttribute(74, "Content", PDictionary["Add a Condition"]);
                button.AddAttribute(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, e => AddCondition(e, header)));
                button.CloseComponent();
            }));
            queryBuilder.CloseComponent();

            queryBuilder.OpenComponent<QueryBuilderColumns>(77);
            queryBuilder.AddAttribute(78, "ChildContent", (RenderFragment)RenderQueryBuilderColumns);
            queryBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(145, value => ProductsQueryBuilderComp = (SfQueryBuilder<ProductListDto>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Defines which ProductListDto fields can be filtered. String fields use textOperators and
    /// numeric fields use numbersOperators. Id fields use DropDownsOperators with a custom picker
    /// as the value editor.
    /// </summary>
    private void RenderQueryBuilderColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<QueryBuilderColumn>(79);
        builder.AddAttribute(80, "Field", "ProductName");
        builder.AddAttribute(81, "Label", PDictionary["Product Name"]);
        builder.AddAttribute(82, "Type", ColumnType.String);
        builder.AddAttribute(83, "Operators", textOperators);
        builder.CloseComponent();

        builder.OpenComponent<QueryBuilderColumn>(85);
        builder.AddAttribute(86, "Field", "Cost");
        builder.AddAttribute(87, "Label", PDictionary["Cost"]);
        builder.AddAttribute(88, "Type", ColumnType.Number);
        builder.AddAttribute(89, "Operators", numbersOperators);
        builder.CloseComponent();

        builder.OpenComponent<QueryBuilderColumn>(91);
        builder.AddAttribute(92, "Field", "Retail");
        builder.AddAttribute(93, "Label", PDictionary["Retail"]);
        builder.AddAttribute(94, "Type", ColumnType.Number);
        builder.AddAttribute(95, "Operators", numbersOperators);
        builder.CloseComponent();

        builder.OpenComponent<QueryBuilderColumn>(97);
        builder.AddAttribute(98, "Field", "Stock");
        builder.AddAttribute(99, "Label", PDictionary["Stock"]);
        builder.AddAttribute(100, "Type", ColumnType.Number);
        builder.AddAttribute(101, "Operators", numbersOperators);
        builder.CloseComponent();

        builder.OpenComponent<QueryBuilderColumn>(103);
        builder.AddAttribute(104, "Field", "CategoryId");
        builder.AddAttribute(105, "Label", PDictionary["Category"]);
        builder.AddAttribute(106, "Type", ColumnType.Number);
        builder.AddAttribute(107, "Operators", DropDownsOperators);
        builder.AddAttribute(108, "ChildContent", (RenderFragment)(column =>
        {
            column.OpenComponent<QueryBuilderTemplates>(109);
            column.AddAttribute(110, "ValueTemplate", (RenderFragment<RuleModel>)(rule => value =>
            {
                // The cast expects rule.Value to hold a boxed int or null; ChangeValue stores an
                // int, so values set through the picker read back correctly.
                int? categoryId = (int?)rule.Value;
                value.OpenComponent<SearchProductsCategories>(111);
                value.AddAttribute(112, "SelectedCategoryId", categoryId);
                value.AddAttribute(113, "SelectedCategoryIdChanged", EventCallback.Factory.Create<int?>(this, id => ChangeValue(id, rule)));
                value.CloseComponent();
            }));
            column.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<QueryBuilderColumn>(115);
        builder.AddAttribute(116, "Field", "SupplierId");
        builder.AddAttribute(117, "Label", PDictionary["Supplier"]);
        builder.AddAttribute(118, "Type", ColumnType.Number);
        builder.AddAttribute(119, "Operators", DropDownsOperators);
        builder.AddAttribute(120, "ChildContent", (RenderFragment)(column =>
        {
            column.OpenComponent<QueryBuilderTemplates>(121);
            column.AddAttribute(122, "ValueTemplate", (RenderFragment<RuleModel>)(rule => value =>
            {
                // Like the category column: the cast expects a boxed int, and picker changes go
                // through ChangeValue.
                int? supplierId = (int?)rule.Value;
                value.OpenComponent<SearchSuppliers>(123);
                value.AddAttribute(124, "SupplierIdValue", supplierId);
                value.AddAttribute(125, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, id => ChangeValue(id, rule)));
                value.CloseComponent();
            }));
            column.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<QueryBuilderColumn>(127);
        builder.AddAttribute(128, "Field", "ProductTypeId");
        builder.AddAttribute(129, "Label", PDictionary["Product Type"]);
        builder.AddAttribute(130, "Type", ColumnType.Number);
        builder.AddAttribute(131, "Operators", DropDownsOperators);
        builder.AddAttribute(132, "ChildContent", (RenderFragment)(column =>
        {
            column.OpenComponent<QueryBuilderTemplates>(133);
            column.AddAttribute(134, "ValueTemplate", (RenderFragment<RuleModel>)(rule => value =>
            {
                // Convert.ToByte accepts the int stored by ChangeValue, e.g. 3 becomes (byte)3; a
                // stored value above 255 throws OverflowException.
                byte? productTypeId = rule.Value == null ? null : Convert.ToByte(rule.Value);
                value.OpenComponent<SfDropDownList<byte?, ProductTypeDto>>(135);
                value.AddAttribute(136, "DataSource", ProductTypes);
                value.AddAttribute(137, "Value", productTypeId);
                value.AddAttribute(138, "ValueChanged", EventCallback.Factory.Create<byte?>(this, id => ChangeValue(id, rule)));
                value.AddAttribute(139, "ChildContent", (RenderFragment)(dropDown =>
                {
                    dropDown.OpenComponent<DropDownListFieldSettings>(140);
                    // Shows TypeName, which OnInitializedAsync may have replaced with the foreign
                    // name, and stores the Id as the rule value.
                    dropDown.AddAttribute(141, "Text", "TypeName");
                    dropDown.AddAttribute(142, "Value", "Id");
                    dropDown.CloseComponent();
                    dropDown.OpenComponent<DropDownListEvents<byte?, ProductTypeDto>>(144);
                    dropDown.CloseComponent();
                }));
                value.CloseComponent();
            }));
            column.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds two disabled text boxes that form a read-only label row, then the multi-select, whose
    /// options load from api/Tags through a Web API adaptor.
    /// </summary>
    private void RenderTagsFilter(RenderTreeBuilder builder)
    {
        builder.OpenElement(158, "div");
        builder.AddAttribute(159, "class", "d-flex flex-column gap-2");

        builder.OpenElement(160, "div");
        builder.AddAttribute(161, "class", "d-flex flex-row gap-2");
        builder.OpenComponent<SfTextBox>(162);
        builder.AddAttribute(163, "ID", "tagTextBox");
        builder.AddAttribute(164, "CssClass", "e-outline");
        builder.AddAttribute(165, "FloatLabelType", FloatLabelType.Auto);
        builder.AddAttribute(166, "Enabled", false);
        builder.AddAttribute(167, "Value", PDictionary["Product Tags"]);
        builder.CloseComponent();
        builder.OpenComponent<SfTextBox>(169);
        builder.AddAttribute(170, "ID", "tagTextBox");
        builder.AddAttribute(171, "CssClass", "e-outline");
        builder.AddAttribute(172, "FloatLabelType", FloatLabelType.Auto);
        builder.AddAttribute(173, "Enabled", false);
        builder.AddAttribute(174, "Value", PDictionary["Contain"]);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<SfMultiSelect<string[], TagVM>>(176);
        builder.AddAttribute(177, "ID", "TagsMultiSelect");
        builder.AddAttribute(178, "Placeholder", PDictionary["Select Product Tags"]);
        builder.AddAttribute(179, "FloatLabelType", FloatLabelType.Never);
        builder.AddAttribute(180, "Mode", VisualMode.Box);
        builder.AddAttribute(181, "AllowFiltering", true);
        builder.AddAttribute(182, "EnablePersistence", true);
        builder.AddAttribute(183, "Value", tagsArray);
        // Two-way binding: each selection change replaces tagsArray, which Filter reads later.
        builder.AddAttribute(184, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => tagsArray = value));
        builder.AddAttribute(185, "ValueExpression", (Expression<Func<string[]>>)(() => tagsArray));
        builder.AddAttribute(186, "ChildContent", (RenderFragment)(multiSelect =>
        {
            multiSelect.OpenComponent<SfDataManager>(187);
            multiSelect.AddAttribute(188, "Url", "api/Tags");
            multiSelect.AddAttribute(189, "Adaptor", Adaptors.WebApiAdaptor);
            multiSelect.CloseComponent();
            multiSelect.OpenComponent<MultiSelectEvents<string[], TagVM>>(191);
            multiSelect.AddAttribute(192, "Cleared", EventCallback.Factory.Create<MouseEventArgs>(this, TagsCleared));
            multiSelect.CloseComponent();
            multiSelect.OpenComponent<MultiSelectFieldSettings>(194);
            // Both Value and Text use TagName, so tagsArray holds tag names, and Filter sends
            // those names as tags= values.
            multiSelect.AddAttribute(195, "Value", "TagName");
            multiSelect.AddAttribute(196, "Text", "TagName");
            multiSelect.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(197, value => tagsMultiSelect = (SfMultiSelect<string[], TagVM>)value);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderTableView(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        // Reads rows from AdaptorUrl through a Web API adaptor and applies GridQuery; sorting,
        // paging, persistence and a column chooser are turned on.
        builder.OpenComponent<SfGrid<ProductListDto>>(218);
        builder.AddAttribute(219, "Query", GridQuery);
        builder.AddAttribute(220, "AllowSorting", true);
        builder.AddAttribute(221, "AllowPaging", true);
        builder.AddAttribute(222, "AllowTextWrap", true);
        builder.AddAttribute(223, "EnableStickyHeader", true);
        builder.AddAttribute(224, "EnablePersistence", true);
        builder.AddAttribute(225, "Width", "auto");
        builder.AddAttribute(226, "EnableAdaptiveUI", true);
        builder.AddAttribute(227, "AdaptiveUIMode", AdaptiveMode.Mobile);
        builder.AddAttribute(228, "RowRenderingMode", RowDirection.Vertical);
        builder.AddAttribute(229, "ShowColumnChooser", true);
        builder.AddAttribute(230, "Toolbar", new List<string>() { "ColumnChooser" });
        builder.AddAttribute(231, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridEvents<ProductListDto>>(232);
            grid.AddAttribute(233, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<ProductListDto>>(this, TableViewRowDataBound));
            // Double-clicking a row either raises ProductSelected or navigates, as
            // RecordDoubleClickHandler decides.
            grid.AddAttribute(234, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<ProductListDto>>(this, RecordDoubleClickHandler));
            grid.CloseComponent();

            grid.OpenComponent<SfDataManager>(236);
            grid.AddAttribute(237, "Data", Productslist);
            grid.AddAttribute(238, "Adaptor", Adaptors.WebApiAdaptor);
            grid.AddAttribute(239, "Url", AdaptorUrl);
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(241);
            grid.AddAttribute(242, "ChildContent", (RenderFragment)(columns => RenderGridColumns(columns, perms)));
            grid.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(289, value => ProductsGrid = (SfGrid<ProductListDto>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Category, Name, SKU, Barcode, Price and Tags always show. Cost (with VCOST), Qty and
    /// Reference are added only when ViewOnly is false.
    /// </summary>
    private void RenderGridColumns(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        builder.OpenComponent<GridColumn>(243);
        builder.AddAttribute(244, "Field", "Category");
        builder.AddAttribute(245, "HeaderText", PDictionary["Category"]);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(247);
        builder.AddAttribute(248, "Width", "30%");
        builder.AddAttribute(249, "HeaderText", PDictionary["Name"]);
        builder.AddAttribute(250, "Template", (RenderFragment<object>)(context => cell =>
        {
            var product = context as ProductListDto;
            string name = product.ProductName ?? "";
            // Uses ProductName2 when the UI language is not the company default and the name is
            // non-blank, e.g. "  " keeps ProductName.
            if (!CurrentLangISDefault && product.ProductName2 != null && product.ProductName2.Trim().Length > 0)
            {
                name = product.ProductName2;
            }
            cell.OpenElement(251, "b");
            // Disabled products get a red "(Deactivated)" prefix inside the bold name.
            if (product.Disabled)
            {
                cell.OpenElement(252, "b");
                cell.AddAttribute(253, "style", "color:red;");
                cell.AddContent(254, " (");
                cell.AddContent(255, PDictionary["Deactivated"]);
                cell.AddContent(256, ") \u00A0 \u00A0");
                cell.CloseElement();
            }
            cell.AddContent(257, name);
            cell.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(259);
        builder.AddAttribute(260, "Field", "SKU");
        builder.AddAttribute(261, "HeaderText", PDictionary["SKU"]);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(263);
        builder.AddAttribute(264, "Field", "Barcode");
        builder.AddAttribute(265, "HeaderText", PDictionary["Barcode"]);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(267);
        builder.AddAttribute(268, "Field", "Retail");
        builder.AddAttribute(269, "HeaderText", PDictionary["Price"]);
        builder.AddAttribute(270, "Template", (RenderFragment<object>)(context => cell =>
        {
            var product = context as ProductListDto;
            cell.OpenElement(271, "p");
            // A null product or a null Retail renders 0, followed by the company's currency name.
            cell.AddContent(272, (product?.Retail).GetValueOrDefault());
            cell.AddContent(273, " ");
            cell.AddContent(274, SharedAuthService.ActiveCompany.CurrencyName);
            cell.CloseElement();
        }));
        builder.CloseComponent();

        if (!ViewOnly)
        {
            if (perms.ContainsKey("VCOST"))
            {
                builder.OpenComponent<GridColumn>(275);
                builder.AddAttribute(276, "Field", "Cost");
                builder.AddAttribute(277, "HeaderText", PDictionary["Cost"]);
                builder.CloseComponent();
            }
            builder.OpenComponent<GridColumn>(278);
            builder.AddAttribute(279, "Field", "Stock");
            builder.AddAttribute(280, "HeaderText", PDictionary["Qty"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(282);
            builder.AddAttribute(283, "Field", "ProductSupplierCode");
            builder.AddAttribute(284, "HeaderText", PDictionary["Reference"]);
            builder.CloseComponent();
        }

        builder.OpenComponent<GridColumn>(285);
        // Sorting is turned off for this column, while the other columns keep the grid's sorting.
        builder.AddAttribute(286, "Field", "TagString");
        builder.AddAttribute(287, "AllowSorting", false);
        builder.AddAttribute(288, "HeaderText", PDictionary["Tags"]);
        builder.CloseComponent();
    }
    #endregion

}
