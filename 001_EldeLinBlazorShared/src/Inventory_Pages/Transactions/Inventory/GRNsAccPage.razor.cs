/*
 * Serves the /Acc/Grns page to authorized users inside AccountsLayout. It renders an
 * InvStockHeaders list of GRN documents opened with the accounting caller id, then an explanation
 * panel for the accounting GRN screen. Unlike DeliveryNoteListAcc, the list comes before the
 * panel. It passes only fixed enums and strings and holds no state.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
[Authorize]
[Route("/Acc/Grns")]
[Layout(typeof(AccountsLayout))]
public class GrnsListAcc:ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder) {
        __builder.OpenComponent<InvStockHeaders>(0);
        __builder.AddAttribute(1, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>((byte)EnumDocumentTypes.Grn));
        __builder.AddAttribute(2, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)CallerClSl.Accounting));
        // BaseRoute "Acc/Grns" is this page's own route without its leading slash, and it goes to
        // InvStockHeaders together with ScreenCode "PGRN".
        __builder.AddAttribute(3, "BaseRoute", "Acc/Grns");
        __builder.AddAttribute(4, "ScreenCode", "PGRN");
        __builder.CloseComponent();
        __builder.AddMarkupContent(5, "\n");
        __builder.OpenComponent<ScreenExplantionComp>(6);
        __builder.AddAttribute(7, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)ScreensMdl.GRNAcc));
        __builder.AddAttribute(8, "Customid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>((int?)ExplanationCustomId.Acc_grn));
        __builder.AddAttribute(9, "CallerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>((int)ExplanationCallerTransId.Absolute));
        __builder.CloseComponent();
    }
}
