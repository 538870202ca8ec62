// Stand-in for the BlazorInputFile package's IFileListEntry: one picked file, read through ASP.NET Core's IBrowserFile.
using Microsoft.AspNetCore.Components.Forms;

namespace BlazorInputFile
{
    public interface IFileListEntry
    {
        string Name { get; }

        long Size { get; }

        /// <summary>The file's content, read from the browser as it is consumed (asynchronous reads).</summary>
        Stream Data { get; }
    }

    internal class FileListEntry : IFileListEntry
    {
        private readonly IBrowserFile file;
        private Stream data;

        public FileListEntry(IBrowserFile file)
        {
            this.file = file;
        }

        public string Name => file.Name;

        public long Size => file.Size;

        public Stream Data => data ??= file.OpenReadStream(file.Size);
    }
}
