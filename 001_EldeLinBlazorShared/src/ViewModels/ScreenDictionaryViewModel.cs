/*
 * A decimal key value for a screen; the screen id may be null.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ScreenDictionaryViewModel
    {
        public int Id { get; set; }
        public decimal KeyValue { get; set; }
        public int? ScreenId { get; set; }
        public string ScreenName { get; set; }
    }
}
