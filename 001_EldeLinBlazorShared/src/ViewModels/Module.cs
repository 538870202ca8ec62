/*
 * A module with its code, name and image URL.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class Module
    {
        public string ImageUrl { get; set; }
        public string ModuleCode { get; set; }
        public string ModuleName { get; set; }
    }
}
