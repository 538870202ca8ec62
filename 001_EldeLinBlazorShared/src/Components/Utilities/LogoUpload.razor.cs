/*
 * Renders a Syncfusion uploader that accepts one .png, .jpeg or .jpg image and shows a preview of
 * it. On start, a nonzero Id loads the company through CompanyService, and its logo path goes into
 * CompanyLogo. That path is appended to the HttpClient base address to show the stored logo. When
 * the selection changes, OnImageChange stores each file as a base64 data URL in files for the
 * preview template. It also fills DisplayUrl with server addresses and raises DisplayUrlChanged so
 * a bound parent receives them. Until files has entries, the template falls back to the stored
 * logo.
 */
using System.Net.Http;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.Components.Utilities;
public class LogoUpload : ComponentBase
{
    public MultipartFormDataContent content;

    public List<CompaniesView> companyList { get; set; } = new List<CompaniesView>();
    public List<string> LogoPath { get; set; } = new List<string> { "" };

    [Inject]
    public ICompanyService CompanyService { get; set; }

    [Parameter]
    public int CompanyId { get; set; }
    [Parameter]
    public int CallerId { get; set; } = 1;
    [Parameter]
    public int ImagesCount { get; set; }
    [Parameter]
    public string PathFromParameter { get; set; }

    /// <summary>
    /// Backing list for DisplayUrl: the getter always returns this instance and the setter drops
    /// any value, so a parent's bound list never replaces it, and the parent receives this same
    /// object through DisplayUrlChanged.
    /// </summary>
    public List<string> DisplayUrlers = new List<string>();
    [Parameter]
    public List<string> DisplayUrl
    {
        get
        {
            return DisplayUrlers;
        }
        set { }
    }
    [Parameter]
    public EventCallback<List<string>> DisplayUrlChanged { get; set; }

    [Parameter]
    public string CompanyLogo { get; set; }= string.Empty;

    [Parameter]
    public int Id { get; set; }
    public IConfiguration config { get; set; }
    [Inject]
    public HttpClient httpClient { get; set; }
    /// <summary>
    /// The app's API address, ending with "/"; the setter discards any value.
    /// </summary>
    public string ApiAddress { get => httpClient.BaseAddress.AbsoluteUri; set { } }
    /// <summary>
    /// Data-URL previews from the most recent selection only, because OnImageChange replaces the
    /// list rather than appending to it.
    /// </summary>
    private List<fileInfo> files = new();
    public CompaniesView company { get; set; } = new CompaniesView();

