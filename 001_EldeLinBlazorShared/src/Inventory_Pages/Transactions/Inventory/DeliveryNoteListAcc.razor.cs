/*
 * Serves the /Acc/DeliveryNote page to authorized users inside AccountsLayout. It renders an
 * explanation panel for the delivery-notes screen, then an InvStockHeaders list of delivery-note
 * documents opened with the accounting caller id. Every value it hands on is a fixed enum or
 * string, so the component holds no state.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
[Authorize]
[Route("/Acc/DeliveryNote")]
[Layout(typeof(AccountsLayout))]
public class DeliveryNoteListAcc:ComponentBase
{
    /// <summary>
    /// Sequence numbers are fixed per call site so Blazor's diff can match frames between renders.
    /// TypeCheck returns its argument unchanged and only pins each attribute to its declared type,
    /// such as int? for Customid.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) {
        __builder.OpenComponent<ScreenExplantionComp>(0);
        __builder.AddAttribute(1, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)ScreensMdl.DeliveryNotes));
        __builder.AddAttribute(2, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>((int?)ExplanationCustomId.DnoteAcc));
        __builder.AddAttribute(3, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)ExplanationCallerTransId.Absolute));
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\n");
        __builder.OpenComponent<InvStockHeaders>(5);
        __builder.AddAttribute(6, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>((byte)EnumDocumentTypes.DlvrieNotes));
        __builder.AddAttribute(7, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)CallerClSl.Accounting));
        __builder.AddAttribute(8, "ScreenCode", "DLVN");
        // BaseRoute is this page's own route without its leading slash.
        __builder.AddAttribute(9, "BaseRoute", "Acc/DeliveryNote");
        __builder.CloseComponent();
    }
}
