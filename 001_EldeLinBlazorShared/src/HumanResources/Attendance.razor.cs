/*
 * Serves /HR/AttendanceRecords. It fetches the user's permissions for one screen code and renders
 * the attendance page and a screen explanation only when those permissions contain a "VIEW" key.
 * Otherwise it shows a no-permission message.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.HumanResources;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.HumanResources
{
    [Layout(typeof(HumanResourcesLayout))]
    [Route("/HR/AttendanceRecords")]
    public class Attendance : ComponentBase
    {
        [Inject]
        public IAuthService authService { get; set; }
        public Dictionary<string, string> Perms { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The first render runs before OnInitializedAsync finishes, so Perms is still null and
            // nothing is drawn. It also stays blank if the service returns null.
            if (Perms != null)
            {
                if (Perms.ContainsKey("VIEW"))
                {
                    // The full type name is needed because this routing class is also called
                    // Attendance.
                    builder.OpenComponent<EldeLin.Blazor.Shared.Pages.HR.Attendance>(0);
                    builder.AddAttribute(1, "Perms", Perms);
                    builder.AddAttribute(2, "CallerId", 1);
                    builder.CloseComponent();
                    builder.AddMarkupContent(3, "\n         ");
                    builder.OpenComponent<ScreenExplantionComp>(4);
                    builder.AddAttribute(5, "Screenid", 229);
                    builder.AddAttribute(6, "Customid", (int?)184);
                    builder.AddAttribute(7, "CallerId", 4);
                    builder.CloseComponent();
                }
                else
                {
                    builder.AddMarkupContent(8, "<h4>You don't have permission to access this page</h4>");
                }
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // The same dictionary is passed to the inner page, which receives any other permission
            // keys the service returns.
            Perms = await authService.GetUserScreenPerms("QOQYU");
        }
    }
}
