/*
 * A claim type name with its byte id.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ScreenClaimTypeViewModel
    {
        public string ClaimTypeName { get; set; }
        public byte Id { get; set; }
    }
}
