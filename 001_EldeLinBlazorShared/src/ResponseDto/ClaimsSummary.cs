/*
 * Claim types with a HasAllPerms flag; Types starts as an empty list, not null.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class ClaimsSummary
    {
        public bool HasAllPerms { get; set; }
        public List<ClaimTypeDto> Types { get; set; } = new();
    }
}
