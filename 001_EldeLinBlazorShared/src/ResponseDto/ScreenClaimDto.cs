/*
 * Links a claim to a screen, carrying both ids, the screen code, and the claim's name, type, type
 * id and FxClaimName.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class ScreenClaimDto
    {
        public string ClaimName { get; set; }
        public string ClaimType { get; set; }
        public int ClaimTypeId { get; set; }
        public string FxClaimName { get; set; }
        public int Id { get; set; }
        public string ScreenCode { get; set; }
        public int ScreenId { get; set; }
    }
}