    private string img = string.Empty;
    public class fileInfo
    {
        public string Path { get; set; }
        public string Name { get; set; }
        public double Size { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// Markup is built by hand with literal sequence numbers, which must stay fixed per position so
    /// the renderer can match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "form-group col-md-10 control-section");
        builder.AddMarkupContent(4, "<label class=\"col-form-label\">Upload Image:</label>\n        ");
        builder.OpenComponent<SfUploader>(5);
        builder.AddAttribute(6, "ID", "UploadFiles");
        builder.AddAttribute(7, "AllowedExtensions", ".png,.jpeg,.jpg");
        builder.AddAttribute(8, "AllowMultiple", false);
        builder.AddAttribute(9, "Value", company.CompanyLogo);
        // The uploader's value is bound to company.CompanyLogo, not to the CompanyLogo parameter,
        // so a new value here does not change the logo URLs built below.
        builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => company.CompanyLogo = value));
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(uploaderBuilder =>
        {
            uploaderBuilder.OpenComponent<UploaderEvents>(12);
            uploaderBuilder.AddAttribute(13, "ValueChange", EventCallback.Factory.Create<UploadChangeEventArgs>(this, OnImageChange));
            uploaderBuilder.CloseComponent();
            uploaderBuilder.AddMarkupContent(14, "\n            ");
            uploaderBuilder.OpenComponent<UploaderTemplates>(15);
            // Runs once per file listed in the uploader, with context being that file's Syncfusion
            // FileInfo.
            uploaderBuilder.AddAttribute(16, "Template", (RenderFragment<Syncfusion.Blazor.Inputs.FileInfo>)(context => templateBuilder =>
            {
                templateBuilder.OpenElement(17, "div");
                // With ApiAddress "http://host/" and CompanyLogo "logo.png" this is "http://host/logo.png".
                string logoUrl = ApiAddress + CompanyLogo;
                // A non-empty files means the user has made a selection, and the preview is found
                // by matching file names; if none matches, FirstOrDefault gives null and src is
                // null.
                if (files.Count > 0)
                {
                    templateBuilder.OpenElement(18, "img");
                    templateBuilder.AddAttribute(19, "class", "upload-image");
                    templateBuilder.AddAttribute(20, "alt", "Preview Image " + context.Name);
                    templateBuilder.AddAttribute(21, "src", files.Where(item => item.Name == context.Name).FirstOrDefault()?.Path);
                    templateBuilder.CloseElement();
                }
                else if (logoUrl != null)
                {
                    templateBuilder.OpenElement(22, "img");
                    templateBuilder.AddAttribute(23, "class", "upload-image");
                    templateBuilder.AddAttribute(24, "src", logoUrl);
                    templateBuilder.CloseElement();
                }
                templateBuilder.CloseElement();
                templateBuilder.AddMarkupContent(25, "\n                    ");
                templateBuilder.OpenElement(26, "table");
                templateBuilder.OpenElement(27, "tr");
                templateBuilder.AddMarkupContent(28, "<td></td>\n                            ");
                templateBuilder.OpenElement(29, "td");
                templateBuilder.OpenElement(30, "div");
                templateBuilder.AddAttribute(31, "style", "padding: 7px;");
                templateBuilder.OpenElement(32, "h5");
                templateBuilder.AddAttribute(33, "title", context.Name);
                templateBuilder.AddContent(34, context.Name);
                templateBuilder.CloseElement();
                templateBuilder.AddMarkupContent(35, "\n                                    ");
                templateBuilder.OpenElement(36, "i");
                templateBuilder.AddContent(37, context.Size);
                templateBuilder.AddContent(38, " Bytes");
                templateBuilder.CloseElement();
                templateBuilder.CloseElement();
                templateBuilder.CloseElement();
                templateBuilder.CloseElement();
                templateBuilder.CloseElement();
                templateBuilder.AddMarkupContent(39, "             \n                    <span class=\"e-icons e-file-remove-btn remove\" id=\"removeIcon\" title=\"Remove\"></span>");
            }));
            uploaderBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(40, "\n\n    ");
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "col-md-9");
        builder.OpenElement(43, "div");
        // This second image keeps showing the stored logo from CompanyLogo, not the newly selected
        // file.
        string currentLogoUrl = ApiAddress + CompanyLogo;
        if (currentLogoUrl != null)
        {
            builder.OpenElement(44, "img");
            builder.AddAttribute(45, "src", currentLogoUrl);
            builder.AddAttribute(46, "class", "upload-image");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(47, "\n        <div></div>");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Rebuilds both files and DisplayUrl from scratch for the files in the event, then notifies
    /// the parent.
    /// </summary>
    public async Task OnImageChange(UploadChangeEventArgs args)
    {
      
        files = new List<fileInfo>();
        DisplayUrl.Clear();
        foreach (UploadFiles file in args.Files)
        {
            string imagePath = Path.Combine(Path.Combine(new string[] { Directory.GetCurrentDirectory() }), file.FileInfo.Name);
            // The whole file content goes into memory and is encoded; every 3 bytes become 4
            // base64 characters, so a 30,000-byte image gives a 40,000-character string.
            var base64 = Convert.ToBase64String(file.Stream.ToArray());
            // The uploader's type string is inserted as-is after "data:image/" to form the src for
            // the template's img tag.
            files.Add(new fileInfo { Path = "data:image/" + file.FileInfo.Type + ";base64," + base64, Name = file.FileInfo.Name, Size = file.FileInfo.Size });

                // DisplayUrl is cleared above, so only addresses from the latest selection are in
                // the list. There is no separator between ApiAddress and PathFromParameter: "http://host/" +
                // "img" + "/" + "a.png" gives "http://host/img/a.png".
                DisplayUrl.Add(ApiAddress+PathFromParameter + "/" + file.FileInfo.Name);
        }

     // Passes the DisplayUrlers instance itself, so the parent and this component share one list.
     await   DisplayUrlChanged.InvokeAsync(DisplayUrl);
    }
    /// <summary>
    /// For each file the uploader is removing, deletes a file of the same name under a fixed
    /// Images\Companies path if one exists there; unlike ReadFile, no current-directory prefix is
    /// added.
    /// </summary>
    public void onRemove(RemovingEventArgs args)
    {
        foreach (Syncfusion.Blazor.Inputs.FileInfo file in args.FilesData)
        {
            string Path1 = Path.Combine(@"\Images\Companies", file.Name);
            if (File.Exists(Path1))
            {
                File.Delete(Path1);
            }
        }
    }

    string imgUrl = string.Empty;
    string imgName = "";

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// Keeps the name up to the first dot, so "logo.v2.png" gives "logo", and points img at the
    /// Images\Companies folder under the current directory.
    /// </summary>
    public void ReadFile(string fileName)
    {
        imgName = fileName.Split('.')[0];
        img = Directory.GetCurrentDirectory() + @"\Images\Companies";
    }

    /// <summary>
    /// With Id 0 nothing is loaded and company stays a fresh CompaniesView. Otherwise the byte cast
    /// keeps only the low 8 bits, so Id 300 requests company 44. A null stored logo leaves the
    /// CompanyLogo parameter unchanged.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {

            if (Id != 0)
            {
                company = await CompanyService.GetCompany((byte)Id);
                if (company.CompanyLogo != null)
                {
                    CompanyLogo = company.CompanyLogo;
                }
            }
       
    }


    /// <summary>
    /// Reads the chosen file into a buffer sized to the file. OpenReadStream allows at most 512000
    /// bytes and throws for a larger file. The loop ends when a read returns 0, which also happens
    /// once the buffer is full because the requested count is then 0. The result is stored in
    /// imgUrl as a data URL.
    /// </summary>
    private async Task OnFileSelection(InputFileChangeEventArgs e)
    {
        var imgFile = e.File;
        var buffers = new byte[imgFile.Size];
        var stream = imgFile.OpenReadStream(512000);
        int total = 0, n;
        while ((n = await stream.ReadAsync(buffers, total, buffers.Length - total)) > 0) total += n;
        string imageType = imgFile.ContentType;
        imgUrl = $"data:{imageType};base64,{Convert.ToBase64String(buffers)}";
    }
}
