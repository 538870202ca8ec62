/*
 * Holds four strings with no defaults, so each is null until set.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class UploadFile
    {
        public string Base64data { get; set; }
        public string ContentType { get; set; }
        public string Path { get; set; }
        public string FileName { get; set; }
    }
}
