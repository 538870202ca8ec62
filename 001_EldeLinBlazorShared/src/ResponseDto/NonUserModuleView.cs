/*
 * Wraps a single module code string, the view's only member.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class NonUserModuleView
    {
        public string ModuleCode { get; set; }
    }
}
