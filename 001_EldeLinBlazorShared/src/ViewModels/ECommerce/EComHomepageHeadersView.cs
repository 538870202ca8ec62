/*
 * Holds a homepage header: its text, section, ordinal, and its brand and tag lists.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComHomepageHeadersView
    {
        /// <summary>
        /// A shallow copy: HeaderBrands and Headertags are the same lists in the clone and the
        /// original.
        /// </summary>
        public EComHomepageHeadersView Clone() => (EComHomepageHeadersView)MemberwiseClone();
        public string Header { get; set; }
        public List<EComHomepageHeaderBrandView> HeaderBrands { get; set; }
        public List<EComHomepageHeaderTagsView> Headertags { get; set; }
        public int Id { get; set; }
        public short Ordinal { get; set; }
        public int SectionId { get; set; }
        public string SectionName { get; set; }
    }
}
