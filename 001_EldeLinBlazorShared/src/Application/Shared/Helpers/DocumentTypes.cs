namespace EldeLin.Application.Shared.Helpers
{
    /// <summary>
    /// Inventory document type ids, as the DocumentTypeId of the transaction headers (the list and
    /// details pages pass the same ids, e.g. 3 for goods received notes, 14 for adjustments).
    /// </summary>
    public enum DocTypes : byte
    {
        RequestForQuotation = 1,
        PurchaseOrder = 2,
        PurchaseOrders = PurchaseOrder,
        GRN = 3,
        Grn = GRN,
        GoodsReceivedNote = GRN,
        TransfersReturn = 12,
        Beginning_Inventory = 13,
        AdjustStockIncrease = 14,
        TransferRecieve = 15,
        TransferReturnReceive = 16,
        PurchaseReturn = 19,
        GRNReturn = PurchaseReturn,
        SaleQuotation = 21,
        SaleOrder = 25,
        SalesOrder = SaleOrder,
        DeliveryNote = 27,
        PlannedPurchaseOrder = 28,
        SalesReturn = 30,
        PurchaseOrderRequest = 31,
        DeliveryOrder = 34,
        AdjustStockDecrease = 35,
        WS_Beginning_Inventory = 36,
        ClearingVendorConsignment = 37,
        ConsignmentStock = 39,
    }

    /// <summary>
    /// Document type ids under the names the document lists and source-document browser use: a
    /// purchase "delivery note" is the goods received note, an inventory issue the transfer sent,
    /// and the CW_ types the transfer return and its receipt.
    /// </summary>
    public static class DocumentTypes
    {
        public const byte PurchaseQuotation = 1;
        public const byte PurchaseOrder = 2;
        public const byte DeliveryNote = 3;
        public const byte Grn = 3;
        public const byte PurchaseInvoice = 8;
        public const byte InventoryIssue = 11;
        public const byte TransfersAssets = 11;
        public const byte CW_InventoryIssue = 12;
        public const byte OpeningBalanceAssets = 13;
        public const byte Adjustments = 14;
        public const byte InventoryReceive = 15;
        public const byte CW_InventoryReceive = 16;
        public const byte SaleInvoice = 17;
        public const byte PurchaseReturn = 19;
        public const byte PricingEntries = 20;
        public const byte SaleQoutation = 21;
        public const byte SaleOrder = 25;
        public const byte SaleDeliveryNote = 27;
        public const byte PlannedPurchaseOrder = 28;
        public const byte PlannedPurchaseQoutation = 31;
        public const byte Pr_SendProcurmentQuotation = 31;
        public const byte DeliveryOrder = (byte)DocTypes.DeliveryOrder;
        public const byte PrincingPO = 57;
        public const byte PricingEntriesEdit = 58;
        public const byte MC_InventoryIssue = 59;

        /// <summary>Documents that take stock out of a location.</summary>
        public static readonly IReadOnlyList<byte> OutGoingDocTypeIds = new List<byte> { 11, 12, 19, 27, 44, 54 };

        public static bool IsTransfer(byte documentTypeId) =>
            documentTypeId is 11 or 12 or 15 or 16;

        public static bool CheckDocumentTypeMultiple(byte documentTypeId, List<DocTypes> docTypes) =>
            docTypes.Any(x => (byte)x == documentTypeId);

        /// <summary>The base route of the details page of a document type; null when it has none.</summary>
        public static string DocumentPageUrl(byte documentTypeId) => documentTypeId switch
        {
            1 => "RequestForQoutation",
            2 => "PO",
            3 => "Grns",
            11 => "TransfersSend",
            12 => "TransfersReturn",
            13 => "OpeningBalance",
            14 => "Adjustments",
            15 => "TransfersReceive",
            16 => "TransfersReturnRecieve",
            19 => "PurchaseReturn",
            20 => "PricingEntries",
            21 => "SaleQoutation",
            25 => "SalesOrders",
            27 => "Acc/DeliveryNote",
            30 => "SReturns",
            (byte)DocTypes.DeliveryOrder => "DeliveryOrders",
            38 => "BillSettlement",
            53 => "SupplyOrder",
            54 => "ReleaseOrder",
            _ => null
        };
    }

    public static class DocumentTypeExtensions
    {
        public static bool IsTransfer(this byte documentTypeId) => DocumentTypes.IsTransfer(documentTypeId);

        public static bool CheckDocumentTypeMultiple(this byte documentTypeId, List<DocTypes> docTypes) =>
            DocumentTypes.CheckDocumentTypeMultiple(documentTypeId, docTypes);
    }
}
