namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class ClaimsSummary
    {
        public bool HasAllPerms { get; set; }
        public IEnumerable<ClaimTypeDto> Types { get; set; }
    }
}
