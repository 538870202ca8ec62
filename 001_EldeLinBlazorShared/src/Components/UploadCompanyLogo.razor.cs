/*
 * Shows a company's logo and lets the user replace it through a modal Syncfusion upload dialog.
 * When parameters arrive, OnParametersSetAsync builds the save address from ApiAddress and
 * CompanyId and loads the current logo as Base64 into Pic, which the img renders. Clicking the
 * figure sets AddImageVisibility so the dialog opens. Before each upload, BeforeUploadHandler
 * attaches the stored token, the active company Id and the subdomain to the request. When the
 * uploader's value changes, OnChange reads the company back, passes the new logo path to the
 * parent and refreshes Pic.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.helper;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;


namespace EldeLin.Blazor.Shared.Components
{
    public class UploadCompanyLogo : ComponentBase
    {
        [Inject] public ICompanyService CompanyService { get; set; }
        [Inject] public SharedAuthService SharedAuthService { get; set; }


        [Inject] public ILocalStorageService localStorageService { get; set; }
        [Inject] public NavigationManager navManager { get; set; }



        [Parameter]
        public string ApiAddress { get; set; } = string.Empty;
        /// <summary>
        /// Converted to int for Id and the save address; being a byte, it can only carry ids from 0
        /// to 255.
        /// </summary>
        [Parameter]
        public byte CompanyId { get; set; }

        /// <summary>
        /// Stored logo path. When it is blank after trimming, no logo is fetched and Pic keeps its
        /// placeholder; OnChange overwrites it with the path read back from the service.
        /// </summary>
        [Parameter]
        public string CompanyLogo { get; set; } = string.Empty;

        /// <summary>
        /// Raised from OnChange with the new stored logo path, but only when that path is
        /// non-blank.
        /// </summary>
        [Parameter]
        public EventCallback<string> NewCompanyLogoPath { get; set; }



        //  ============================== General Properties ======================

        public string UrlSave { get; set; } = string.Empty;
        public int Id { get; set; }
        //  ============================ Image Path Properties =====================
        public string Pic { get; set; } = "PlaceholderImages/NoImage.jpg";
        public string ImagePath { get; set; }
        /// <summary>
        /// Bound both ways to the dialog's Visible. OpenUploader sets it to true, and
        /// VisibleChanged writes false back when the dialog is closed, so the next click can open
        /// it again.
        /// </summary>
        public bool AddImageVisibility { get; set; } = false;

        //  ============================== Layout ======================
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so Blazor's diffing can match frames between
            // renders; the nested RenderFragments carry on from the outer numbering.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "control-container w-100");
            builder.OpenElement(2, "figure");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenUploader));
            builder.OpenElement(4, "img");
            builder.AddAttribute(5, "src", Pic);
            builder.AddAttribute(6, "alt", "Company Logo");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<SfDialog>(7);
            builder.AddAttribute(8, "Target", "#target");
            builder.AddAttribute(9, "Width", "400px");
            builder.AddAttribute(10, "ShowCloseIcon", true);
            builder.AddAttribute(11, "AllowPrerender", true);
            builder.AddAttribute(12, "IsModal", true);
            builder.AddAttribute(13, "Visible", AddImageVisibility);
            builder.AddAttribute(14, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => AddImageVisibility = value));
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(16);
                dialogBuilder.AddAttribute(17, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddContent(18, "Add New Logo");
                }));
                dialogBuilder.AddAttribute(19, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<SfUploader>(20);
                    contentBuilder.AddAttribute(21, "ID", "image");
                    contentBuilder.AddAttribute(22, "AutoUpload", true);
                    contentBuilder.AddAttribute(23, "AllowedExtensions", ".gif, gif, .jpg, jpg, .jpeg, jpeg, .png, png");
                    contentBuilder.AddAttribute(24, "AllowMultiple", false);
                    contentBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(uploaderBuilder =>
                    {
                        uploaderBuilder.OpenComponent<UploaderAsyncSettings>(26);
                        // UrlSave is read at render time, so the uploader picks up the address
                        // that OnParametersSetAsync set on the following render.
                        uploaderBuilder.AddAttribute(27, "SaveUrl", UrlSave);
                        // Files larger than 500000 bytes are sent to SaveUrl in chunks of that
                        // size.
                        uploaderBuilder.AddAttribute(28, "ChunkSize", 500000d);
                        uploaderBuilder.CloseComponent();
                        uploaderBuilder.OpenComponent<UploaderEvents>(29);
                        uploaderBuilder.AddAttribute(30, "BeforeUpload", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.BeforeUploadEventArgs>(this, BeforeUploadHandler));
                        // With AutoUpload on, a selection change is followed by OnChange, which
                        // reads the saved logo back from the service rather than from args.
                        uploaderBuilder.AddAttribute(31, "ValueChange", EventCallback.Factory.Create<UploadChangeEventArgs>(this, OnChange));
                        uploaderBuilder.CloseComponent();
                    }));
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // This style block is emitted into the page, so its img rule caps every image on the
            // page at 300px high, not only the logo.
            builder.AddMarkupContent(32, "<style>\n\timg {\n\t\tmax-width: -webkit-fill-available !important;\n\t\tmax-height: 300px;\n\t}\n\n\t.control-container {\n\t\tbackground-color: inherit;\n\t\tmargin: 0 auto;\n\t\twidth: 180px;\n\t}\n\n\t.e-carousel .e-carousel-items .e-carousel-item .img-container {\n\t\theight: 100%;\n\t}\n\n\t.container img {\n\t\twidth: 100%;\n\t\theight: auto;\n\t}\n\n\t.container .btn {\n\t\ttransform: translate(-0%, -110%);\n\t\t-ms-transform: translate(-0%, -110%);\n\t}\n\n\t.DialogGrid {\n\t\tdisplay: grid;\n\t\tgrid-template-columns: auto auto;\n\t\tpadding: 10px;\n\t\twidth: 50%;\n\t}\n\n\t.ImagesGrid {\n\t\tdisplay: grid;\n\t\tgrid-template-columns: auto auto auto;\n\t\tpadding: 10px;\n\t\twidth: 50%;\n\t}\n\n\t.e-carousel .e-carousel-items .e-carousel-item .img-caption {\n\t\tbottom: 4em;\n\t\tcolor: #fff;\n\t\tfont-size: 12pt;\n\t\theight: 2em;\n\t\tposition: relative;\n\t\tpadding: 0.3em 1em;\n\t\ttext-align: center;\n\t\twidth: 100%;\n\t}\n</style>");
        }

        //  ======================== Methods to Open Dialogs ======================
        public void OpenUploader()
        {
            //  ============== to call the Syncfusion Uploader (Dialog) ==================
            AddImageVisibility = true;

        }

        bool shouldRender = true;

        protected override async Task OnParametersSetAsync()
        {
            // The Id
            try
            {
                // CompanyId is a byte, so this conversion cannot overflow.
                Id = Convert.ToInt32(CompanyId);
                // ApiAddress is joined without a separator, so it must end with a slash. With Id 3
                // the path ends in api/Company/SaveCompanyLogo/3. It is set before the logo is
                // fetched, so uploads have their address even when that fetch fails.
                UrlSave = $"{ApiAddress}api/Company/SaveCompanyLogo/{Id}";

                if (CompanyLogo.Trim().Length > 0)
                {
                    // The Base64 text returned by the service is used directly as the img src.
                    Pic = (await CompanyService.GetBase64Logo(CompanyLogo, CompanyId)).Base64;
                }
            }
            catch (Exception e)
            {

                // Any failure, whether building the address or fetching the logo, is only written
                // to the console, and Pic keeps whatever value it held before.
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// shouldRender starts true and nothing in this class changes it, so every render request
        /// proceeds.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        public async Task OnChange(UploadChangeEventArgs args)
        {
            // The company is fetched again so the logo path reflects what the server stored after
            // the upload.
            CompanyLogo = (await CompanyService.GetCompany(CompanyId)).CompanyLogo;
            if (CompanyLogo.Trim().Length > 0)
            {
                // The parent is notified before the image is fetched, so it receives the new path
                // even if GetBase64Logo then throws.
                await NewCompanyLogoPath.InvokeAsync(CompanyLogo);
                ProductImageBase64 product = await CompanyService.GetBase64Logo(CompanyLogo, CompanyId);

                // ======= setting the image ==========
                Pic = product.Base64;
            }
            else
            {
                // A blank stored path resets the picture to the placeholder image.
                Pic = "PlaceholderImages/NoImage.jpg";
            }
        }
        public async Task BeforeUploadHandler(Syncfusion.Blazor.Inputs.BeforeUploadEventArgs args)
        {
            // The three values are gathered before args.CurrentRequest is set. Each anonymous
            // object's property name and value become one entry sent with the upload request:
            // accessToken, customerCompany and customerSubDomain.
            var customerSubDomain = navManager.GetSubdomain();
            var accessToken = await localStorageService.GetItemAsync<string>("token");
            var customerCompany = (await SharedAuthService.GetActiveUserCompany()).Id;

            // ====== to pass the Header With the SubDomain ==========
            args.CurrentRequest = new List<object>
            {
                new { accessToken },
                new { customerCompany },
                new { customerSubDomain }

            };
        }
    }
}
