/*
 * Backs a product details form: on first load it reads the user's default location, the company's
 * decimal places and language, three policy flags and the location's price group. Each time
 * parameters are set it reloads the company stock record for the bound product, derives the base
 * unit name and checks whether the opening balance may be edited, seeding the local stock and cost
 * fields. SaveChanges validates the name and, when permission, location and editability allow,
 * creates an opening balance and mirrors it into the product and the local stock record. Swipe
 * gestures on the tabs are cancelled.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions;
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Domain;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Blazored.Toast.Services;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetailsComponents;

public partial class ProductDetailsComponent : ComponentBase
{
    [Inject] public LanguageHelper _languageHelper { set; get; }
    [Inject] public IProductsService ProductsService { get; set; }
    [Inject] public SharedAuthService SharedAuthService{ get; set; }
    [Inject] public IToastService ToastService { get; set; }
    [Inject] public IPolicySetupService policyService { get; set; }
    [Inject] public IPriceGroupService PriceGroupService { get; set; }

    [CascadingParameter]
    public Error Error { get; set; } = new();

    [Parameter] public string ApiAddress { get; set; } = string.Empty;
    [Parameter] public bool EditState { get; set; } = false;
    [Parameter] public bool Disabled { get; set; } = false;
    [Parameter] public bool HasVariants { get; set; } = false;
    [Parameter] public int CategoryId { get; set; } = 0;
    [Parameter] public bool Expires { get; set; } = false;
    [Parameter] public int? UnitCategory { get; set; } = null;
    /// <summary>
    /// Returns null when the key is missing, since the dictionary's GetValueOrDefault yields the
    /// default for a string.
    /// </summary>
    public string Translate(string key) => PDictionary.GetValueOrDefault(key);

    [Parameter] public NewProductDto Product { get; set; } = new();
    [Parameter] public Dictionary<string, string> Perms { get; set; } = new();
    [Parameter] public Dictionary<string, string> PDictionary { get; set; } = new();
    public CompanyProductStock? ProductStockInCompany { get; set; }
    public UserLocationAccessView UserLocation { get; set; } = new();
    [Parameter] public int? ScreenExpCAllerID { get; set; } = 2;
    [Parameter] public ProductTax? SalesTax { get; set; }

    public bool LocationIsInventory { get; set; }
    public bool CanEditStock { get; set; }
    public byte decimalplaces { get; set; }

    /// <summary>
    /// Editable opening-balance quantity and cost; they keep 0 or their previous values unless
    /// editing is allowed and a stock record exists.
    /// </summary>
    public double stock { get; set; }
    public double cost { get; set; }
    public bool DefaultLangIsAR { get; set; }
    public bool ShowBarcode { get; set; } = true;
    public bool TaxPolicy { get; set; } = true;
    public bool AllowEditingPrice { get; set; } = false;
    public PriceGroups LocationPriceGroup { get; set; } = new();
    /// <summary>
    /// Attribute map that caps an input at 200 characters.
    /// </summary>
    public Dictionary<string, object> Max200Chars { get; set; } = new() { { "maxlength", "200" } };

    protected override async Task OnInitializedAsync()
    {
        try
        {
            UserLocation = await SharedAuthService.GetUserDefaultLocation();
            LocationIsInventory = UserLocation.IsInventory;
            decimalplaces = SharedAuthService.ActiveCompany.DecimalPlaces;
            DefaultLangIsAR = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == "ar";
            // The policies are awaited in turn, so if one call throws, the later flags keep their
            // defaults (barcode shown, price editing off, tax policy on).
            ShowBarcode = (await policyService.getSinglePolicy(PolicyEnum.GetBarcodeReadMethod)).PolicyValue;
            AllowEditingPrice = (await policyService.getSinglePolicy(PolicyEnum.AllowEditingPrice)).PolicyValue;
            TaxPolicy = (await policyService.getSinglePolicy(PolicyEnum.AllowNoneTax)).PolicyValue;
            LocationPriceGroup = await PriceGroupService.GetPriceGroupByLocation();
        }
        catch (Exception e)
        {
            // Error comes from a cascading parameter and falls back to a fresh instance when none
            // is cascaded.
            await Error.ProcessError(e,_languageHelper.IsRTL);
        }
    }



    protected override async Task OnParametersSetAsync()
    {
        try
        {
            // Runs on every parameter set, so the stock record is fetched again whenever the
            // parent passes parameters.
            ProductStockInCompany = await ProductsService.CompanyProductStock(Product.Id);
            // The base unit is the one whose PackUnits equals 1; with no such unit, or no units at
            // all, the name becomes empty.
            Product.BaseUnitName = Product.ProductUnits?.FirstOrDefault(u => u.PackUnits == 1)?.UoMName ?? string.Empty;
            CanEditStock = await ProductsService.CanEditProductOB(Product.Id);

            // Seed the editable values only when an opening balance can be edited and a stock
            // record came back.
            if(CanEditStock && ProductStockInCompany != null)
            {
                cost = Product.Cost.GetValueOrDefault();
                stock = Product.StockQuantity.GetValueOrDefault();
            }

        }
        catch (Exception e)
        {
            await Error.ProcessError(e,_languageHelper.IsRTL);
        }
    }

    #region TabControls

    #region Ops

    public async Task<bool> SaveChanges()
    {
        try
        {
            if (Product.ProductName.IsNullOrEmpty())
            {
                // The indexer throws if the key is absent from PDictionary; the general catch then
                // reports it and returns false.
                ToastService.ShowWarning(PDictionary["You must Enter the Product Name in the Main Language of the company"]);
                return false;
            }

            if (Perms.ContainsKey("EditStock") && !Disabled)
            {
                if (LocationIsInventory)
                {
                    if (CanEditStock)
                    {
                        // Acts only when a value is positive and differs from the product.
                        // Example: stock 10, cost 0 against a stored stock of 0 counts as changed
                        // and is rejected below; stock 10, cost 5 matching the product's 10 and 5
                        // is skipped. A null StockQuantity always counts as different.
                        if (((stock > 0 || cost > 0) && (stock != Product.StockQuantity || cost != Product.Cost.GetValueOrDefault())))
                        {
                            if (stock <= 0 || cost <= 0)
                            {
                                ToastService.ShowWarning(PDictionary["Creating an Opening Balance Requires that both Cost and Stock are Greater than ZERO"]);
                                return false;
                            }

                            // After the server call succeeds, the local record and product are
                            // updated, so saving again with the same values passes the change
                            // check untouched.
                            await ProductsService.CreateNewProductStock(Product.Id, stock, cost);
                            ProductStockInCompany = new CompanyProductStock()
                            {
                                AvgCost = cost,
                                InitialCost = cost,
                                StockQty = stock,
                                CompanyId = SharedAuthService.ActiveCompany.Id,
                                ProductId = Product.Id
                            };
                            Product.StockQuantity = stock;
                            Product.Cost = cost;
                        }
                    }
                }
            }

            return true;
        }
        catch (HttpRequestException httpRequestException)
        {
            // Request failures return false without going through Error.
            return false;
        }
        catch (Exception e)
        {
            await Error.ProcessError(e,_languageHelper.IsRTL);
            return false;
        }
    }

    #endregion

    #region FrontEnd Code


    public void Select(SelectingEventArgs args)
    {
        // Cancelling swiped selections leaves only direct clicks able to switch tabs.
        if (args.IsSwiped)
        {
            args.Cancel = true;
        }
    }

    #endregion


    #endregion
}
