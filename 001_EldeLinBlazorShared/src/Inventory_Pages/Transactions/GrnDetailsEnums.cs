using EldeLin.Application.Shared.Helpers;
using EldeLin.Domain.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>Document type ids under the names of the goods received details, as DocTypes.</summary>
    public enum EDocumentType : byte
    {
        PurchaseOrder = DocTypes.PurchaseOrder,
        GoodsReceivedNote = DocTypes.GRN,
        PurchaseReturn = DocTypes.PurchaseReturn,
        SalesOrder = DocTypes.SaleOrder,
        DeliveryNote = DocTypes.DeliveryNote,
        PlannedPurchaseOrder = DocTypes.PlannedPurchaseOrder,
        SalesReturn = DocTypes.SalesReturn,
        PosSale = 44,
        PosReturn = 45,
    }

    /// <summary>Document status ids, as the DocumentStatuses ids.</summary>
    public enum ETransactionStatus : byte
    {
        New = DocumentStatuses.DraftId,
        Approved = DocumentStatuses.Approved,
        Posted = DocumentStatuses.Posted,
        Rejected = DocumentStatuses.DeletedId,
    }

    /// <summary>The header's tax type, as its tax type choices: inclusive, exclusive, none.</summary>
    public enum ETaxType : byte
    {
        Included = 1,
        Additional = 2,
        Exempt = 3,
    }

    /// <summary>The header's price retrieve method, as the ids of the price retrieve choices.</summary>
    public enum ERetailPrice : byte
    {
        LatsetLandingCost = 1,
        Average = 2,
        LatestBuyingCost = 3,
        Manual = 4,
        LatestRetailPrice = 5,
        LatestSalePrice = 6,
    }

    /// <summary>Which lookup matched a line's product code (the line's ProductCodeTypeId).</summary>
    public enum ESearchType : byte
    {
        BySKU = 1,
        BySupplierRef = 2,
        ByBarcode = 3,
    }

    /// <summary>Status ids of the accounting voucher a document posted to.</summary>
    public enum AccountTransactionStatus : byte
    {
        Cancelled = 5,
    }
}
