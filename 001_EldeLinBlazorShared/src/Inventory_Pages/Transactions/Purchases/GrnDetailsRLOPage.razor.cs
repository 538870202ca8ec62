/*
 * Renders a shared purchase-detail component set up for release orders, either directly as a
 * routed page or wrapped in a modal dialog. BuildRenderTree picks the wrapper from IsModal. Both
 * paths emit the same content through RenderPage, which passes the current POId on.
 */
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/ReleaseOrder/{POId:int}")]
    [Route("/ReleaseOrder/New")]
    public class GrnDetailsRLOPage : ComponentBase
    {
        [Parameter]
        public int POId { get; set; }

        [Parameter]
        public bool IsModal { get; set; } = false;
        private bool ShowModal { get; set; } = false;

        public void OpenAsModal(int entryId)
        {
            POId = entryId;
            ShowModal = true;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (IsModal)
            {
                builder.OpenComponent<SfDialog>(0);
                builder.AddAttribute(1, "ShowCloseIcon", true);
                builder.AddAttribute(2, "IsModal", true);
                // The dialog body reuses RenderPage as a RenderFragment, so modal and page modes
                // show identical content.
                builder.AddAttribute(3, "ChildContent", (RenderFragment)(dialog =>
                {
                    dialog.OpenComponent<DialogTemplates>(4);
                    dialog.AddAttribute(5, "Content", (RenderFragment)RenderPage);
                    dialog.CloseComponent();
                }));
                builder.CloseComponent();
                // Returning here stops the page content from also rendering a second time outside
                // the dialog.
                return;
            }

            RenderPage(builder);
        }

        private void RenderPage(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GrnDetailsSPO>(10);
            builder.AddAttribute(11, "DocumentTypeId", (byte)54);
            builder.AddAttribute(12, "POId", POId);
            builder.AddAttribute(13, "ScreenCode", "RLO");
            builder.AddAttribute(14, "BaseRoute", "ReleaseOrder");
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\n");
            builder.OpenComponent<ScreenExplantionComp>(16);
            builder.AddAttribute(17, "Screenid", 17);
            // For example, /ReleaseOrder/New gives POId 0 and so 146, while /ReleaseOrder/5 gives
            // 147.
            builder.AddAttribute(18, "Customid", (int?)(POId == 0 ? 146 : 147));
            builder.AddAttribute(19, "CallerId", 2);
            builder.CloseComponent();
        }
    }

}
