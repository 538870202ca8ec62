/*
 * Page at the /SalesStatements route, limited to authorized users and placed in AccountsLayout;
 * its render tree holds just one Syncfusion breadcrumb component with no parameters set.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Buttons;

namespace EldeLin.Blazor.Shared.AccountingPages;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/SalesStatements")]
public class SalesStatements : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Syncfusion.Blazor.Navigations.SfBreadcrumb>(0);
        __builder.CloseComponent();
    }
}
