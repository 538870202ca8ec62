/*
 * Pairs a homepage section's id with its name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class EComHomepageSectionsView
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
