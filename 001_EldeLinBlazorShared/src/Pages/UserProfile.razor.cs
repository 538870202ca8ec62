using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AccPages;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components.Physicals;
using EldeLin.Blazor.Shared.ViewModels.Account;
using EldeLin.Operations.Exceptions;
using Microsoft.AspNetCore.SignalR.Client;
using EldeLin.Application.ViewModels.Accounts;
using Newtonsoft.Json;
using EldeLin.Blazor.Shared.SuperAdminPages;
using EldeLin.Blazor.Shared.Notifications;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Models;
using static EldeLin.Blazor.Shared.Shared.Enums;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.AccountingPages.VoucherClasses;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Application.ViewModels;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Components.Grid;

namespace EldeLin.Blazor.Shared.Pages
{
	

	public partial class UserProfile : ComponentBase
	{

	}
}
