/*
 * Renders a file uploader limited to single .jpg files, followed by a grid of the current carousel
 * images, each with a delete button. Nothing is drawn until OnInitializedAsync has loaded the
 * active user's company id. Upload and remove requests both carry the stored token, company id and
 * subdomain. When an uploader action completes, the uploader is cleared and the id list on
 * EComSettings is reloaded from the service. Deleting an image calls the service and then drops
 * that id from the same list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.ECommerce.Component;

public class EcomCarasoulImages : ComponentBase
{
    /// <summary>
    /// Added as a valueless attribute to each element built below, so that isolated CSS rules
    /// scoped to it match this hand-built markup.
    /// </summary>
    private const string CssScope = "b-ln92fe8i4u";

    [Inject]
    public SharedAuthService AuthService { get; set; }
    [Inject]
    public NavigationManager navManager { get; set; }
    [Inject]
    public ILocalStorageService localStorageService { get; set; }
    [Inject]
    public EcomCarasoulService EcomCarasoulService { get; set; }
    [Inject]
    public HttpClient httpClient { get; set; }

    [Parameter]
    public Dictionary<string,string> LangDictionary { get; set; } = new Dictionary<string, string>();

    [Parameter]
    public EComSettingsView EComSettings { get; set; } = new EComSettingsView();

    /// <summary>
    /// Always read from the injected HttpClient's base address, and the setter discards its value.
    /// The upload URL and the image URLs are built by appending "api/..." to it, so they rely on
    /// that address ending in a slash.
    /// </summary>
    public string ApiAddress
    {
        get => httpClient.BaseAddress.AbsoluteUri;
        set { }
    }

    public byte CompanyId { set; get; }

    private string _uploadUrl => ApiAddress + $"api/Carasoul";

    public SfUploader SfUploader { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // The first render runs with CompanyId still 0, and BuildRenderTree draws nothing until
        // this value is set.
        CompanyId = (await AuthService.GetActiveUserCompany()).Id;
    }

    public async Task BeforeUploadHandler(BeforeUploadEventArgs args)
    {
        string subDomain = navManager.GetSubdomain();
        string token = await localStorageService.GetItemAsync<string>("token");
        // Sent with the upload as extra request data.
        args.CurrentRequest = new List<object> { new { Token = token },new {CompanyId = CompanyId} ,new {Subdomain = subDomain} };
    }
    /// <summary>
    /// Gives a remove request the same token, company and subdomain data as an upload.
    /// </summary>
    public async Task BeforeRemoveHandler(BeforeRemoveEventArgs args)
    {
        string subDomain = navManager.GetSubdomain();
        string token = await localStorageService.GetItemAsync<string>("token");
        args.CurrentRequest = new List<object> { new { Token = token },new {CompanyId = CompanyId} ,new {Subdomain = subDomain} };
    }
    public async Task OnActionCompleteHandler(ActionCompleteEventArgs args)
    {
        // The reference is captured during rendering and may still be null here, which is why the
        // null-conditional call is used.
        SfUploader?.ClearAllAsync();

        var data = EComSettings;
        var ids = await EcomCarasoulService.GetImageIds();
        // Replaces the list on the parameter object, which is the list the image grid below
        // iterates over.
        data.CarasoulImageIds = ids.ToList();
    }

    public async Task DeleteImage(int Id)
    {
        await EcomCarasoulService.DeleteImage(Id);
        
        // Removes only the first matching id. The returned bool is not used.
        var item = EComSettings.CarasoulImageIds.Remove(Id);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (CompanyId == 0)
            return;

        builder.OpenComponent<SfUploader>(0);
        builder.AddAttribute(1, "AllowMultiple", false);
        builder.AddAttribute(2, "ID", "UploadFiles");
        builder.AddAttribute(3, "AutoUpload", false);
        builder.AddAttribute(4, "AllowedExtensions", ".jpg");
        // Nests the event bindings and the save-URL settings inside the uploader.
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(uploader =>
        {
            uploader.OpenComponent<UploaderEvents>(6);
            uploader.AddAttribute(7, "BeforeUpload", EventCallback.Factory.Create<BeforeUploadEventArgs>(this, BeforeUploadHandler));
            uploader.AddAttribute(8, "OnActionComplete", EventCallback.Factory.Create<ActionCompleteEventArgs>(this, OnActionCompleteHandler));
            uploader.CloseComponent();
            uploader.OpenComponent<UploaderAsyncSettings>(10);
            uploader.AddAttribute(11, "SaveUrl", _uploadUrl ?? "");
            uploader.CloseComponent();
        }));
        // Keeps the rendered uploader instance so OnActionCompleteHandler can clear it.
        builder.AddComponentReferenceCapture(12, component => SfUploader = (SfUploader)component);
        builder.CloseComponent();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "images-container");
        builder.AddAttribute(16, CssScope);
        foreach (int image in EComSettings.CarasoulImageIds)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "image");
            builder.AddAttribute(19, CssScope);

            builder.OpenElement(20, "img");
            builder.AddAttribute(21, "src", $"{ApiAddress}api/Carasoul/{image}?CompanyId={CompanyId}&subdomain={navManager.GetSubdomain()}");
            builder.AddAttribute(22, CssScope);
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "delete-button-container");
            builder.AddAttribute(26, CssScope);
            builder.OpenComponent<MdButton>(27);
            builder.AddAttribute(28, "IconClass", "fa-solid fa-trash");
            builder.AddAttribute(29, "Color", MdButton.Colors.Red);
            // The foreach variable is new on each iteration, so each button's lambda deletes its
            // own image id.
            builder.AddAttribute(30, "OnClick", EventCallback.Factory.Create(this, () => DeleteImage(image)));
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(button =>
            {
                button.AddContent(32, DictionaryExtension.GetValueOrDefault(LangDictionary, "Delete"));
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
