/*
 * Shows a file picker card. Once a file is chosen, it reads the file into memory and posts it as
 * multipart form data to the company upload endpoint. CallerId decides which file types the picker
 * accepts and whether the uploaded bytes are also shown as an image below the card.
 */
using Blazored.LocalStorage;
using BlazorInputFile;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;


namespace EldeLin.Blazor.Shared.Components;

public class FileUpload : ComponentBase
{
    [Inject] ICompanyService CompanyService { get; set; }
    [Inject] HttpClient Http { get; set; }

    [Parameter]
    public int CallerId { get; set; } = 1; // 0 = Logo, 1 = Imp form

    public string status;
    public bool HideImg = true;

    public List<string> extensions = new List<string>()
    {
        "image/*",
        ".pdf,.doc"
    };

    public string imgSrc;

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

        builder.OpenElement(9, "div");
        builder.OpenElement(10, "img");
        // imgSrc is null until a logo upload finishes. HandleFileSelected then sets it to a data
        // URI, and the re-render that follows the event callback shows it.
        builder.AddAttribute(11, "src", imgSrc);
        builder.CloseElement();
        builder.CloseElement();
    }

    public async Task HandleFileSelected(IFileListEntry[] files)
    {
        // Only the first selected file is used, and an empty selection does nothing.
        var file = files.FirstOrDefault();
        if (file != null)
        {
            var ms = new MemoryStream();
            await file.Data.CopyToAsync(ms);

            status = $"Finished loading {file.Size} bytes from {file.Name}";

            var bytes = ms.ToArray();

            // The whole file goes in one part, with the selected file's name as the part's file
            // name.
            MultipartFormDataContent content = new()
            {
                {new ByteArrayContent(bytes), "\"FileUploadAsync\"", file.Name}
            };

            await Http.PostAsync("api/Company/FileUploadAsync", content);

            // For the logo case the same bytes are turned into a base64 data URI, so the picture
            // appears without being loaded back from the server.
            if (CallerId == 0)
            {
                HideImg = false;
                var getImageBase64 = Convert.ToBase64String(bytes);
                imgSrc = string.Format("data:image/gif;base64,{0}", getImageBase64);
            }
        }
    }
}
