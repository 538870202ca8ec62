/*
 * A module menu entry with its path and screen. ParentId, Ordinal and ScreenId are nullable, so an
 * entry may lack a parent, a position or a screen.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ModuleMenuViewModel
    {
        public int Id { get; set; }
        public string MenuName { get; set; }
        public string MenuPath { get; set; }
        public string ModuleCode { get; set; }
        public byte? Ordinal { get; set; }
        public int? ParentId { get; set; }
        public int? ScreenId { get; set; }
        public string ScreenName { get; set; }
    }
}
