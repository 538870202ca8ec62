using EldeLin.Domain.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Document type ids under the names of the details pages and the document preview, as the
    /// ids the pages pass (3 goods received, 13 opening balance, 14 adjustments, 38 bill
    /// settlement...). Names the preview has no page for get ids of their own.
    /// </summary>
    public static class DocumentType
    {
        public const byte RequestForQoutation = 1;
        public const byte AssetsPO = 2;
        public const byte PreparePurchaseOrder = 2;
        public const byte PurchaseInvoice = 3;
        public const byte Transfer = 11;
        public const byte TransferReturn = 12;
        public const byte AdjustmentsAdd = 13;
        public const byte Adjustments = 14;
        public const byte AdjustmentsSubtract = 14;
        public const byte TransferRequest = 15;
        public const byte ReturnRequest = 16;
        public const byte PurchaseReturn = 19;
        public const byte SaleQoutation = 21;
        public const byte AssetsSalesQuotation = 21;
        public const byte SalesOrder = 25;
        public const byte AssetsSalesOrder = 25;
        public const byte SalesDelivery = 27;
        public const byte AssetsDelivery = 27;
        public const byte PlannedPurchaseOrder = 28;
        public const byte ReturnNote = 30;
        public const byte PurchaseOrderRequest = 31;
        public const byte BillsSettlement = 38;
        public const byte BillLandedCostSettlement = 39;
        public const byte PosSales = 44;
        public const byte Cash = 101;
        public const byte Card = 102;
        public const byte CurrentAdjustment = 103;
        public const byte CreditMemo = 104;
        public const byte CashMemo = 105;
        public const byte DebitMemo = 106;
        public const byte Advance = 107;
        public const byte Pdc = 108;
        public const byte Quotere = 109;
        public const byte Packing = 110;
        public const byte Shipment = 111;
        public const byte Purchase = 112;
        public const byte PurchaseQuote = 113;
        public const byte SalesInvoice = 114;
        public const byte CreditCard = 115;
    }

    /// <summary>Document type ids of the asset document lists.</summary>
    public enum DocTypesCode : byte
    {
        PurchaseQuotation = 1,
        PurchaseOrderService = 2,
        PurchaseInvoice = 3,
        SalesQuotation = 21,
        DeliveryOrderAssets = 25,
        PurchaseRequisition = 31,
        DeliveryOrder = 34,
    }

    /// <summary>Screen codes of the document lists (the permissions each list asks for).</summary>
    public static class ScreenCodes
    {
        public const string PurchaseQuotationScreenCode = "PQR";
        public const string PurchaseOrderServiceScreenCode = "RSRJQ";
        public const string PurchaseInvoiceScreenCode = "TFRHO";
        public const string SalesQuotationScreenCode = "NYJUN";
        public const string DeliveryOrderAssetsScreenCode = "LLHXC";
        public const string PurchaseRequisitionScreenCode = "PRR";
        public const string DeliveryOrderScreenCode = "IDO";
        public const string PricingEntryScreenCode = "FVSNR";
    }

    /// <summary>How a document list is opened: 4 browses for a source document to copy from.</summary>
    public enum DocumentCallFlag : byte
    {
        SourceDocument = 4,
    }

    /// <summary>Document status ids, as the DocumentStatuses ids.</summary>
    public enum StatusesEnum : byte
    {
        Approved = DocumentStatuses.Approved,
        Deleted = DocumentStatuses.DeletedId,
    }

    /// <summary>Status ids of the inventory documents: saved, posted, and not saved yet.</summary>
    public static class StandardDocumentStatus
    {
        public const byte PreDoc = 0;
        public const byte NotPosted = DocumentStatuses.DraftId;
        public const byte Posted = DocumentStatuses.Posted;
    }

    /// <summary>The posted status ids, as DocumentStatuses.PostedStatusIds.</summary>
    public static class InventoryDocumentStatuses
    {
        public static IEnumerable<byte> PostedStatusIds => DocumentStatuses.PostedStatusIds;
    }

    /// <summary>
    /// Status ids of the order documents, as the DocumentStatuses ids: created (draft), approved and
    /// open (in process). UnApproved has no DocumentStatuses id; it takes the next free one.
    /// </summary>
    public enum OrderDocumentStatus : byte
    {
        Created = DocumentStatuses.DraftId,
        Approved = DocumentStatuses.Approved,
        UnApproved = 4,
        Open = DocumentStatuses.InProcess,
    }

    /// <summary>Status ids of the goods received documents.</summary>
    public enum GRNDocumentStatusEnum : byte
    {
        Pending = DocumentStatuses.DraftId,
        Approved = DocumentStatuses.Approved,
    }

    /// <summary>Status id of a delivery order whose goods are set aside for it.</summary>
    public enum DLO_DocStatusData : byte
    {
        Allocated = DocumentStatuses.Approved,
    }

    /// <summary>Document type id of the inventory adjustments.</summary>
    public enum InventoryDocumentCategory : byte
    {
        Adjustment = 14,
    }

    /// <summary>Transfer document type ids: sent 11, received 15, return received 16.</summary>
    public enum InternalTransfers : sbyte
    {
        Post = 11,
        Recieve = 15,
        ReturnRequest = 16,
    }

    /// <summary>Transfer return document type id.</summary>
    public enum ReturnTransfers : sbyte
    {
        Post = 12,
    }

    /// <summary>Where a delivery order's goods come from: the company's own stock or a supplier.</summary>
    public enum SourceTypeEnum : byte
    {
        InternalTransfer = 1,
        Supplier = 2,
    }

    /// <summary>Which kind of partner a document is made out to.</summary>
    public enum DocumentPartnerType : byte
    {
        Supplier = 1,
        Account = 3,
    }

    /// <summary>The header's tax type: tax inside the price, added to it, or none.</summary>
    public enum HeaderTaxType : byte
    {
        Inclusive = 1,
        Exclusive = 2,
        NonTaxable = 3,
    }

    /// <summary>
    /// The header's tax type under the order details' names: taken after the discount (inside the
    /// price), before it (added), or none.
    /// </summary>
    public enum TaxType : byte
    {
        AfterDiscount = 1,
        BeforeDiscount = 2,
        Exclusive = 2,
        NoTax = 3,
    }

    /// <summary>Which lookup matched a line's product code (the line's ProductCodeTypeId).</summary>
    public enum ProductCodeTypeEnum : byte
    {
        Sku = 1,
        ProductReference = 2,
        Barcode = 3,
    }

    /// <summary>The header's price retrieve method, as the ids of the price retrieve choices.</summary>
    public enum PriceRetrieveMethodEnum : byte
    {
        lastLCP = 1,
        avgCPA = 2,
        lastSupP = 3,
        Price = 5,
        LastSP = 6,
    }

    /// <summary>A change the server may make only once the user confirms it.</summary>
    public static class ConfirmationLevel
    {
        public const int NoConfirmation = 0;
        public const int Confirm = 1;
        public const int Reject = 2;
    }

    /// <summary>Which accounts a reason shows: its postings only, or both.</summary>
    public static class AccountsShow
    {
        public const byte OnlyTransactions = 2;
        public const byte Both = 3;
    }

    /// <summary>Status id of an accounting voucher not posted yet.</summary>
    public enum VoucherHeaderStatus : byte
    {
        Pending = 3,
    }

    /// <summary>Payment term period ids.</summary>
    public enum PeriodsEnum : byte
    {
        Instant = 1,
    }

    /// <summary>Dictionary (screen text) ids.</summary>
    public enum ModulesEnum
    {
        fmgr_purchase_order = 4,
    }

    /// <summary>Inventory policy ids (PolicySetup), as the screens read them by number.</summary>
    public static class PolicyEnum
    {
        public const int AllowavoidingInventoryPosting = 15;
        public const int AllowDeletingApprovedWithVoucher = 17;
        public const int SaveWithRepresentative = 14;
        public const int AutoCreateVoucherWhenPosting = 21;
        public const int MaxmmimumPurchaseOrder = 25;
        public const int AllowSellingExpiredProducts = 37;
        public const int AutoPostWhenSaving = 38;
        public const int GetBarcodeReadMethod = 40;
        public const int AllowEditingPrice = 41;
        public const int AllowNoneTax = 42;
    }

    /// <summary>Inventory policy ids under the order details' names.</summary>
    public enum AdminPolicies
    {
        AllowUnapproveDocuments = 4,
        AllowNegativeStock = 13,
        RepresentativeRequired = 14,
        ProductSupplierReferenceRequired = 16,
        BillMaximumAllowedAmount = 25,
        autoPostWhenSaving = 38,
    }

    /// <summary>Inventory policy ids under the opening balance's names.</summary>
    public enum PoliciesView : byte
    {
        AllowUserDacdleVoucher = 17,
        IsAutoPost = 38,
    }

    /// <summary>Which module a document list is shown in (the explanation panel's colour).</summary>
    public enum CallerClSl
    {
        Store = 1,
        Accounting = 2,
    }

    /// <summary>The explanation panel's caller for the accounting document pages.</summary>
    public enum ExplanationCallerTransId
    {
        Absolute = 2,
    }

    /// <summary>The explanation panel's caller for the fixed assets pages.</summary>
    public enum CallerIds : byte
    {
        Zeus = 6,
    }

    /// <summary>Screen id of the goods received notes on the explanation panel, as their list page passes it.</summary>
    public enum GRN
    {
        New = 17,
    }

    /// <summary>
    /// Custom explanation ids of a details page: the text for a new document and the one for a
    /// saved document, as the adjustment details pass them.
    /// </summary>
    public enum ScreenCustomization
    {
        MultilineComment = 233,
        MultilineComment_Custom = 303,
    }

    public static class Common
    {
        /// <summary>Who shows the explanation panel: a details page views a document.</summary>
        public enum GruopButtonCallerId
        {
            ViewDoc = 2,
        }
    }

    /// <summary>Document type id of the pricing entries, as the pricing entry pages pass it.</summary>
    public static class DocumentTypesIds
    {
        public const byte PricingDocumentType = EldeLin.Application.Shared.Helpers.DocumentTypes.PricingEntries;
    }

    /// <summary>
    /// Pricing type ids: a price set outright, a markup, a general discount and a special campaign
    /// (the pricing entry compares them with 2, 3 and 4 as literals).
    /// </summary>
    public static class PricingTypesIds
    {
        public const byte Override = 1;
        public const byte Markup = 2;
        public const byte GeneralDiscount = 3;
        public const byte SpecialCampaign = 4;
    }

    public static class PricingTypesNames
    {
        public const string Override = "Override";
        public const string Markup = "Markup";
        public const string GeneralDiscount = "General Discount";
        public const string SpecialCampaign = "Special Campaign";
    }

    /// <summary>What a page's request does: read, add, change or delete.</summary>
    public enum HttpMethods
    {
        Get,
        Post,
        Put,
        Delete,
    }
}
