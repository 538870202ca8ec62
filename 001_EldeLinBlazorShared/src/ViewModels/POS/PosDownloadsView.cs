/*
 * A download record: who created and downloaded it and when, its type, its retrieval type and its
 * status.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosDownloadsView
    {
        public int Id { get; set; }
        public int? CategoryId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? DateDownloaded { get; set; }
        /// <summary>
        /// DateUpdatedFrom and DateUpdatedTo are nullable, so either bound may be absent.
        /// </summary>
        public DateTime? DateUpdatedFrom { get; set; }
        public DateTime? DateUpdatedTo { get; set; }
        public int DownloadType { get; set; }
        /// <summary>
        /// Both the type and the retrieval type come as an id and a name.
        /// </summary>
        public string DownloadTypeName { get; set; }
        public string DownloadedBy { get; set; }
        public int RetreivalType { get; set; }
        public string RetreivalTypeName { get; set; }
        public int StatusId { get; set; }
    }
}
