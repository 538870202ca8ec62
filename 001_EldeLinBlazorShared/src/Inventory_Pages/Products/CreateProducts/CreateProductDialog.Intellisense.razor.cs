/*
 * Backs the product-creation dialog: on start it loads the variant list, takes a variant id from
 * the visual settings and starts from the selected product when one is given. Lookups fill the
 * product's description and keywords from typed text, and picking a category sets the tax group.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Blazored.Toast.Services;
using static EldeLin.Application.Shared.Constants.Permission.Permissions;
using Syncfusion.Blazor.Grids;
using PSC.Blazor.Components.BrowserDetect;
using EldeLin.Blazor.Shared.Pages;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    [Authorize]
    public partial class CreateProductDialog
    {
        protected override async Task OnInitializedAsync()
        {
			listOfVariants = await ProductManagerQuavoto.GetVariantsAsync();

			// Both the settings object and its variant must be present, otherwise VariantIdToUse
			// keeps its current value.
			if (VisualSettings is not null && VisualSettings.ProductVariant is not null)
				VariantIdToUse = (byte)VisualSettings.ProductVariant;

			// With a selected product, the dialog starts from it instead of an empty product.
			if (SelectedProduct is not null)
				CreatedProduct = SelectedProduct;
		}

        private UserProfile? Profile { get; } = new();
        private PModuleVisualSettings VisualSettings { get; set; } = new();

		private readonly List<MessageType> senderTypes =
            [
            MessageType.Email,
            ];

        private string _intellisenseTxt { get; set; }

        private async Task SearchIntellisense(string val)
        {
            // Null or whitespace-only text is sent as an empty string; Item1 becomes the
            // description and Item2 the keywords.
            var intellisense = await ProductManagerQuavoto.GetIntellistenseAsync(string.IsNullOrWhiteSpace(_intellisenseTxt) ? "" : _intellisenseTxt);
            CreatedProduct.IntellisenseDescription = intellisense.Item1;
            CreatedProduct.IntellisenseKeyWords = intellisense.Item2;
            // Clearing the text after each lookup makes the next search start empty.
            _intellisenseTxt = null;
        }

        private void ProductCatChanged(Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, ProductCategoryDto> args)
        {
            // Runs only for a real category (not 0 or null) outside the edit popup, so editing
            // keeps the tax group it had.
            if (!(CreatedProduct.ProductCategoryId is 0 or null) && EditShowPopup is false)
            {
                TaxGroup = ProductCategories.Find(x => x.Id == CreatedProduct.ProductCategoryId).TaxGroupId;
            }
        }

        private void DisableSaveOnEnter(KeyboardEventArgs args)
        {
            // Enter runs validation; Escape closes the dialog.
            if (args.Key == "Enter")
                AreFieldsValid();
            else if (args.Key == "Escape")
                CloseDialog();
        }

        async void HandleFileSelectedPrd(IBrowserFile file) => CreatedProduct.ImageData = await ConvertToBase64Async(file);

        /// <summary>
        /// Validity here rests only on the product image uploader.
        /// </summary>
        bool AreFieldsValid()
        {
            if (!ImageUploaderPrd.IsAllValid())
                return false;

            return true;
        }

        private ProductCategoriesPerBranch productCategoriesPerBranch = new();
    }
}
