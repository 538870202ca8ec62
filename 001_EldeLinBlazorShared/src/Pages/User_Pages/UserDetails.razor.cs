using System.Linq.Expressions;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Pages.User_Pages;

[Authorize]
[Layout(typeof(UserMLayout))]
public partial class UserDetails : UserDetailsBase
{
}
