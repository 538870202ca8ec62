/*
 * Loads the data a product card needs each time its parameters are set. It fetches dictionary 302
 * into PDictionary, replaces the passed product with one fetched by ProductId when that id is
 * nonzero, and then, if there is a product, loads its company stock (when ShowStockInfo is true)
 * and its featured image. The dic flag is set to true after these awaits finish, so it marks that
 * loading is done.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
    public partial class ProductDetailsCard : ComponentBase
    {
        [CascadingParameter]
        public string ApiAddress { get; set; }
        [Inject]
        public SharedAuthService SharedAuthService { get; set; }
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        [Inject]
        public IProductsService ProductsService { get; set; }
        [Parameter]
        public ProductForSearch product { get; set; }
        [Parameter]
        public int ProductId { get; set; }
        [Parameter]
        public bool ShowSuppliers { get; set; } = true;
        [Parameter]
        public bool ShowUnits { get; set; } = true;
        [Parameter]
        public bool ShowStockInfo { get; set; } = true;
        [Parameter]
        public bool ShowDeleteIcon { get; set; } = false;
        [Parameter]
        public EventCallback OnDelete { get; set; }
        public CompanyProductStock ProductStockInCompany { get; set; } = new();
        public bool ShowStockDetails { get; set; } = false;
       
        public Dictionary<string, string> PDictionary { get; set; } = new();
        public bool dic { get; set; } = false ;
        protected async override Task OnParametersSetAsync()
        {
            try
            {
                PDictionary = await Dictionary.GetDictionary(302);
                // A nonzero ProductId overrides the product parameter. A ProductId of zero keeps
                // whatever product the parent passed in.
                if (ProductId != 0)
                {
                    product = await ProductsService.GetProductForSearch(ProductId);
                }
                if (product != null)
                {
                    if (ShowStockInfo) { 
                        var stk = await ProductsService.CompanyProductStock(product.Id);
                        // A null stock result falls back to an empty CompanyProductStock, so
                        // ProductStockInCompany is never left null.
                        ProductStockInCompany = stk ?? new();
                    }
                    // A null or empty FeaturedImagePath skips the image request, and Base64Image
                    // keeps its current value.
                    if (product.FeaturedImagePath != null && product.FeaturedImagePath.Length > 0)
                    {
                        var imageurl = product.FeaturedImagePath;
                        var image = await ProductsService.GetBase64Image(imageurl);
                        product.Base64Image = image.Base64;
                    }
                }
                dic = true;
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so a failed load leaves dic false.
                throw;
            }
        }

    }
}
