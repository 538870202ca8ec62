/*
 * Lets the user pick up to ten files, previews them, and posts them together as JSON to
 * /api/upload. OnChange resizes each picked image to fit within 300 by 300, reads it into memory
 * as Base64 and queues it in filesBase64; product images are named from ProductId and a letter
 * chosen by ImagesCount. Upload stamps each queued file with PathFromParameter and posts the list.
 * On success it adds each file's path to the display list and clears the queue, then raises
 * DisplayUrlChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;





//  ================= The Viewmodels ===============



using EldeLin.Blazor.Shared.ViewModels;




namespace EldeLin.Blazor.Shared.Components

{
  public class UploadComponent : ComponentBase
  {
    /// <summary>
    /// Index into extensions for the accept filter. 0 accepts images and switches on product
    /// naming; 1, the default, accepts .pdf and .docx. Any other value cannot index extensions.
    /// </summary>
    [Parameter] public int CallerId { get; set; } = 1;
    [Parameter] public int ProductId { get; set; }

    [Parameter] public string? PathFromParameter { get; set; }

    public int ImgCount = 1;

    /// <summary>
    /// Position of the next letter in Letters; it is incremented for every file read, whichever
    /// naming branch is taken.
    /// </summary>
    [Parameter]
     public int ImagesCount { get; set; }
     

    /// <summary>
    /// Backing list for DisplayUrl. It starts with one empty entry, and uploaded paths are appended
    /// after it.
    /// </summary>
    private List<string> DisplayUrlers { get; set; } = new List<string>() { "" };

    public string ImageName;

    /// <summary>
    /// The setter discards its value, so a list bound from the parent is not stored; reads and
    /// Upload's appends always go to DisplayUrlers.
    /// </summary>
    [Parameter]
    public List<string> DisplayUrl
    {
      get { return DisplayUrlers; }
      set
      {
      }
    }

    [Parameter]
    public EventCallback<List<string>> DisplayUrlChanged { get; set; }



    /// <summary>
    /// Suffix letters for product image names, picked by ImagesCount in the order listed.
    /// </summary>
    List<string> Letters = new List<string>()
    {
      "q", "w", "e", "r", "t", "y", "u", "i", "o", "p", "a", "s", "d", "f", "g", "h", "j", "k", "l", "z", "x", "c", "v", "b", "n", "m"
    };


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenElement(0, "div");
      builder.AddAttribute(1, "class", "col-md-10");
      builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(2);
      builder.AddAttribute(3, "class", "custom-file-input");
      builder.AddAttribute(4, "multiple", true);
      builder.AddAttribute(5, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnChange));
      builder.AddAttribute(6, "accept", extensions[CallerId]);
      builder.AddAttribute(7, "id", "inputFile");
      builder.CloseComponent();
      builder.AddMarkupContent(8, "<label class=\"custom-file-label\" for=\"inputFile\">Choose file</label>");
      builder.CloseElement();

      builder.OpenElement(9, "div");
      builder.AddAttribute(10, "class", "col-md-2");
      builder.OpenElement(11, "button");
      builder.AddAttribute(12, "class", "btn btn-success");
      builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Upload));
      builder.AddAttribute(14, "disabled", isDisabled);
      builder.AddContent(15, "Upload");
      builder.CloseElement();
      builder.CloseElement();

      // One preview and remove button per queued file; the lambda captures item, so each X removes
      // its own entry.
      foreach (var item in filesBase64)
      {
        builder.OpenElement(16, "img");
        builder.AddAttribute(17, "src", "data:" + item.ContentType + ";base64," + item.Base64data);
        builder.CloseElement();
        builder.OpenElement(18, "button");
        builder.AddAttribute(19, "class", "btn btn-danger");
        builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Remove(item)));
        builder.AddContent(21, "X");
        builder.CloseElement();
      }

      builder.OpenElement(22, "div");
      builder.AddContent(23, message);
      builder.CloseElement();
    }


    private async Task OnChange(InputFileChangeEventArgs e)
    {



      // Takes at most ten files; Blazor throws if more are selected.
      var files = e.GetMultipleFiles(10);

      foreach (var file in files)
      {
        // Requests a copy no larger than 300 by 300 in the same content type, and the buffer below
        // is sized to that copy.
        var resizedFile = await file.RequestImageFileAsync(file.ContentType, 300, 300);

        byte[] buf = new byte[resizedFile.Size];
        // Reads at most 512000 bytes. ReadAsync may return fewer bytes than asked, so the loop
        // keeps filling the remaining space until it returns 0.
        using (var stream = resizedFile.OpenReadStream(512000))
        {
          int total = 0, n;
          while ((n = await stream.ReadAsync(buf, total, buf.Length - total)) > 0) total += n;
        }
        //  ========= to split the file name to get the extension ========
        if ((CallerId == 0) && ProductId != 0)
        {
          string[] subs = file.Name.Split(".");
          // Keeps only the text after the last dot as the extension. With ProductId 42 and
          // ImagesCount 0, the file a.b.png becomes 42q.png, and the next file becomes 42w with
          // its own extension.
          ImageName = $"{ProductId}{Letters[ImagesCount]}.{subs[subs.Count() - 1]}";
          filesBase64.Add(new UploadFile { Base64data = Convert.ToBase64String(buf), ContentType = file.ContentType, FileName = ImageName });
        }
        else
        {

          filesBase64.Add(new UploadFile { Base64data = Convert.ToBase64String(buf), ContentType = file.ContentType, FileName = file.Name });
        }

        ImagesCount++;
      }
      message = $"Click UPLOAD to continue";
    }


    private List<UploadFile> filesBase64 = new List<UploadFile>();
    public List<string> extensions = new List<string>() { "image/*", ".pdf,.docx" };
    private string message = "InputFile";
    [Inject] private HttpClient Http { get; set; }


    private async Task Remove(UploadFile item)
    {
      filesBase64.Remove(item);
    }
    bool isDisabled;

    private async Task Upload()
    {
      foreach (var file in filesBase64)
      {


        file.Path = PathFromParameter;


        DisplayUrl = DisplayUrlers;
      }
      // The await below lets Blazor render the button as disabled while the post is pending.
      isDisabled = true;
      // All queued files go in one request, and each already carries its Path.
      using (var response = await Http.PostAsJsonAsync("/api/upload", filesBase64))
      {
        isDisabled = false;
        // On failure the queue and message are left as they are, so the same files can be uploaded
        // again.
        if (response.IsSuccessStatusCode)
        {
          foreach (var file in filesBase64)
            DisplayUrl.Add(PathFromParameter + "\\" + file.FileName);
          message = $"{filesBase64.Count} files uploaded";
          filesBase64.Clear();
        }
      }
      DisplayUrl = DisplayUrlers;
      // Raised after every upload attempt, successful or not, with the whole list including the
      // initial empty entry.
      await DisplayUrlChanged.InvokeAsync(DisplayUrl);

    }
    /// <summary>
    /// Sends the current list to the parent again without changing it.
    /// </summary>
    public async Task valueChanged(int? value)
    {
      await DisplayUrlChanged.InvokeAsync(DisplayUrl);
    }



  }

}
