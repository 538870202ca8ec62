/*
 * Requires an authorized user at the /USRM/DocumentTypeSettings route, renders inside UserMLayout,
 * and shows only the DocumentTypeSettings component.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Inventory_Pages.Setup;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup
{
    [Authorize]
    [Layout(typeof(Shared.UserMLayout))]
    [Route("/USRM/DocumentTypeSettings")]
    public class AdminDocumentTypeSettings : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence number 0 is a fixed frame identifier for render diffing; no parameters are
            // passed.
            builder.OpenComponent<DocumentTypeSettings>(0);
            builder.CloseComponent();
        }
    }
}
