using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages.User_Pages;

[Authorize]
[Layout(typeof(UserDetails))]
[Route("/USRM/User/{userId:int}/Locations")]
public partial class UserLocations : UserLocationsBase
{
}
