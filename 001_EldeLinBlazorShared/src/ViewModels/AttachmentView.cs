namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A file attached to a support ticket or to one of its comments.
    /// </summary>
    public class AttachmentView
    {
        public int? CommentId { get; set; }
        public string AttachmentPath { get; set; }
    }
}
