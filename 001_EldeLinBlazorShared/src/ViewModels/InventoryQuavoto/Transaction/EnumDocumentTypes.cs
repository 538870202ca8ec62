using EldeLin.Application.Shared.Helpers;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction
{
    /// <summary>
    /// Document type ids of the accounting and delivery-order lists, as DocTypes.
    /// </summary>
    public enum EnumDocumentTypes : byte
    {
        Grn = DocTypes.GRN,
        DlvrieNotes = DocTypes.DeliveryNote,
        DeliveryOrders = DocTypes.DeliveryOrder,
    }
}
