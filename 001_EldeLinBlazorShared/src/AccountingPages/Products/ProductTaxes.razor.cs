/*
 * Code-behind for an authorized page that lets a user set the sales tax and purchase tax of each
 * product. On load it fetches a translation dictionary and the tax list, splits the taxes into
 * sale and purchase choices, and only then sets renderPage. As grid rows bind, each row gets an
 * image from the products service or a placeholder path. EditProduct opens the edit dialog for a
 * row, and UpdateProductTaxes sends that row's ids to the service, closes the dialog and refreshes
 * the grid. Errors go to the cascaded Error component.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.Products
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/ProductTaxes")]
    public partial class ProductTaxes
    {
        [CascadingParameter]
        public EldeLin.Blazor.Shared.Shared.Error Error { get; set; } = new EldeLin.Blazor.Shared.Shared.Error();

        [Inject]
        public IProductsService ProductsService { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        [Inject]
        public ITaxesService TaxesService { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public IToastService ToastService { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        public string TranslateTxt(string Txt)
        {
            // Returns null for any text missing from the dictionary, including every lookup made
            // before the dictionary has loaded.
            return PDictionary.GetValueOrDefault(Txt);
        }

        public List<ProductTaxesList> ProductList { get; set; } = new();
        public SfGrid<ProductTaxesList> ProductsGrid = new SfGrid<ProductTaxesList>();
        public ProductTaxesList SelectedProduct { get; set; } = new();
        public bool renderPage { get; set; }

        public List<TaxesView> TaxesList { get; set; } = new();
        public List<TaxesView> SaleTaxesList { get; set; } = new();
        public List<TaxesView> PurchaseTaxesList { get; set; } = new();
        public bool EditDialogOpen { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                PDictionary = await DictionaryService.GetDictionary(292);
                TaxesList = (await TaxesService.GetTaxes()).ToList();
                // Taxes with TaxTypeId 2 are left out of the sale list and those with 1 out of the
                // purchase list, so a tax with any other type id, such as 3, appears in both
                // lists.
                SaleTaxesList = TaxesList.Where(t => t.TaxTypeId != 2).ToList();
                PurchaseTaxesList = TaxesList.Where(t => t.TaxTypeId != 1).ToList();
                // Set only after every load succeeds, so on an exception it stays false.
                renderPage = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        public async Task RowDataBoundHandler(RowDataBoundEventArgs<ProductTaxesList> args)
        {
            // A null path and an empty path both get the placeholder; any other path is fetched
            // again each time the row binds.
            if (args.Data.ProductImage != null && args.Data.ProductImage.Length > 0)
            {
                var imgPath = args.Data.ProductImage;
                var response = await ProductsService.GetBase64Image(imgPath);
                args.Data.Base64Image = response.Base64;
            }
            else
            {
                args.Data.Base64Image = "PlaceholderImages/NoImage.jpg";
            }
        }
        //Product Search
        public async void OnInput(InputEventArgs args)
        {
            // Searches the grid with the text current at each input event.
            await ProductsGrid.SearchAsync(args.Value);
        }


        public void EditProduct(ProductTaxesList product)
        {
            // The row object itself is kept, not a copy, so any change made through
            // SelectedProduct also changes that grid row.
            SelectedProduct = product;
            EditDialogOpen = true;
            StateHasChanged();
        }

        public async Task UpdateProductTaxes()
        {
            try
            {
                await ProductsService.UpdateProductTaxes(SelectedProduct.ProductMasterId, SelectedProduct.SalesTaxId, SelectedProduct.PurchaseTaxId);
                // The dialog closes and the grid refreshes only if the update call returns without
                // throwing; otherwise the dialog stays open.
                EditDialogOpen = false;
                await ProductsGrid.Refresh();
                ToastService.ShowSuccess(TranslateTxt("Product Taxes Saved Successfully"));
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        public void GoToCategories()
        {
            // The relative route is resolved against the app's base URI.
            NavigationManager.NavigateTo("Retail");
        }
    }
}
