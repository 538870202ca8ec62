/*
 * A module's code and name with an Active flag.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class UserModuleDto
    {
        public bool Active { get; set; }
        public string ModuleCode { get; set; }
        public string ModuleName { get; set; }
    }
}
