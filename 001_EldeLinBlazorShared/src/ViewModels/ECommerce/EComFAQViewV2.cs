/*
 * Holds a FAQ entry in one language, with its other-language versions in ForeignFAQs.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComFAQViewV2
    {
        public string? Answer { get; set; }
        public int CompanyId { get; set; }
        public List<EComFaqDictionaryView> ForeignFAQs { get; set; }
        public int Id { get; set; }
        public string? Question { get; set; }
    }
}
