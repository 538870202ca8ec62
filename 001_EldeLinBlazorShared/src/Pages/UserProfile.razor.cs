using EldeLin.Blazor.Shared.AccountingPages;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Services;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Components.Grid;

namespace EldeLin.Blazor.Shared.Pages
{
	

	public partial class UserProfile : ComponentBase
	{

	}
}
