/*
 * Describes a screen by its code, name, module code and type id, with its claims; the claims list
 * starts empty rather than null.
 */
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ScreenViewModel
    {
        public int Id { get; set; }
        public string ModuleCode { get; set; }
        public List<ScreenClaimDto> ScreenClaims { get; set; } = new();
        public string ScreenCode { get; set; }
        public string ScreenName { get; set; }
        public int ScreenTypeId { get; set; }
    }
}
