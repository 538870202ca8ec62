/*
 * Hosts the GrnDetailsSPO editor for document type 53 (screen code SPO, base route SupplyOrder).
 * It works either as a routed page or, when a parent sets IsModal, inside a modal Syncfusion
 * SfDialog. In both forms a ScreenExplantionComp for screen 17 follows the editor, and its entry
 * depends on whether POId is 0. OpenAsModal lets a parent that holds a reference set the id for
 * the next render.
 */
using System.Text.Json;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using static EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory.InvStockHeaders;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Microsoft.AspNetCore.Authorization.Authorize]
[Microsoft.AspNetCore.Components.Layout(typeof(InventoryLayout))]
[Route("/SupplyOrder/{POId:int}")]
[Route("/SupplyOrder/New")]

public class GrnDetailsSPOPage : ComponentBase
{
    [Microsoft.AspNetCore.Components.Parameter]
    public int POId { get; set; }

    /// <summary>
    /// False by default, so routed navigation gets the plain page; the dialog appears only when a
    /// parent passes IsModal true.
    /// </summary>
    [Microsoft.AspNetCore.Components.Parameter]
    public bool IsModal { get; set; } = false;
    private bool ShowModal { get; set; } = false;

    /// <summary>
    /// Writes entryId straight into POId, outside parameter flow, so the next render hands it to
    /// GrnDetailsSPO; a later parameter set from the parent replaces it.
    /// </summary>
    public void OpenAsModal(int entryId)
    {
        POId = entryId;
        ShowModal = true;

    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The branches use separate sequence ranges, 0–15 and 16–25, so flipping IsModal makes the
        // diff replace the tree, and the early return stops the plain copy rendering under the
        // dialog.
        if (IsModal)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "ShowCloseIcon", true);
            builder.AddAttribute(2, "IsModal", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(4);
                dialogBuilder.AddAttribute(5, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<GrnDetailsSPO>(6);
                    contentBuilder.AddAttribute(7, "DocumentTypeId", (byte)53);
                    contentBuilder.AddAttribute(8, "POId", POId);
                    contentBuilder.AddAttribute(9, "ScreenCode", "SPO");
                    contentBuilder.AddAttribute(10, "BaseRoute", "SupplyOrder");
                    contentBuilder.CloseComponent();
                    contentBuilder.AddMarkupContent(11, "\n                    ");
                    contentBuilder.OpenComponent<ScreenExplantionComp>(12);
                    contentBuilder.AddAttribute(13, "Screenid", 17);
                    // On /SupplyOrder/New no segment binds POId, so it stays 0 and the entry is
                    // 143; /SupplyOrder/57 gives 144. The cast applies to the whole conditional.
                    contentBuilder.AddAttribute(14, "Customid", (int?)(POId == 0 ? 143 : 144));
                    contentBuilder.AddAttribute(15, "CallerId", 2);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<GrnDetailsSPO>(16);
        builder.AddAttribute(17, "DocumentTypeId", (byte)53);
        builder.AddAttribute(18, "POId", POId);
        builder.AddAttribute(19, "ScreenCode", "SPO");
        builder.AddAttribute(20, "BaseRoute", "SupplyOrder");
        builder.CloseComponent();
        builder.AddMarkupContent(21, "\n    ");
        builder.OpenComponent<ScreenExplantionComp>(22);
        builder.AddAttribute(23, "Screenid", 17);
        builder.AddAttribute(24, "Customid", (int?)(POId == 0 ? 143 : 144));
        builder.AddAttribute(25, "CallerId", 2);
        builder.CloseComponent();
    }
}
