using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.inputs;
using Syncfusion.Blazor.PivotView;
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.Pages.User_Pages
{

    public partial class User : UserBase
    {
    }
}
