namespace EldeLin.Blazor.Shared.RequestDto
{
    public class UpdateUserModulesRequestDto
    {
        public string moduleCode { get; set; }
        public string moduleCodes { get; set; }
        public int userId { get; set; }
    }
}
