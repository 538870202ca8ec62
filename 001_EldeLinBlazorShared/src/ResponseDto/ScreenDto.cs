/*
 * A screen's code and name with its ClaimDto list, which starts empty rather than null, and a
 * HasAllPerms flag.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class ScreenDto
    {
        public List<ClaimDto> Claims { get; set; } = new();
        public bool HasAllPerms { get; set; }
        public string ScreenCode { get; set; }
        public string ScreenName { get; set; }
    }
}
