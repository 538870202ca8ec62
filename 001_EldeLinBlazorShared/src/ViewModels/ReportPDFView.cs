namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A printed report as the server returns it: the PDF file in Base64.
    /// </summary>
    public class ReportPDFView
    {
        public string Data { get; set; }
    }
}
