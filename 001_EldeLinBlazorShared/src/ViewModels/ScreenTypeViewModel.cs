/*
 * Pairs a screen type's numeric id with its display name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ScreenTypeViewModel
    {
        public int Id { get; set; }
        public string ScreenTypeName { get; set; }
    }
}
