/*
 * Groups a screen's code and name with the roles on offer and the signature lines set for its
 * reports.
 */
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class ScreenSignaturesViewModel
    {
        public List<RoleDto> Roles { get; set; }
        public string ScreenCode { get; set; }
        public string ScreenName { get; set; }
        public List<ReportsSignatureViewModel> Signatures { get; set; }
    }
}
