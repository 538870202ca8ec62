using Blazored.Toast.Configuration;
using EldeLin.Application.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Pages.Dictionaries
{
    [Authorize]
    [Layout(typeof(UserMLayout))]
    public partial class ScreenDictionary { }
}
