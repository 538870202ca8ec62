/*
 * Carries a user id, one module code and a list of module codes.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class UpdateUserModulesRequestDto
    {
        public string moduleCode { get; set; }
        public List<string> moduleCodes { get; set; }
        public int userId { get; set; }
    }
}
