/*
 * Holds only a module code.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ResponseDtos
{
    public class NonRoleModuleView
    {
        public string ModuleCode { get; set; }
    }
}
