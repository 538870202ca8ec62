/*
 * Shows a file picker whose accept filter is chosen by CallerId, with a hidden preview area below
 * it that holds an image and an embedded PDF. When a file is picked, HandleFileSelected reads it
 * into memory and posts it as multipart form data to the company upload endpoint. It then turns
 * the same bytes into a base64 data URL for the document or photo preview. The fields status,
 * HideImg, imgSrc and DocumentPath carry the handler's results into the next render.
 */
using BlazorInputFile;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class FileUploadComp : ComponentBase
    {
        [Inject]
        private HttpClient Http { get; set; }

        /// <summary>
        /// Indexes extensions and chooses the preview branch: 0 means photos and 1 means documents,
        /// so it has to stay within 0..1.
        /// </summary>
        [Parameter] public int CallerId { get; set; } = 1;
        public string status;
        public bool HideImg = true;
        public List<string> extensions = new List<string>()
                { "image/*", ".pdf,.doc" };
        public string imgSrc;
        public string DocumentPath;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card");
            builder.AddAttribute(2, "style", "width: 18rem;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body");
            builder.OpenComponent<BlazorInputFile.InputFile>(5);
            builder.AddAttribute(6, "OnChange", EventCallback.Factory.Create<IFileListEntry[]>(this, HandleFileSelected));
            builder.AddAttribute(7, "accept", extensions[CallerId]);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            // The image and the PDF object share this one wrapper, so HideImg shows or hides them
            // together.
            builder.AddAttribute(9, "hidden", HideImg);
            builder.OpenElement(10, "img");
            builder.AddAttribute(11, "src", imgSrc);
            builder.CloseElement();
            builder.OpenElement(12, "object");
            builder.AddAttribute(13, "data", DocumentPath);
            builder.AddAttribute(14, "type", "application/pdf");
            builder.AddAttribute(15, "style", "width:100%; height:1100px;");
            builder.OpenElement(16, "embed");
            builder.AddAttribute(17, "src", DocumentPath);
            builder.AddAttribute(18, "type", "application/pdf");
            builder.AddAttribute(19, "style", "width:100%; height:2100px;");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        public async System.Threading.Tasks.Task HandleFileSelected(IFileListEntry[] files)
   {
     // Only the first selected file is used, and an empty selection does nothing.
     IFileListEntry file = files.FirstOrDefault();

     if (file != null)
     {
       var memoryStream = file.Data;
       MemoryStream ms = new MemoryStream();
       // Buffers the whole file so its bytes can feed both the upload form and the base64 preview.
       await memoryStream.CopyToAsync(ms);

       status = $"Finished loading {file.Size} bytes from {file.Name}";

       var bytes = ms.ToArray();

       var form = new MultipartFormDataContent
       {
        {new ByteArrayContent(bytes),"\"FileUploadAsync\"", file.Name}
       };

       // The document preview is set before the upload is awaited.
       if (CallerId == 1)  //Documents
       {
         string base64String = Convert.ToBase64String(bytes);
         this.DocumentPath = "data:application/pdf;base64," + base64String;
         this.HideImg = false;
       }

       await Http.PostAsync("api/Company/FileUploadAsync", form);

       // The photo preview is set only after the post returns, and its data URL is always labelled
       // image/gif.
       if(CallerId == 0) //Photos
       {
         this.HideImg = false;
         String documents = Convert.ToBase64String(bytes);
         imgSrc = String.Format("data:image/gif;base64,{0}", documents);
       }

     }
   }


  }
}
