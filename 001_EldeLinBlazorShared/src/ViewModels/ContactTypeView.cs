namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A kind of partner contact (sales, accounts...) as the contacts grid offers it.
    /// </summary>
    public class ContactTypeView
    {
        public byte Id { get; set; }
        public string TypeName { get; set; }
    }
}
