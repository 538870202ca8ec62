/*
 * Carries contact number, optional role id, special request text and user id.
 */
namespace EldeLin.Blazor.Shared.RequestDto
{
    public class ApprovRequestDto
    {
        public string ContactNo { get; set; }
        public int? RoleId { get; set; }
        public string SpecialRequest { get; set; }
        public int userId { get; set; }
    }
}
