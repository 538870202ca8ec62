/*
 * Backs a Blazor component that shows a product's images, lets the user pick one to view, upload
 * new ones and delete the picked one after a confirmation dialog. Start-up copies the images from
 * the ProductDetails parameter and selects the first. After an upload completes or a delete is
 * confirmed, the product master's details are fetched again and the list and selection are rebuilt
 * the same way. SelectedImageId links the shown image to the delete call. Uploads carry the stored
 * token, active company id and subdomain.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
    public class ProductImagesBase : ComponentBase
    {
        [Parameter]
        public bool Disabled { get; set; }
       
        [Parameter]
        public EventCallback<bool> DisabledChanged { get; set; }

        public List<ProductImagesDto> ImagesList { get; set; } = new List<ProductImagesDto>();

        [Parameter]
        public NewProductDto ProductDetails { get; set; } = new NewProductDto();
        [Parameter]
        public string ApiAddress { get; set; } = string.Empty;

        [Parameter]
        public bool EnableEdit { get; set; } = true;


        [Inject]
        public IProductsService ProductsService { get; set; }

        [Inject]
        public IDictionaryService Dictionary { get; set; }

        [Inject]
        public SharedAuthService SharedAuthService { get; set; }

        public List<NewProductDto> UpdatedProductDetails { get; set; } = new List<NewProductDto>();
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();


        public SfDialog DeleteDialog;

        public bool Visibility { get; set; }
        public bool AddImageVisibility { get; set; }

        public string SelectedImage { get; set; }
        public int SelectedImageId { get; set; }

        [Inject]
        public ILocalStorageService localStorageService { get; set; }
        [Inject]
        public NavigationManager navManager { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // If ProductImages is null, ToList throws and the catch below only logs the
                // message, so the list stays empty and the dictionary is not loaded.
                ImagesList = ProductDetails.ProductImages.ToList();

                // The loop breaks after its first pass, so only the first image is selected; an
                // empty list leaves SelectedImage null and SelectedImageId 0.
                foreach (var item in ImagesList)
                {

                    SelectedImage = item.ImageBase64;
                    SelectedImageId = item.Id;
                    break;
                }

                PDictionary = await Dictionary.GetDictionary(38);
                // Set only after the dictionary loads without an exception.
                value = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        public void OnBtnClick()
        {
            // The flag is raised only while the component is not Disabled; otherwise the click
            // does nothing.
            if (!Disabled)
            {
                Visibility = true;
            }
        }

        public async void DeleteConfirmation()
        {
            await DeleteDialog.ShowAsync();
           
        }

        public void OpenUploader()
        {
            AddImageVisibility = true;
        }

        public void DisplayImage(string image, int Id)
        {
            SelectedImage = image;
            SelectedImageId = Id;
        }

        public async void OnActionCompleteHandler(ActionCompleteEventArgs args)
        {
            var productmasterid = Convert.ToInt32(ProductDetails.ProductMasterId);
            var Details = await ProductsService.GetProductsDetails(productmasterid);

            UpdatedProductDetails = Details.Products.ToList();

            // Picks this product's entry from the master's product list by Id; if it is missing or
            // has no images, the chain yields null and an empty list is used.
            ImagesList = UpdatedProductDetails?.FirstOrDefault(x => x.Id == ProductDetails.Id)?.ProductImages?.ToList() ?? new List<ProductImagesDto>();

            foreach (var item in ImagesList)
            {

                SelectedImage = item.ImageBase64;
                SelectedImageId = item.Id;
                break;
            }

            // The list and selection change after awaits inside an event handler, so a re-render
            // is requested explicitly through the component's dispatcher.
            await InvokeAsync(StateHasChanged);
        }

        public bool value { get; set; }

        public async Task BeforeUploadHandler(BeforeUploadEventArgs args)
        {
            var subDomain = navManager.GetSubdomain();

            var accessToken = await localStorageService.GetItemAsync<string>("token");
            var companyid = (await SharedAuthService.GetActiveUserCompany()).Id;
            // Each anonymous object supplies one named value sent with the upload request: the
            // stored token, the active company id and the subdomain.
            args.CurrentRequest = new List<object>() { new { Token = accessToken }, new { CompanyId = companyid }, new { TenantName = subDomain } };
        }

        public async void OkClick()
        {
            // Deletes whichever image was last selected, either by DisplayImage or by the
            // first-image default.
            await ProductsService.DeleteProductImage(SelectedImageId);

            var productmasterid = Convert.ToInt32(ProductDetails.ProductMasterId);
            var Details = await ProductsService.GetProductsDetails(productmasterid);

            UpdatedProductDetails = Details.Products.ToList();

             ImagesList = UpdatedProductDetails?.FirstOrDefault(x=> x.Id == ProductDetails.Id)?.ProductImages?.ToList() ?? new List<ProductImagesDto>();

            foreach (var item in ImagesList)
            {

                SelectedImage = item.ImageBase64;
                SelectedImageId = item.Id;
                break;
            }

            await InvokeAsync(StateHasChanged);
            // The dialog closes only after the refreshed list has been rendered.
            await DeleteDialog.HideAsync();

        }
        public void CancelClick()
        {
            // Closes the dialog without deleting anything.
            DeleteDialog.HideAsync();
        }

    }
}
