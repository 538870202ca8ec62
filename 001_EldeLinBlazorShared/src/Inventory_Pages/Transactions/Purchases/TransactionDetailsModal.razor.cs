/*
 * Shows one purchase, sales, inventory or asset document inside a modal Syncfusion dialog,
 * choosing which detail component to embed from a document type byte and the IsAssets flag. A
 * caller holding this instance calls OpenModal with an entry id and a type. That stores both
 * values, sets Show and asks for a render. BuildRenderTree then emits the SfDialog and, inside its
 * Content template, one detail component that gets the entry id as POId plus a fixed
 * DocumentTypeId, ScreenCode and BaseRoute. Closing the dialog clears Show through the Visible
 * binding and calls the parent's DialogClosed callback.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Extensions;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    /// <summary>
    /// Builds its markup in code, so each OpenComponent/AddAttribute call carries a fixed sequence
    /// number that Blazor's diff uses to match render output between renders; keep every number
    /// distinct and stable when adding or reordering branches.
    /// </summary>
    public class TransactionDetailsModal : ComponentBase
    {
        /// <summary>
        /// Entry id of the document to show; set only by OpenModal and passed unchanged to
        /// whichever detail component is rendered.
        /// </summary>
        int POId { get; set; }
        /// <summary>
        /// Selects the detail component; compared against DocumentType constants, so those
        /// constants must fit in a byte to be valid case labels.
        /// </summary>
        byte DocumentTypeId { get; set; }
        /// <summary>
        /// Gates the whole render: while false the component outputs nothing. OpenModal sets it to
        /// true, and the dialog's VisibleChanged binding writes it back, normally to false when the
        /// user closes the dialog.
        /// </summary>
        bool Show { get; set; }


        /// <summary>
        /// Raised through HandleClose when the dialog fires OnClose, so the parent can react, for
        /// example by refreshing its list.
        /// </summary>
        [Parameter] public EventCallback DialogClosed { get; set; }
        /// <summary>
        /// Chooses between the two switch tables; the same DocumentTypeId can map to a different
        /// component or to nothing, depending on this flag.
        /// </summary>
        [Parameter] public bool IsAssets { get; set; }

        /// <summary>
        /// Entry point for showing a document. The three values are private fields rather than
        /// parameters, so a parent's re-render does not overwrite them. Example: OpenModal(42,
        /// DocumentType.PurchaseReturn) with IsAssets false renders GrnDetailsComponent with POId
        /// 42, DocumentTypeId 19 and BaseRoute "PurchaseReturn".
        /// </summary>
        public void OpenModal(int entryId,byte  documentTypeId)
        {
            POId = entryId;
            DocumentTypeId = documentTypeId;
            Show = true;
            // Queues a render of this component so the dialog appears now, without waiting for any
            // parent render.
            StateHasChanged();
        }

        /// <summary>
        /// Passes the close notification on to the parent; the dialog's BeforeCloseEventArgs are
        /// not used here, and Show is left for the Visible binding to change.
        /// </summary>
        public async Task HandleClose()
        {
            await DialogClosed.InvokeAsync();
        }
        /// <summary>
        /// Renders nothing unless Show is true; otherwise a modal SfDialog with a close icon whose
        /// content depends on IsAssets and DocumentTypeId.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (Show)
            {
                __builder.OpenComponent<SfDialog>(0);
                __builder.AddAttribute(1, "ShowCloseIcon", true);
                __builder.AddAttribute(2, "IsModal", true);
                // Visible is bound two-way: this value opens the dialog, and VisibleChanged below
                // writes the dialog's new state back into Show.
                __builder.AddAttribute(3, "Visible", (object)Show);
                // The callback is created with this component as receiver, so after Show is
                // assigned this component re-renders; once Show is false the outer check drops the
                // dialog from the output.
                __builder.AddAttribute(4, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Show = __value, Show)));
                // Child content holds the event wiring plus the templates; the dialog only draws
                // what it receives here.
                __builder.AddAttribute(5, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<DialogEvents>(6);
                    // Wraps HandleClose in a Func<Task>, so the close event's arguments are
                    // discarded and only the parent callback runs.
                    __builder2.AddAttribute(7, "OnClose", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<BeforeCloseEventArgs>(this, new Func<Task>(HandleClose)));
                    __builder2.CloseComponent();
                    // Whitespace between the event element and the templates; it has no effect on
                    // behaviour.
                    __builder2.AddMarkupContent(8, "\n         ");
                    __builder2.OpenComponent<DialogTemplates>(9);
                    // The Content template runs when the dialog renders its body, so it reads
                    // POId, DocumentTypeId and IsAssets as they are at that moment.
                    __builder2.AddAttribute(10, "Content", (RenderFragment)(__builder3 =>
                    {
                        // Checked again because this template runs separately from the outer
                        // render; if Show is false by then, the body stays empty.
                        if (Show)
                        {
                            // Asset documents use the asset-specific components; a type with no
                            // case in the chosen switch leaves the dialog open with an empty body.
                            if (IsAssets)
                            {
                                // Asset branch: a type missing from these five cases renders no
                                // body, even if the non-asset switch would handle it.
                                switch (DocumentTypeId)
                                {
                                    case DocumentType.AssetsPO:
                                        __builder3.OpenComponent<AssetsPOBatch>(11);
                                        __builder3.AddAttribute(12, "POId", POId);
                                        __builder3.AddAttribute(13, "BaseRoute", "AssetsPO");
                                        // The DocumentTypeId passed down is a literal, not the
                                        // stored field; each case fixes its own value, 2 here.
                                        __builder3.AddAttribute(14, "DocumentTypeId", (byte)2);
                                        __builder3.AddAttribute(15, "ScreenCode", "KZODT");
                                        __builder3.CloseComponent();
                                        break;
                                    // PurchaseInvoice also appears in the non-asset switch, where
                                    // it maps to GrnDetailsComponent with the same type 3 and
                                    // screen code but BaseRoute "Grns".
                                    case DocumentType.PurchaseInvoice:
                                        __builder3.OpenComponent<AssetsGrnDetails>(16);
                                        __builder3.AddAttribute(17, "DocumentTypeId", (byte)3);
                                        __builder3.AddAttribute(18, "POId", POId);
                                        __builder3.AddAttribute(19, "ScreenCode", "PGRN");
                                        __builder3.AddAttribute(20, "BaseRoute", "AssetsReceipts");
                                        __builder3.CloseComponent();
                                        break;
                                    // Asset sales quotations and asset sales orders reuse
                                    // AssetsPOBatch with ModuleCode "FA"; the plain AssetsPO case
                                    // passes no ModuleCode.
                                    case DocumentType.AssetsSalesQuotation:
                                        __builder3.OpenComponent<AssetsPOBatch>(21);
                                        __builder3.AddAttribute(22, "BaseRoute", "AssetsSaleQoutation");
                                        __builder3.AddAttribute(23, "ScreenCode", "NYJUN");
                                        __builder3.AddAttribute(24, "DocumentTypeId", (byte)21);
                                        __builder3.AddAttribute(25, "POId", POId);
                                        __builder3.AddAttribute(26, "ModuleCode", "FA");
                                        __builder3.CloseComponent();
                                        break;
                                    case DocumentType.AssetsSalesOrder:
                                        __builder3.OpenComponent<AssetsPOBatch>(27);
                                        __builder3.AddAttribute(28, "DocumentTypeId", (byte)25);
                                        __builder3.AddAttribute(29, "BaseRoute", "AssetsSalesOrders");
                                        __builder3.AddAttribute(30, "POId", POId);
                                        __builder3.AddAttribute(31, "ScreenCode", "LLHXC");
                                        __builder3.AddAttribute(32, "ModuleCode", "FA");
                                        __builder3.CloseComponent();
                                        break;
                                    // This is the only asset case that sets IsReturn true. It is
                                    // also the only one whose BaseRoute starts with a slash.
                                    case DocumentType.AssetsDelivery:
                                        __builder3.OpenComponent<AssetsGrnDetails>(33);
                                        __builder3.AddAttribute(34, "DocumentTypeId", (byte)27);
                                        __builder3.AddAttribute(35, "POId", POId);
                                        __builder3.AddAttribute(36, "IsReturn", true);
                                        __builder3.AddAttribute(37, "ModuleCode", "FA");
                                        __builder3.AddAttribute(38, "ScreenCode", "VUAFV");
                                        __builder3.AddAttribute(39, "BaseRoute", "/AssetsDeliveryNote");
                                        __builder3.CloseComponent();
                                        break;
                                }
                            }
                            else
                            {
                                // Non-asset branch: the types listed first deliberately render no
                                // body, and the remaining cases each map to exactly one detail
                                // component.
                                switch (DocumentTypeId)
                                {
                                    case DocumentType.Cash:
                                    case DocumentType.Card:
                                    case DocumentType.CurrentAdjustment:
                                    case DocumentType.CreditMemo:
                                    case DocumentType.CashMemo:
                                    case DocumentType.DebitMemo:
                                    case DocumentType.Advance:
                                    case DocumentType.Pdc:
                                    case DocumentType.Quotere:
                                    case DocumentType.Packing:
                                    case DocumentType.Shipment:
                                    case DocumentType.Purchase:
                                    case DocumentType.PurchaseQuote:
                                    case DocumentType.SalesInvoice:
                                    case DocumentType.CreditCard:
                                        // Leaves only the Content lambda, not BuildRenderTree: the
                                        // dialog still shows, with an empty body, for these
                                        // fifteen types.
                                        return;
                                    // AdjustmentsAdd opens the opening-balance details with type
                                    // 13, while AdjustmentsSubtract below uses a different
                                    // component with type 14.
                                    case DocumentType.AdjustmentsAdd:
                                        __builder3.OpenComponent<OpeningBalanceDetailsComp>(40);
                                        __builder3.AddAttribute(41, "POId", POId);
                                        __builder3.AddAttribute(42, "ScreenCode", "IOP");
                                        __builder3.AddAttribute(43, "BaseRoute", "OpeningBalance");
                                        __builder3.AddAttribute(44, "DocumentTypeId", (byte)13);
                                        __builder3.CloseComponent();
                                        break;
                                    // Receipt-style documents share GrnDetailsComponent; only
                                    // DocumentTypeId, ScreenCode and BaseRoute differ, as in the
                                    // next three cases.
                                    case DocumentType.PurchaseInvoice:
                                        __builder3.OpenComponent<GrnDetailsComponent>(45);
                                        __builder3.AddAttribute(46, "DocumentTypeId", (byte)3);
                                        __builder3.AddAttribute(47, "POId", POId);
                                        __builder3.AddAttribute(48, "ScreenCode", "PGRN");
                                        __builder3.AddAttribute(49, "BaseRoute", "Grns");
                                        __builder3.CloseComponent();
                                        break;
                                    // Sales deliveries use type 27, the same number the asset
                                    // delivery case passes, but without IsReturn or ModuleCode.
                                    case DocumentType.SalesDelivery:
                                        __builder3.OpenComponent<GrnDetailsComponent>(50);
                                        __builder3.AddAttribute(51, "DocumentTypeId", (byte)27);
                                        __builder3.AddAttribute(52, "POId", POId);
                                        __builder3.AddAttribute(53, "ScreenCode", "DLVN");
                                        __builder3.AddAttribute(54, "BaseRoute", "DeliveryNote");
                                        __builder3.CloseComponent();
                                        break;
                                    // Purchase returns use type 19. ReturnNote below uses 30 with
                                    // BaseRoute "SReturns".
                                    case DocumentType.PurchaseReturn:
                                        __builder3.OpenComponent<GrnDetailsComponent>(55);
                                        __builder3.AddAttribute(56, "DocumentTypeId", (byte)19);
                                        __builder3.AddAttribute(57, "POId", POId);
                                        __builder3.AddAttribute(58, "BaseRoute", "PurchaseReturn");
                                        __builder3.AddAttribute(59, "ScreenCode", "PPR");
                                        __builder3.CloseComponent();
                                        break;
                                    case DocumentType.ReturnNote:
                                        __builder3.OpenComponent<GrnDetailsComponent>(60);
                                        __builder3.AddAttribute(61, "DocumentTypeId", (byte)30);
                                        __builder3.AddAttribute(62, "POId", POId);
                                        __builder3.AddAttribute(63, "BaseRoute", "SReturns");
                                        __builder3.AddAttribute(64, "ScreenCode", "SRTN");
                                        __builder3.CloseComponent();
                                        break;
                                    case DocumentType.AdjustmentsSubtract:
                                        // Referenced by its fully qualified name because the
                                        // component lives in the Inventory namespace, not in this
                                        // one.
                                        __builder3.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory.AdjustmentsDetailsComp>(65);
                                        __builder3.AddAttribute(66, "DocumentTypeId", (byte)14);
                                        __builder3.AddAttribute(67, "POId", POId);
                                        __builder3.AddAttribute(68, "ScreenCode", "IIA");
                                        __builder3.AddAttribute(69, "BaseRoute", "Adjustments");
                                        __builder3.CloseComponent();
                                        break;
                                    // Four transfer-related types fall through to one component
                                    // with identical attributes, so the child always receives
                                    // DocumentTypeId 12 and BaseRoute "TransfersReturn", whichever
                                    // of the four came in.
                                    case DocumentType.Transfer:
                                    case DocumentType.TransferRequest:
                                    case DocumentType.TransferReturn:
                                    case DocumentType.ReturnRequest:
                                        __builder3.OpenComponent<GrnDetails_Transfer>(70);
                                        __builder3.AddAttribute(71, "DocumentTypeId", (byte)12);
                                        __builder3.AddAttribute(72, "POId", POId);
                                        __builder3.AddAttribute(73, "ScreenCode", "IIT");
                                        __builder3.AddAttribute(74, "BaseRoute", "TransfersReturn");
                                        __builder3.CloseComponent();
                                        break;
                                    // Point-of-sale invoices have their own PosDetails component
                                    // with type 44.
                                    case DocumentType.PosSales:
                                        __builder3.OpenComponent<PosDetails>(75);
                                        __builder3.AddAttribute(76, "DocumentTypeId", (byte)44);
                                        __builder3.AddAttribute(77, "POId", POId);
                                        __builder3.AddAttribute(78, "BaseRoute", "PoSInvoices");
                                        __builder3.AddAttribute(79, "ScreenCode", "SPOS");
                                        __builder3.CloseComponent();
                                        break;
                                    // The remaining six cases all reuse
                                    // PurchaseOrdersDetailsBatch; the passed DocumentTypeId tells
                                    // it which document it shows, from 2 here through 28, 25, 21
                                    // and 31 to 1 for requests for quotation.
                                    case DocumentType.PreparePurchaseOrder:
                                        __builder3.OpenComponent<PurchaseOrdersDetailsBatch>(80);
                                        __builder3.AddAttribute(81, "DocumentTypeId", (byte)2);
                                        __builder3.AddAttribute(82, "POId", POId);
                                        __builder3.AddAttribute(83, "BaseRoute", "PurchaseOrders");
                                        __builder3.AddAttribute(84, "ScreenCode", "PPO");
                                        __builder3.CloseComponent();
                                        break;
                                    case DocumentType.PlannedPurchaseOrder:
                                        __builder3.OpenComponent<PurchaseOrdersDetailsBatch>(85);
                                        __builder3.AddAttribute(86, "DocumentTypeId", (byte)28);
                                        __builder3.AddAttribute(87, "POId", POId);
                                        __builder3.AddAttribute(88, "ScreenCode", "PPPO");
                                        __builder3.AddAttribute(89, "BaseRoute", "PlannedPurchaseOrders");
                                        __builder3.CloseComponent();
                                        break;
                                    // Sales orders use type 25 and sales quotations use 21, the
                                    // same values as the asset sales order and asset sales
                                    // quotation cases.
                                    case DocumentType.SalesOrder:
                                        __builder3.OpenComponent<PurchaseOrdersDetailsBatch>(90);
                                        __builder3.AddAttribute(91, "DocumentTypeId", (byte)25);
                                        __builder3.AddAttribute(92, "POId", POId);
                                        __builder3.AddAttribute(93, "BaseRoute", "SalesOrders");
                                        __builder3.AddAttribute(94, "ScreenCode", "SORD");
                                        __builder3.CloseComponent();
                                        break;
                                    case DocumentType.SaleQoutation:
                                        __builder3.OpenComponent<PurchaseOrdersDetailsBatch>(95);
                                        __builder3.AddAttribute(96, "DocumentTypeId", (byte)21);
                                        __builder3.AddAttribute(97, "POId", POId);
                                        __builder3.AddAttribute(98, "ScreenCode", "SQOT");
                                        __builder3.AddAttribute(99, "BaseRoute", "SaleQoutation");
                                        __builder3.CloseComponent();
                                        break;
                                    case DocumentType.PurchaseOrderRequest:
                                        __builder3.OpenComponent<PurchaseOrdersDetailsBatch>(100);
                                        __builder3.AddAttribute(101, "DocumentTypeId", (byte)31);
                                        __builder3.AddAttribute(102, "POId", POId);
                                        __builder3.AddAttribute(103, "ScreenCode", "PRR");
                                        __builder3.AddAttribute(104, "BaseRoute", "PurchaseOrderRequests");
                                        __builder3.CloseComponent();
                                        break;
                                    // Last mapped type; any DocumentTypeId not listed in this
                                    // switch falls out with no component, leaving the dialog body
                                    // empty.
                                    case DocumentType.RequestForQoutation:
                                        __builder3.OpenComponent<PurchaseOrdersDetailsBatch>(105);
                                        __builder3.AddAttribute(106, "DocumentTypeId", (byte)1);
                                        __builder3.AddAttribute(107, "POId", POId);
                                        __builder3.AddAttribute(108, "BaseRoute", "RequestForQoutation");
                                        __builder3.AddAttribute(109, "ScreenCode", "PQR");
                                        __builder3.CloseComponent();
                                        break;
                                }
                            }
                        }
                    }));
                    // Closes DialogTemplates after its Content fragment; the closes must mirror
                    // the opens in reverse order.
                    __builder2.CloseComponent();
                }));
                // Closes the SfDialog opened at the top; everything above is emitted only while
                // Show is true.
                __builder.CloseComponent();
            }
        }
    }
}
