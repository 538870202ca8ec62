using Microsoft.AspNetCore.Components.Authorization;

namespace EldeLin.Blazor.Shared.Pages
{
	public partial class UserSideBar
	{
	}
}
