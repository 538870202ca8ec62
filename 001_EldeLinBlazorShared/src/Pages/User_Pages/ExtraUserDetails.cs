/*
 * Each time parameters are set, fetches the extra details for the user given by Id from
 * UserService and keeps them in userDetails for rendering.
 */
using EldeLin.Blazor.Shared.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ResponseDto;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Pages.User_Pages;

public partial class ExtraUserDetails : ComponentBase
{
    [Parameter]
    public int Id { get; set; }
    [Inject] public UserService userService { get; set; }

    public UserExtraDetailsDto userDetails { get; set; }
    protected override async Task OnParametersSetAsync()
    {
       // Runs again whenever Id changes, and userDetails stays null until the first call returns.
       userDetails = await userService.GetUserDetails(Id);
    }
}
