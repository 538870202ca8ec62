// Stand-in for the BlazorInputFile package's InputFile component: a file input that hands the picked files on as IFileListEntry.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorInputFile
{
    /// <summary>
    /// Renders ASP.NET Core's InputFile (with the attributes given, such as accept) and raises
    /// OnChange with an entry for each picked file.
    /// </summary>
    public class InputFile : ComponentBase
    {
        [Parameter]
        public EventCallback<IFileListEntry[]> OnChange { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public IDictionary<string, object> UnmatchedParameters { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(0);
            builder.AddMultipleAttributes(1, UnmatchedParameters);
            builder.AddAttribute(2, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleChange));
            builder.CloseComponent();
        }

        private Task HandleChange(InputFileChangeEventArgs args)
        {
            var files = args.GetMultipleFiles(args.FileCount).Select(file => (IFileListEntry)new FileListEntry(file)).ToArray();
            return OnChange.InvokeAsync(files);
        }
    }
}
