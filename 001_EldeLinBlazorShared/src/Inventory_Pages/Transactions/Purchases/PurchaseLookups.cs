using EldeLin.Application.Shared.Helpers;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    /// <summary>
    /// Document type ids of the purchase order pages.
    /// </summary>
    public static class DocumentTypesIdLookup
    {
        public const byte PurchaseOrder = (byte)DocTypes.PurchaseOrder;
        public const byte PurchaseOrderRequest = (byte)DocTypes.PurchaseOrderRequest;
        public const byte PurchasePlannedOrders = (byte)DocTypes.PlannedPurchaseOrder;
    }

    /// <summary>
    /// The list routes of the purchase order pages, which their details pages link back to.
    /// </summary>
    public static class FormRoutesLookup
    {
        public const string PurchaseOrderList = "PurchaseOrders";
        public const string PurchaseOrderRequestList = "PurchaseOrderRequests";
        public const string PlannedPurchaseOrderList = "PlannedPurchaseOrders";
        public const string PurchaseOrderAccList = "Acc/PurchaseOrders";
    }

    /// <summary>
    /// Screen ids of the explanation panel (ScreenExplantionComp.Screenid) of the purchase order
    /// pages.
    /// </summary>
    public enum ScreensIdLookup
    {
        PurchaseOrders = 4,
        PurchaseRequests = 129,
    }

    /// <summary>
    /// Explanation texts (ScreenExplantionComp.Customid) of the purchase order list and details
    /// pages and of the request details page.
    /// </summary>
    public enum ScreenItemCustomIDsLookup
    {
        PurchaseOrderDetails = 89,
        PurchaseOrder = 90,
        PurchaseOrderRequest = 151,
    }

    /// <summary>
    /// The module a shared list or help panel is shown in (their CallerId).
    /// </summary>
    public enum FeatureType
    {
        Accounting = 1,
        Inventory = 2,
    }
}
