/*
 * Runs a dialog that adds one supplier reference to one product. OpenDialog shows the dialog for a
 * supplier, and ChangeProduct and CheckInput keep the chosen product and the typed reference, with
 * EnableAdd following the input length. AddProRef saves the reference as the main one for that
 * supplier, passes it on through ProductRef and resets the dialog. A failed save shows an error
 * toast and leaves the dialog open with its values.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using Blazored.Toast.Services;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public partial class AddProductReference : ComponentBase
    {

        bool IsVisible { get; set; }

        bool EnableAdd { get; set; }

        int ProductId { get; set; }

        [Parameter]
        public int? SupplierId { get; set; }

        string ProductReference { get; set; }

        bool IsSupplierChoosen { get; set; }

        ProductForSearch SearchedProducts { get; set; }

        // If Validate WorkFlow is enabled in the UI we emit the ref to it from here
        // so when the product gets its ref we can revalidate the item again
        [Parameter]
        public EventCallback<string> ProductRef { get; set; }


        [Parameter]
        public Dictionary<string, string> PODictionary { get; set; }



        [Inject]
        public IPurchaseOrderService  PurchaseOrderService { get; set; }

        [Inject]
        private IToastService _ToastService { get; set; }

        /// <summary>
        /// supplierId may be null. StateHasChanged is needed because this method can be called from
        /// outside this component's own events.
        /// </summary>
        public void OpenDialog(int? supplierId = null)
        {
            IsVisible = true;
            SupplierId = supplierId;
            StateHasChanged();
        }

        public void ResetValues()
        {
            ProductId = 0;
            // Sets SupplierId to 0 rather than null, so a later save without a new OpenDialog
            // would send supplier 0.
            SupplierId = 0;
            ProductReference = string.Empty;
            IsSupplierChoosen = false;
            // Uses a fresh empty ProductForSearch instead of null, which keeps SearchedProducts.Id
            // readable in AddProRef after a reset.
            SearchedProducts = new ProductForSearch();
        }

        public void ChangeProduct(ProductForSearch product)
        {
            SearchedProducts = product;

        }
        public void SupplierChanged(bool arg)
        {
            IsSupplierChoosen = arg;
        }

        public void VisibleChanged(bool args)
        {
            IsVisible = args;
        }

        public async Task AddProRef()
        {
            // Repeats the two-character rule from CheckInput. Unlike the multiple-reference
            // dialog, the length is not trimmed here, so "  " passes.
            if (ProductReference == null || ProductReference.Length < 2)
            {
                _ToastService.ShowError("Please type reference with 2 or more characters");
                return;
            }

            try
            {
                ProductSupplierReferenceDto productSupplierReferenceDto = new();
                productSupplierReferenceDto.ProductId = SearchedProducts.Id;
                productSupplierReferenceDto.ProductReference = ProductReference;
                // Each reference saved here is flagged as the main one for the product and
                // supplier.
                productSupplierReferenceDto.IsMain = true;
                // A null SupplierId becomes 0.
                productSupplierReferenceDto.SupplierId = SupplierId.GetValueOrDefault();

                await PurchaseOrderService.CreateProductRef(productSupplierReferenceDto);

                //To worklflow Edit/View
                ProductRef.InvokeAsync(ProductReference);

                ResetValues();
                IsVisible = false;

            }
            catch (Exception)
            {
                // The toast is the only report of the failure. ResetValues is skipped, so the
                // typed reference and the chosen product remain for another try.
                _ToastService.ShowError("The product reference could not be saved");
            }

        }

        public void CheckInput(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            // Runs on each input change: "A" sets EnableAdd to false, "AB" sets it to true.
            ProductReference = args.Value.ToString();

            if (ProductReference == null || ProductReference.Length < 2)
            {
                EnableAdd = false;
                return;
            }

            EnableAdd = true;
        }

    }
}
