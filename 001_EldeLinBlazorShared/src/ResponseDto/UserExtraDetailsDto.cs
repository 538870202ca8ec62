namespace EldeLin.Blazor.Shared.ResponseDto
{
    /// <summary>
    /// The names of a user's companies, locations and roles.
    /// </summary>
    public class UserExtraDetailsDto
    {
        public List<string> Companies { get; set; } = new();
        public List<string> Locations { get; set; } = new();
        public List<string> Roles { get; set; } = new();
    }
}
