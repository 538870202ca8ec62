/*
 * Declares the client contract for purchase orders and the other inventory documents that reuse
 * PurchaseOrderHeader. Documents can be looked up by id, by reference number, or as a list for a
 * byte document code. The lifecycle methods (create, save-and-approve, update, approve, unapprove,
 * duplicate, make partial, delete) take or return a whole header, or a header id.
 * ChangeDocumentSupplier is the one call that takes a confirmation level and wraps its header in a
 * ConfirmationObject.
 */
using EldeLin.Application.Shared.SharedClasses;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// Purchase orders and the other inventory documents that share their header shape, with the
    /// document types and statuses.
    /// </summary>
    public interface IPurchaseOrderService
    {
        Task<IEnumerable<PurchaseOrderHeader>> getDocumentsListById(byte id);
        Task<IEnumerable<DocumentTypeViewModel>> getDocumentTypes();
        Task<IEnumerable<DocumentStatus>> getAllDocumentStatus();
        Task<PurchaseOrderHeader> getSinglePOHeader(int Id);
        Task<PurchaseOrderHeader> getDocumentByRefNumber(string refNo);
        /// <summary>
        /// This overload takes an explicit ignoreValidation flag. The one-argument form takes only
        /// the reference number.
        /// </summary>
        Task<PurchaseOrderHeader> getDocumentByRefNumber(string refNo, bool ignoreValidation);
        Task<PurchaseOrderHeader> SaveAndApprove(PurchaseOrderHeader newPO);
        Task<PurchaseOrderHeader> CreatePurchaseOrderHeader(PurchaseOrderHeader newPO);
        Task<PurchaseOrderHeader> UpdatePOHeaderAndDetails(PurchaseOrderHeader POHeader);
        Task<int> CreatePOVoucher(PurchaseOrderHeader POHeader);
        Task<ProductSupplierReferenceDto> CreateProductRef(ProductSupplierReferenceDto newProRef);
        Task<List<ProductSupplierReferenceDto>> CreateMultipleProductRef(List<ProductSupplierReferenceDto> newProRef);
        Task<IEnumerable<ProductForSearch>> CheckMultipleProductSupRef(int supplierId, IEnumerable<int> productsIds);
        Task<PurchaseOrderHeader> DuplicateDocumentHeader(int documentHeaderId);
        Task MakeDocumentPartial(int documentHeaderId);
        Task<PurchaseOrderHeader> UnApproveDocument(int documentHeaderId);
        Task<PurchaseOrderHeader> ApproveDocument(int documentHeaderId);
        Task<PurchaseOrderHeader> DeleteDocument(int documentHeaderId);
        /// <summary>
        /// confirmationLevel defaults to 0, the default for int. The result wraps the header in a
        /// ConfirmationObject rather than returning it directly.
        /// </summary>
        Task<ConfirmationObject<PurchaseOrderHeader>> ChangeDocumentSupplier(PurchaseOrderHeader header, int newSupplierId, int confirmationLevel = default);
        /// <summary>
        /// NewDate and LocationId both default to null, so a caller can pass just the one it is
        /// changing.
        /// </summary>
        Task<PurchaseOrderHeader> ChangeDocumentHeaderInfo(PurchaseOrderHeader header, DateTime? NewDate = null, short? LocationId = null);
    }
}
