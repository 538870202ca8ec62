/*
 * Page routed at /SalesInvoices, marked as needing an authorized user and shown inside
 * AccountsLayout, whose markup is a single Syncfusion breadcrumb with no attributes or content.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace EldeLin.Blazor.Shared.AccountingPages;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/SalesInvoices")]
public class SalesInvoices : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Syncfusion.Blazor.Navigations.SfBreadcrumb>(0);
        __builder.CloseComponent();
    }
}
