/*
 * Adds the owning document header id to ServiceDetailParent, plus a shallow MemberwiseClone copy.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

public class DocumentServiceDetailView:ServiceDetailParent
{
    public int DocumentHeaderId { get; set; }
    public DocumentServiceDetailView GetClone()
    {
        return (DocumentServiceDetailView)this.MemberwiseClone();
    }
}
