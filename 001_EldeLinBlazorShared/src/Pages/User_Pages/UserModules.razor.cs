#pragma warning disable CS8618 // Non-nullable field must contain a value.
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Domain.Entities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Pages.User_Pages;

[Authorize]
[Route("/USRM/User/{userId:int}/Modules")]
[Layout(typeof(UserDetails))]
public partial class UserModules : UserModulesBase
{
}
