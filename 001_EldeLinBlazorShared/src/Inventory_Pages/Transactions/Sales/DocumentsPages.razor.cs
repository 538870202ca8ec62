/*
 * Declares the routable Blazor pages for sales pricing entries, orders, quotations and returns,
 * plus accounting-layout copies of the returns pages. Each page only forwards a fixed
 * DocumentTypeId, ScreenCode, BaseRoute and, on editors, a ModuleCode to a shared list or details
 * component, so the behaviour lives in those components. List and details pages of one document
 * kind share the same DocumentTypeId and BaseRoute. Each details page is reached by an integer id
 * or by /New, where POId stays 0. Order and quotation editors reuse PurchaseOrdersDetailsBatch
 * from the purchases namespace and differ only in the values passed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales
{

    [Layout(typeof(InventoryLayout))]
    [Route("/PricingEntries/{POId:int}")]
    [Route("/PricingEntries/New")]
    [Authorize]
    public class PricingEntryDetails : ComponentBase
    {
        /// <summary>
        /// Bound from the {POId:int} segment; on /PricingEntries/New it stays 0, which selects the
        /// first help branch below.
        /// </summary>
        [Parameter]
        public int POId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PricingEntryV3>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)20);
            builder.AddAttribute(2, "POId", POId);
            builder.AddAttribute(3, "ScreenCode", "FVSNR");
            builder.AddAttribute(4, "BaseRoute", "PricingEntries");
            builder.AddAttribute(5, "ModuleCode", "SAL");
            builder.CloseComponent();

            // The branches use distinct sequence numbers (6–8 versus 9–11) and differ only in
            // Customid, 308 for a new entry and 309 for an existing one. No CallerId is passed, so
            // the child's CallerId keeps its own initial value.
            if (POId == 0)
            {
                builder.OpenComponent<ScreenExplantionComp>(6);
                builder.AddAttribute(7, "Screenid", 205);
                builder.AddAttribute(8, "Customid", (int?)308);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<ScreenExplantionComp>(9);
                builder.AddAttribute(10, "Screenid", 205);
                builder.AddAttribute(11, "Customid", (int?)309);
                builder.CloseComponent();
            }
        }
    }


    /// <summary>
    /// Sales order list page; the details page for the same BaseRoute also carries [Authorize].
    /// </summary>
    [Layout(typeof(InventoryLayout))]
    [Route("/SalesOrders")]
    [Authorize]
    public class SaleOrder : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Orders and quotations are listed with DocumentsList, while returns below use
            // StockHeadersComponent.
            builder.OpenComponent<DocumentsList>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)25);
            builder.AddAttribute(2, "ScreenCode", "SORD");
            builder.AddAttribute(3, "BaseRoute", "SalesOrders");
            builder.CloseComponent();
        }
    }

    [Layout(typeof(InventoryLayout))]
    [Route("/SalesOrders/{POId:int}")]
    [Route("/SalesOrders/New")]
    [Authorize]
    public class SaleOrderDetails : ComponentBase
    {
        [Parameter]
        public int POId { get; set; }
        /// <summary>
        /// Filled from the query string on either route, and null when the query lacks the key; it
        /// is forwarded unchanged to the editor.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery]
        public string RetrieveReferenceNumber { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The same PurchaseOrdersDetailsBatch component serves purchase documents; here it is
            // told apart only by DocumentTypeId 25, ScreenCode "SORD" and ModuleCode "SAL".
            builder.OpenComponent<PurchaseOrdersDetailsBatch>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)25);
            builder.AddAttribute(2, "POId", POId);
            builder.AddAttribute(3, "BaseRoute", "SalesOrders");
            builder.AddAttribute(4, "ScreenCode", "SORD");
            builder.AddAttribute(5, "RetrieveReferenceNumber", RetrieveReferenceNumber);
            builder.AddAttribute(6, "ModuleCode", "SAL");
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Route and BaseRoute both use the spelling "SaleQoutation", so the list and
    /// SaleQoutationDetails resolve under the same prefix only while the two strings stay
    /// identical.
    /// </summary>
    [Layout(typeof(InventoryLayout))]
    [Route("/SaleQoutation")]
    [Authorize]
    public class SaleQoutation : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DocumentsList>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)21);
            builder.AddAttribute(2, "ScreenCode", "SQOT");
            builder.AddAttribute(3, "BaseRoute", "SaleQoutation");
            builder.CloseComponent();
        }
    }

    [Layout(typeof(InventoryLayout))]
    [Route("/SaleQoutation/{POId:int}")]
    [Route("/SaleQoutation/New")]
    [Authorize]
    public class SaleQoutationDetails : ComponentBase
    {
        /// <summary>
        /// Unlike SaleOrderDetails, this page reads no query parameter, so the quotation editor
        /// receives no RetrieveReferenceNumber.
        /// </summary>
        [Parameter]
        public int POId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PurchaseOrdersDetailsBatch>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)21);
            builder.AddAttribute(2, "POId", POId);
            builder.AddAttribute(3, "ScreenCode", "SQOT");
            builder.AddAttribute(4, "BaseRoute", "SaleQoutation");
            builder.AddAttribute(5, "ModuleCode", "SAL");
            builder.CloseComponent();
        }
    }

    [Layout(typeof(InventoryLayout))]
    [Route("/SReturns")]
    [Authorize]
    public class SalesReturns : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returns share DocumentTypeId 30 and ScreenCode "SRTN" across this page, its details
            // page and both accounting copies.
            builder.OpenComponent<StockHeadersComponent>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)30);
            builder.AddAttribute(2, "ScreenCode", "SRTN");
            builder.AddAttribute(3, "BaseRoute", "SReturns");
            builder.CloseComponent();
        }
    }

    [Layout(typeof(InventoryLayout))]
    [Route("/SReturns/{POId:int}")]
    [Route("/SReturns/New")]
    [Authorize]
    public class SalesReturnsDetails : ComponentBase
    {
        [Parameter]
        public int POId { get; set; }
        [Parameter]
        [SupplyParameterFromQuery]
        public string RetrieveReferenceNumber { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The returns editor is GrnDetailsComponent, given ModuleCode "SAL" here and "ACC" in
            // SalesReturnsDetailsACC.
            builder.OpenComponent<GrnDetailsComponent>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)30);
            builder.AddAttribute(2, "POId", POId);
            builder.AddAttribute(3, "BaseRoute", "SReturns");
            builder.AddAttribute(4, "ScreenCode", "SRTN");
            builder.AddAttribute(5, "RetrieveReferenceNumber", RetrieveReferenceNumber);
            builder.AddAttribute(6, "ModuleCode", "SAL");
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// The accounting list of sales returns, which the editor below links back to.
    /// </summary>
    [Layout(typeof(EldeLin.Blazor.Shared.AccountingPages.AccountsLayout))]
    [Route("/ACC/SReturns")]
    [Authorize]
    public class SalesReturnsACC : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StockHeadersComponent>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)30);
            builder.AddAttribute(2, "ScreenCode", "SRTN");
            // BaseRoute carries the "ACC/" prefix of this page's own route, matching the routes of
            // SalesReturnsDetailsACC rather than those of SalesReturnsDetails; CallerId 2 is the
            // only parameter added over SalesReturns.
            builder.AddAttribute(3, "BaseRoute", "ACC/SReturns");
            builder.AddAttribute(4, "CallerId", 2);
            builder.CloseComponent();
        }
    }

    [Layout(typeof(EldeLin.Blazor.Shared.AccountingPages.AccountsLayout))]
    [Route("/ACC/SReturns/{POId:int}")]
    [Route("/ACC/SReturns/New")]
    [Authorize]
    public class SalesReturnsDetailsACC : ComponentBase
    {
        [Parameter]
        public int POId { get; set; }
        [Parameter]
        [SupplyParameterFromQuery]
        public string RetrieveReferenceNumber { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Same editor as SalesReturnsDetails but with CallerId 2, the "ACC/" BaseRoute and
            // ModuleCode "ACC". Inserting CallerId shifts the later sequence numbers, which is
            // harmless because each stays a fixed literal per source position.
            builder.OpenComponent<GrnDetailsComponent>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)30);
            builder.AddAttribute(2, "CallerId", 2);
            builder.AddAttribute(3, "POId", POId);
            builder.AddAttribute(4, "BaseRoute", "ACC/SReturns");
            builder.AddAttribute(5, "ScreenCode", "SRTN");
            builder.AddAttribute(6, "RetrieveReferenceNumber", RetrieveReferenceNumber);
            builder.AddAttribute(7, "ModuleCode", "ACC");
            builder.CloseComponent();
        }
    }
}
