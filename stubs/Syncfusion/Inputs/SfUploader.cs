// Stand-in for the Syncfusion package: SfUploader, a file input that hands the chosen files to its handlers and posts them to SaveUrl.
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>A chosen or uploaded file as the uploader reports it.</summary>
    public class FileInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public double Size { get; set; }
        /// <summary>The extension without the dot.</summary>
        public string Type { get; set; }
        public string MimeContentType { get; set; }
        public string Status { get; set; }
        public string StatusCode { get; set; }
        public object RawFile { get; set; }
    }

    /// <summary>A chosen file with its content.</summary>
    public class UploadFiles
    {
        public FileInfo FileInfo { get; set; }
        public IBrowserFile File { get; set; }
        public MemoryStream Stream { get; set; }
    }

    public class SelectedEventArgs
    {
        public List<FileInfo> FilesData { get; set; }
        public List<object> CustomFormData { get; set; }
        public List<object> CurrentRequest { get; set; }
        public bool Cancel { get; set; }
    }

    public class UploadChangeEventArgs
    {
        public List<UploadFiles> Files { get; set; }
        public List<FileInfo> FilesData { get; set; }
        public string RequestType { get; set; }
        public List<object> CustomFormData { get; set; }
        public List<object> CurrentRequest { get; set; }
    }

    public class BeforeUploadEventArgs
    {
        public List<FileInfo> FilesData { get; set; }
        public List<FileInfo> FileData { get; set; }
        public List<object> CustomFormData { get; set; }
        public List<object> CurrentRequest { get; set; }
        public string RequestType { get; set; }
        public bool Cancel { get; set; }
    }

    public class UploadingEventArgs
    {
        public FileInfo FileData { get; set; }
        public List<object> CustomFormData { get; set; }
        public List<object> CurrentRequest { get; set; }
        public bool Cancel { get; set; }
    }

    public class SuccessEventArgs
    {
        public FileInfo File { get; set; }
        public List<UploadFiles> Files { get; set; }
        public string Operation { get; set; }
        public string StatusText { get; set; }
        public ResponseEventArgs Response { get; set; }
        public List<object> CustomFormData { get; set; }
        /// <summary>The server's answer body.</summary>
        public string Value { get; set; }
    }

    public class ResponseEventArgs
    {
        public string Headers { get; set; }
        public string StatusText { get; set; }
        public int StatusCode { get; set; }
        public string ResponseText { get; set; }
    }

    public class FailureEventArgs
    {
        public FileInfo File { get; set; }
        public List<UploadFiles> Files { get; set; }
        public string Operation { get; set; }
        public string StatusText { get; set; }
        public string RequestType { get; set; }
        public ResponseEventArgs Response { get; set; }
    }

    public class BeforeRemoveEventArgs
    {
        public List<FileInfo> FilesData { get; set; }
        public List<FileInfo> FileData { get; set; }
        public List<object> CustomFormData { get; set; }
        public List<object> CurrentRequest { get; set; }
        public bool PostRawFile { get; set; } = true;
        public bool Cancel { get; set; }
    }

    public class RemovingEventArgs
    {
        public List<FileInfo> FilesData { get; set; }
        public List<object> CustomFormData { get; set; }
        public List<object> CurrentRequest { get; set; }
        public bool PostRawFile { get; set; } = true;
        public bool Cancel { get; set; }
    }

    public class ActionCompleteEventArgs
    {
        public List<FileInfo> FileData { get; set; }
    }

    public class UploaderAsyncSettings : ComponentBase
    {
        [CascadingParameter] private SfUploader Uploader { get; set; }
        [Parameter] public string SaveUrl { get; set; }
        [Parameter] public string RemoveUrl { get; set; }
        /// <summary>
        /// ChunkSize and RetryCount are never read in this stub, so each file goes up whole in one
        /// request with no retry. Syncfusion instead sends a file in chunks of ChunkSize bytes when
        /// that is above zero and retries a failed chunk up to RetryCount times.
        /// </summary>
        [Parameter] public double ChunkSize { get; set; }
        [Parameter] public int RetryCount { get; set; }

        protected override void OnParametersSet()
        {
            if (Uploader != null) Uploader.AsyncSettings = this;
        }
    }

    public class UploaderEvents : ComponentBase
    {
        [CascadingParameter] private SfUploader Uploader { get; set; }
        [Parameter] public EventCallback<SelectedEventArgs> FileSelected { get; set; }
        [Parameter] public EventCallback<UploadChangeEventArgs> ValueChange { get; set; }
        [Parameter] public EventCallback<BeforeUploadEventArgs> BeforeUpload { get; set; }
        [Parameter] public EventCallback<UploadingEventArgs> OnUploadStart { get; set; }
        [Parameter] public EventCallback<SuccessEventArgs> Success { get; set; }
        [Parameter] public EventCallback<FailureEventArgs> OnFailure { get; set; }
        [Parameter] public EventCallback<BeforeRemoveEventArgs> BeforeRemove { get; set; }
        [Parameter] public EventCallback<RemovingEventArgs> OnRemove { get; set; }
        [Parameter] public EventCallback<ActionCompleteEventArgs> OnActionComplete { get; set; }
        /// <summary>
        /// Created is never raised in this stub, whereas Syncfusion raises it once the uploader has
        /// been created.
        /// </summary>
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnParametersSet()
        {
            if (Uploader != null) Uploader.Events = this;
        }
    }

    /// <summary>Files already on the server, listed when the uploader opens.</summary>
    public class UploaderFiles : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class UploaderUploadedFiles : ComponentBase
    {
        [CascadingParameter] private SfUploader Uploader { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public double Size { get; set; }
        [Parameter] public string Type { get; set; }

        protected override void OnParametersSet()
            => Uploader?.AddExisting(new FileInfo { Name = Name, Size = Size, Type = Type?.TrimStart('.'), Status = "File uploaded successfully", StatusCode = "2" });
    }

    public class UploaderTemplates : ComponentBase
    {
        [CascadingParameter] private SfUploader Uploader { get; set; }
        [Parameter] public RenderFragment<FileInfo> Template { get; set; }

        protected override void OnParametersSet()
        {
            if (Uploader != null) Uploader.Template = Template;
        }
    }

    public class SfUploader : SfStandInComponent
    {
        [Inject] private IServiceProvider Services { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool AutoUpload { get; set; } = true;
        [Parameter] public bool AllowMultiple { get; set; } = true;
        [Parameter] public string AllowedExtensions { get; set; }
        [Parameter] public double MaxFileSize { get; set; } = 30000000;
        [Parameter] public double MinFileSize { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool ShowFileList { get; set; } = true;
        [Parameter] public string DropEffect { get; set; }
        [Parameter] public double ChunkSize { get; set; }
        /// <summary>The name of the last uploaded file.</summary>
        [Parameter] public string Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }

        internal UploaderAsyncSettings AsyncSettings { get; set; }
        internal UploaderEvents Events { get; set; }
        internal RenderFragment<FileInfo> Template { get; set; }

        private readonly List<UploadFiles> files = new List<UploadFiles>();
        private int inputKey;

        internal void AddExisting(FileInfo info)
        {
            if (files.Any(f => f.FileInfo.Name == info.Name)) return;
            files.Add(new UploadFiles { FileInfo = info });
            Refresh();
        }

        public Task ClearAllAsync()
        {
            files.Clear();
            inputKey++;
            Refresh();
            return Task.CompletedTask;
        }

        private bool Allowed(string name)
        {
            if (string.IsNullOrWhiteSpace(AllowedExtensions)) return true;
            var ext = Path.GetExtension(name);
            return AllowedExtensions.Split(',').Select(e => e.Trim()).Any(e => string.Equals(e, ext, StringComparison.OrdinalIgnoreCase));
        }

        private async Task OnFilesAsync(InputFileChangeEventArgs e)
        {
            var chosen = new List<UploadFiles>();
            foreach (var file in e.GetMultipleFiles(AllowMultiple ? 100 : 1))
            {
                var info = new FileInfo
                {
                    Id = Guid.NewGuid().ToString("N"),
                    Name = file.Name,
                    Size = file.Size,
                    Type = Path.GetExtension(file.Name).TrimStart('.'),
                    MimeContentType = file.ContentType,
                    RawFile = file,
                    Status = "Ready to upload",
                    StatusCode = "1"
                };
                if (!Allowed(file.Name)) { info.Status = "File type is not allowed"; info.StatusCode = "0"; }
                else if (file.Size > MaxFileSize) { info.Status = "File size is too large"; info.StatusCode = "0"; }
                var stream = new MemoryStream();
                if (info.StatusCode == "1")
                {
                    await using var read = file.OpenReadStream((long)MaxFileSize);
                    await read.CopyToAsync(stream);
                    stream.Position = 0;
                }
                chosen.Add(new UploadFiles { FileInfo = info, File = new BufferedFile(file, stream), Stream = stream });
            }
            var selected = new SelectedEventArgs { FilesData = chosen.Select(c => c.FileInfo).ToList(), CustomFormData = new List<object>() };
            if (Events != null) await Events.FileSelected.InvokeAsync(selected);
            if (selected.Cancel) return;
            if (!AllowMultiple) files.Clear();
            files.AddRange(chosen);
            var valid = chosen.Where(c => c.FileInfo.StatusCode == "1").ToList();
            if (Events != null)
            {
                await Events.ValueChange.InvokeAsync(new UploadChangeEventArgs
                {
                    Files = valid, FilesData = valid.Select(v => v.FileInfo).ToList(), RequestType = "upload", CustomFormData = selected.CustomFormData
                });
            }
            if (AutoUpload && !string.IsNullOrEmpty(AsyncSettings?.SaveUrl)) await UploadAsync(valid, selected.CustomFormData);
        }

        /// <summary>Posts the files not yet uploaded to SaveUrl.</summary>
        public Task UploadAsync() => UploadAsync(files.Where(f => f.FileInfo.StatusCode == "1").ToList(), new List<object>());

        private HttpClient Client() => Services.GetService<HttpClient>() ?? new HttpClient { BaseAddress = new Uri(Navigation.BaseUri) };

        private Uri Url(string url)
        {
            var client = Client();
            return Uri.TryCreate(url, UriKind.Absolute, out var absolute) ? absolute : new Uri(new Uri(client.BaseAddress?.ToString() ?? Navigation.BaseUri), url);
        }

        private static void AddObjects(List<object> objects, Action<string, string> add)
        {
            foreach (var o in objects ?? new List<object>())
            {
                if (o == null) continue;
                foreach (var p in o.GetType().GetProperties())
                {
                    add(p.Name, Convert.ToString(p.GetValue(o), System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        private async Task UploadAsync(List<UploadFiles> pending, List<object> formData)
        {
            if (pending.Count == 0 || string.IsNullOrEmpty(AsyncSettings?.SaveUrl)) return;
            var before = new BeforeUploadEventArgs
            {
                FilesData = pending.Select(p => p.FileInfo).ToList(), FileData = pending.Select(p => p.FileInfo).ToList(),
                CustomFormData = formData ?? new List<object>(), CurrentRequest = new List<object>(), RequestType = "Upload"
            };
            if (Events != null) await Events.BeforeUpload.InvokeAsync(before);
            if (before.Cancel) return;
            var client = Client();
            foreach (var file in pending)
            {
                var uploading = new UploadingEventArgs { FileData = file.FileInfo, CustomFormData = before.CustomFormData, CurrentRequest = before.CurrentRequest };
                if (Events != null) await Events.OnUploadStart.InvokeAsync(uploading);
                if (uploading.Cancel) continue;
                using var content = new MultipartFormDataContent();
                var bytes = new ByteArrayContent(file.Stream.ToArray());
                bytes.Headers.ContentType = new MediaTypeHeaderValue(string.IsNullOrEmpty(file.FileInfo.MimeContentType) ? "application/octet-stream" : file.FileInfo.MimeContentType);
                content.Add(bytes, ID ?? "UploadFiles", file.FileInfo.Name);
                AddObjects(uploading.CustomFormData, (k, v) => content.Add(new StringContent(v ?? string.Empty), k));
                using var request = new HttpRequestMessage(HttpMethod.Post, Url(AsyncSettings.SaveUrl)) { Content = content };
                AddObjects(uploading.CurrentRequest, (k, v) => request.Headers.TryAddWithoutValidation(k, v));
                HttpResponseMessage response = null;
                string text = null;
                try
                {
                    response = await client.SendAsync(request);
                    text = await response.Content.ReadAsStringAsync();
                }
                catch (HttpRequestException ex)
                {
                    text = ex.Message;
                }
                var answer = new ResponseEventArgs { StatusCode = (int)(response?.StatusCode ?? 0), StatusText = response?.ReasonPhrase ?? text, ResponseText = text };
                if (response != null && response.IsSuccessStatusCode)
                {
                    file.FileInfo.Status = "File uploaded successfully";
                    file.FileInfo.StatusCode = "2";
                    Value = file.FileInfo.Name;
                    await ValueChanged.InvokeAsync(Value);
                    if (Events != null)
                    {
                        await Events.Success.InvokeAsync(new SuccessEventArgs
                        {
                            File = file.FileInfo, Files = new List<UploadFiles> { file }, Operation = "upload", StatusText = answer.StatusText,
                            Response = answer, CustomFormData = uploading.CustomFormData, Value = text
                        });
                    }
                }
                else
                {
                    file.FileInfo.Status = "File failed to upload";
                    file.FileInfo.StatusCode = "0";
                    if (Events != null)
                    {
                        await Events.OnFailure.InvokeAsync(new FailureEventArgs
                        {
                            File = file.FileInfo, Files = new List<UploadFiles> { file }, Operation = "upload", StatusText = answer.StatusText, RequestType = "upload", Response = answer
                        });
                    }
                }
            }
            if (Events != null) await Events.OnActionComplete.InvokeAsync(new ActionCompleteEventArgs { FileData = pending.Select(p => p.FileInfo).ToList() });
            Refresh();
        }

        private async Task RemoveAsync(UploadFiles file)
        {
            var before = new BeforeRemoveEventArgs { FilesData = new List<FileInfo> { file.FileInfo }, FileData = new List<FileInfo> { file.FileInfo }, CurrentRequest = new List<object>(), CustomFormData = new List<object>() };
            if (Events != null) await Events.BeforeRemove.InvokeAsync(before);
            if (before.Cancel) return;
            var removing = new RemovingEventArgs { FilesData = before.FilesData, CurrentRequest = before.CurrentRequest, CustomFormData = before.CustomFormData, PostRawFile = before.PostRawFile };
            if (Events != null) await Events.OnRemove.InvokeAsync(removing);
            if (removing.Cancel) return;
            if (file.FileInfo.StatusCode == "2" && !string.IsNullOrEmpty(AsyncSettings?.RemoveUrl))
            {
                using var content = new MultipartFormDataContent();
                content.Add(new StringContent(file.FileInfo.Name), ID ?? "UploadFiles");
                AddObjects(removing.CustomFormData, (k, v) => content.Add(new StringContent(v ?? string.Empty), k));
                using var request = new HttpRequestMessage(HttpMethod.Post, Url(AsyncSettings.RemoveUrl)) { Content = content };
                AddObjects(removing.CurrentRequest, (k, v) => request.Headers.TryAddWithoutValidation(k, v));
                try { (await Client().SendAsync(request)).Dispose(); } catch (HttpRequestException) { }
            }
            files.Remove(file);
            Refresh();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-upload e-control-wrapper" + (Enabled ? "" : " e-disabled"));
            b.OpenComponent<CascadingValue<SfUploader>>(10);
            b.AddAttribute(11, "Value", this);
            b.AddAttribute(12, "IsFixed", true);
            b.AddAttribute(13, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenComponent<InputFile>(20);
            b.SetKey(inputKey);
            b.AddAttribute(21, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnFilesAsync));
            b.AddAttribute(22, "multiple", AllowMultiple);
            if (!string.IsNullOrWhiteSpace(AllowedExtensions)) b.AddAttribute(23, "accept", AllowedExtensions);
            b.AddAttribute(24, "disabled", !Enabled);
            b.AddAttribute(25, "class", "e-file-select");
            b.CloseComponent();
            if (!AutoUpload && !string.IsNullOrEmpty(AsyncSettings?.SaveUrl) && files.Any(f => f.FileInfo.StatusCode == "1"))
            {
                b.OpenElement(30, "button");
                b.AddAttribute(31, "type", "button");
                b.AddAttribute(32, "class", "e-btn e-file-upload-btn e-primary");
                b.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadAsync));
                b.AddContent(34, "Upload");
                b.CloseElement();
            }
            if (ShowFileList && files.Count > 0)
            {
                b.OpenElement(40, "ul");
                b.AddAttribute(41, "class", "e-upload-files");
                foreach (var file in files.ToList())
                {
                    b.OpenElement(42, "li");
                    b.SetKey(file);
                    b.AddAttribute(43, "class", "e-upload-file-list");
                    if (Template != null) b.AddContent(44, Template, file.FileInfo);
                    else
                    {
                        b.OpenElement(45, "span");
                        b.AddAttribute(46, "class", "e-file-name");
                        b.AddContent(47, $"{file.FileInfo.Name} ({Math.Ceiling(file.FileInfo.Size / 1024)} KB) — {file.FileInfo.Status}");
                        b.CloseElement();
                    }
                    b.OpenElement(48, "span");
                    b.AddAttribute(49, "class", "e-file-remove-btn e-icons");
                    b.AddAttribute(50, "title", "Remove");
                    b.AddAttribute(51, "style", "cursor:pointer;margin-left:6px;");
                    b.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveAsync(file)));
                    b.AddContent(53, "×");
                    b.CloseElement();
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        /// <summary>A chosen file whose content was read once, so handlers can read it again.</summary>
        private sealed class BufferedFile : IBrowserFile
        {
            private readonly IBrowserFile file;
            private readonly MemoryStream content;

            public BufferedFile(IBrowserFile file, MemoryStream content)
            {
                this.file = file;
                this.content = content;
            }

            public string Name => file.Name;
            public DateTimeOffset LastModified => file.LastModified;
            public long Size => file.Size;
            public string ContentType => file.ContentType;

            public Stream OpenReadStream(long maxAllowedSize = 512000, CancellationToken cancellationToken = default)
                => new MemoryStream(content.ToArray(), false);
        }
    }
}
