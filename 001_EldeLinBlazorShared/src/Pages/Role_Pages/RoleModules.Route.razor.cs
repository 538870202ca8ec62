using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages.Role_Pages
{
    [Layout(typeof(RoleDetails))]
    [Route("/USRM/Role/{Id:int}/Modules")]
    public partial class RoleModules
    {
    }
}
