/*
 * A version's release note: its title, date, and descriptions in English and Arabic.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class VersionView
    {
        public DateTime Date { get; set; }
        public string ArabicDescription { get; set; }
        public string Description { get; set; }
        public int Id { get; set; }
        public string VersionTitle { get; set; }
    }
}
