/*
 * A screen claim: its id, claim type, tooltip and the HasPerm flag.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class ClaimDto
    {
        public bool HasPerm { get; set; }
        public int Id { get; set; }
        public string ClaimType { get; set; }
        public string Tooltip { get; set; }
    }
}
