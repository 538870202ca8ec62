/*
 * Serves as the accounting-module delivery note page by delegating all work to
 * GrnDetailsComponent, which it configures with fixed document, screen, module and route values
 * plus the route and query parameters it receives. A ScreenExplantionComp with fixed identifiers
 * is rendered after it.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/Acc/DeliveryNote/{POId:int}")]
    [Route("/Acc/DeliveryNote/New")]
    public class DeliverNoteDetailsForAcc : ComponentBase
    {
        private const byte DeliveryNoteDocumentTypeId = 27;

        [Parameter]
        public int POId { get; set; }

        /// <summary>
        /// Bound from the query-string key of the same name, and null when that key is absent.
        /// </summary>
        [SupplyParameterFromQuery]
        [Parameter]
        public string? RetrieveReferenceNumber { get; set; }

        [SupplyParameterFromQuery]
        [Parameter]
        public bool ServicesOnly { get; set; }

        /// <summary>
        /// The sequence numbers are fixed literals so that Blazor's diffing can match the same
        /// frames across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GrnDetailsComponent>(0);
            builder.AddAttribute(1, "ServicesOnly", ServicesOnly);
            builder.AddAttribute(2, "DocumentTypeId", DeliveryNoteDocumentTypeId);
            builder.AddAttribute(3, "POId", POId);
            builder.AddAttribute(4, "ScreenCode", "DLVN");
            builder.AddAttribute(5, "ModuleCode", "ACC");
            builder.AddAttribute(6, "BaseRoute", "Acc/DeliveryNote");
            builder.AddAttribute(7, "CallerId", 2);
            builder.AddAttribute(8, "RetrieveReferenceNumber", RetrieveReferenceNumber);
            builder.CloseComponent();
            builder.AddMarkupContent(9, "\n");
            builder.OpenComponent<ScreenExplantionComp>(10);
            builder.AddAttribute(11, "Screenid", 171);
            builder.AddAttribute(12, "Customid", (int?)136);
            builder.AddAttribute(13, "CallerId", 1);
            builder.CloseComponent();
        }
    }
}
