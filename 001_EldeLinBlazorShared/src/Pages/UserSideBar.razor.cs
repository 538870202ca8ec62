using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.Models;

namespace EldeLin.Blazor.Shared.Pages
{
	public partial class UserSideBar
	{
	}
}
