/*
 * Shows either the company's stored intro image with a delete button, or a single-file uploader
 * limited to .gif, depending on EComSettings.HasIntro. Uploading, removing and deleting all use
 * the "api/EComSettings/Video" path on the HttpClient base address. Before each upload or remove,
 * the handlers attach the stored token, the active company's id and the current subdomain to the
 * request. A successful upload sets HasIntro to true, and DeleteGif sets it to false, which
 * switches the view on the next render.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.ECommerce.Component
{
    public class EcomIntroUpload : ComponentBase
    {
        [Inject] public NavigationManager navManager { get; set; }
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorageService { get; set; }
        [Inject] public SharedAuthService sharedAuthService { get; set; }
        [Inject] public HttpClient httpClient { get; set; }
        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        [Parameter] public EComSettingsView EComSettings { get; set; } = new();

        [Parameter] public Dictionary<string, string> LangDictionary { get; set; } = new();
        /// <summary>
        /// Reads the HttpClient base address each time it is used, and the setter discards any
        /// value. Plain concatenation below relies on this address ending with a slash before
        /// "api/".
        /// </summary>
        public string ApiAddress { get => httpClient.BaseAddress.AbsoluteUri; set { } }
        public SfUploader UploadObj { get; set; }
        /// <summary>
        /// Used as both the save and the remove URL of the uploader, and as the DELETE target in
        /// DeleteGif.
        /// </summary>
        private string _uploadUrl => ApiAddress + "api/EComSettings/Video";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (EComSettings.HasIntro)
            {
                builder.OpenElement(0, "img");
                builder.AddAttribute(1, "decoding", "async");
                // The image is loaded from the same Video endpoint, with the subdomain in the
                // query string to pick the company's intro.
                builder.AddAttribute(2, "src", ApiAddress + "api/EComSettings/Video?subdomain=" + navManager.GetSubdomain());
                builder.AddAttribute(3, "loading", "lazy");
                builder.CloseElement();
                builder.OpenComponent<MdButton>(4);
                builder.AddAttribute(5, "Color", MdButton.Colors.Red);
                builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(DeleteGif)));
                builder.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(8, DictionaryExtension.GetValueOrDefault(LangDictionary, "Delete Intro"))));
                builder.CloseComponent();
                // Stops here so the uploader is not rendered while an intro exists.
                return;
            }
            builder.OpenComponent<SfUploader>(9);
            builder.AddAttribute(10, "AllowMultiple", false);
            builder.AddAttribute(11, "ID", "UploadFiles");
            // With auto-upload off, choosing a file does not send it until the user starts the
            // upload in the uploader.
            builder.AddAttribute(12, "AutoUpload", false);
            builder.AddAttribute(13, "AllowedExtensions", ".gif");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(uploaderContent =>
            {
                uploaderContent.OpenComponent<UploaderEvents>(15);
                uploaderContent.AddAttribute(16, "BeforeUpload", EventCallback.Factory.Create<BeforeUploadEventArgs>(this, BeforeUploadHandler));
                uploaderContent.AddAttribute(17, "BeforeRemove", EventCallback.Factory.Create<BeforeRemoveEventArgs>(this, BeforeRemoveHandler));
                // Setting HasIntro after a successful upload switches this component to the image
                // view on its next render.
                uploaderContent.AddAttribute(18, "Success", EventCallback.Factory.Create<SuccessEventArgs>(this, args => { if (args.Operation == "upload") EComSettings.HasIntro = true; }));
                uploaderContent.CloseComponent();
                uploaderContent.OpenComponent<UploaderAsyncSettings>(19);
                uploaderContent.AddAttribute(20, "SaveUrl", _uploadUrl ?? "");
                uploaderContent.AddAttribute(21, "RemoveUrl", _uploadUrl ?? "");
                uploaderContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(22, value => UploadObj = (SfUploader)value);
            builder.CloseComponent();
        }

        public async Task BeforeUploadHandler(BeforeUploadEventArgs args)
        {
            var subDomain = navManager.GetSubdomain();

            // The token is read from local storage at each request, so a token that changed since
            // the page loaded is still used.
            string accessToken = await localStorageService.GetItemAsync<string>("token"); 

            byte comId = (await sharedAuthService.GetActiveUserCompany()).Id;

            // Each anonymous object contributes one named value (accessToken, comId, subDomain) to
            // the outgoing upload request.
            args.CurrentRequest = new List<object>()
            {
                new { accessToken },
                new { comId },
                new { subDomain }
            };
        }
        /// <summary>
        /// Builds the same three values as BeforeUploadHandler, so remove requests carry the same
        /// token, company and subdomain.
        /// </summary>
        public async Task BeforeRemoveHandler(BeforeRemoveEventArgs args)
        {
            var subDomain = navManager.GetSubdomain();

            string accessToken = await localStorageService.GetItemAsync<string>("token"); 

            byte comId = (await sharedAuthService.GetActiveUserCompany()).Id;

            args.CurrentRequest = new List<object>()
            {
                new { accessToken },
                new { comId },
                new { subDomain }
            };
        }
        /// <summary>
        /// Deletes the stored intro through the helper and then clears HasIntro so the uploader is
        /// shown again.
        /// </summary>
        public async Task DeleteGif()
        {
            try
            {
                await httpClientHelper.Delete(_uploadUrl, true);
                EComSettings.HasIntro = false;
            }
            catch (Exception)
            {

                // If the delete call throws, HasIntro is left true and the image with its delete
                // button stays on screen.
                return;
            }
        }
    }
}
