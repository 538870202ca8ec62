using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http;
using EldeLin.Blazor.Shared.ViewModels;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.TreeGrid;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Shared;

namespace EldeLin.Blazor.Shared.Pages.Dictionaries;

[Authorize, Layout(typeof(UserMLayout)), Route("/ModuleMenuDictionary")]
public partial class ModuleMenuDictionary : ModuleMenuDictionaryBase
{

}
