/*
 * Shows a dialog that lists the products missing a supplier reference for one supplier and saves
 * the references typed for them in one call. A parent first calls
 * CheckMultipleProductSupRefMissing, which stores the supplier, loads the products still missing
 * references and opens the dialog. AddProRef then validates the input, saves it through
 * PurchaseOrderService, reports back through OnRefsAdded and closes the dialog. PODictionary
 * supplies the translated toast texts.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    [Route("/AddMultipleProductReferences")]
    public partial class AddMultipleProductReference : ComponentBase
    {
        [Inject]
        public IPurchaseOrderService PurchaseOrderService { get; set; }

        [Inject]
        private IToastService _ToastService { get; set; }

        [Parameter]
        public int? SupplierId { get; set; }

        [Parameter]
        public EventCallback<string> ProductRef { get; set; }

        [Parameter]
        public EventCallback<string> OnRefsAdded { get; set; }

        [Parameter]
        public Dictionary<string, string> PODictionary { get; set; } = new();

        bool IsVisible { get; set; }

        IEnumerable<ProductForSearch> SearchedProducts { get; set; } = Enumerable.Empty<ProductForSearch>();

        public string ReferenceNumber { get; set; } = string.Empty;

        /// <summary>
        /// Looks up Txt as a key in PODictionary through DictionaryExtension.GetValueOrDefault;
        /// every toast in this dialog goes through it.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return DictionaryExtension.GetValueOrDefault(PODictionary, Txt);
        }

        /// <summary>
        /// Clears the supplier and the product list after a successful save. ReferenceNumber and
        /// IsVisible are left to the callers.
        /// </summary>
        public void ResetValues()
        {
            SupplierId = null;
            SearchedProducts = new List<ProductForSearch>();
        }

        public async Task AddProRef()
        {
            // Checks the trimmed length, so " AB " passes while "A" or "  " blocks the save, but
            // the untrimmed value is what gets saved. An empty product list passes this check.
            if (SearchedProducts.Any(p => p.ProductReference == null || p.ProductReference.Trim().Length < 2))
            {
                _ToastService.ShowInfo(TranslateTxt("All Product Supplier References are required and must be longer than TWO character"));
                return;
            }

            // Treats both null and 0 as no supplier, which is what lets the (int) cast below go
            // through.
            if (SupplierId is null or 0)
            {
                _ToastService.ShowInfo(TranslateTxt("No Supplier is Selected"));
                return;
            }

            try
            {
                var ProductsToSave = new List<ProductSupplierReferenceDto>();

                foreach (var item in SearchedProducts)
                {
                    // Builds one DTO per listed product, all with the same SupplierId. Null
                    // references were already rejected above, so the null-coalesce only acts as a
                    // guard.
                    var productToSave = new ProductSupplierReferenceDto
                    {
                        ProductId = item.Id,
                        ProductReference = item.ProductReference ?? string.Empty,
                        SupplierId = (int)SupplierId
                    };

                    ProductsToSave.Add(productToSave);
                }

                await PurchaseOrderService.CreateMultipleProductRef(ProductsToSave);
                // Runs only after the save completes and hands back the document number kept by
                // CheckMultipleProductSupRefMissing, so the parent can carry on with that
                // document.
                await OnRefsAdded.InvokeAsync(ReferenceNumber);

                ResetValues();
                IsVisible = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false when the service reports no missing references, and the dialog stays
        /// closed. Otherwise it fills the dialog with those products, shows it and returns true.
        /// SupplierId is stored before the check either way, so a later AddProRef saves under this
        /// supplier.
        /// </summary>
        public async Task<bool> CheckMultipleProductSupRefMissing(int supplierId, IEnumerable<int> productsIds, string documentRefNumber = null)
        {
            SupplierId = supplierId;
            var missingRefProducts = await PurchaseOrderService.CheckMultipleProductSupRef(supplierId, productsIds);

            if (!missingRefProducts.Any())
            {
                // Products refs are ok
                return false;
            }

            // Keep the passed reference number so it is handed on once the refs are added
            if (documentRefNumber is not null)
            {
                ReferenceNumber = documentRefNumber;
            }

            SearchedProducts = missingRefProducts;
            IsVisible = true;
            // Needed because this method is called from parent code rather than from one of this
            // component's own UI events, so Blazor would not re-render the dialog by itself.
            StateHasChanged();

            // Products refs are missing
            return true;
        }

    }
}
