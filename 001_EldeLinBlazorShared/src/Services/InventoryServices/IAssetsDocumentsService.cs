/*
 * Declares asynchronous asset document operations built around AssetsDocumentHeaderView. It
 * creates headers and updates them with their details, changes a header's retrieve date or status,
 * and looks documents up by byte id or by reference number. It also reads document types, statuses
 * and retail info by int product id, and creates product supplier references.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IAssetsDocumentsService
    {
        Task<AssetsDocumentHeaderView> UpdatePOHeaderAndDetails(AssetsDocumentHeaderView POHeader);
        /// <summary>
        /// The new DateTime is passed separately from the header view rather than read from it.
        /// </summary>
        Task<AssetsDocumentHeaderView> UpdatePORetriveDate(AssetsDocumentHeaderView POHeader,DateTime dateTime);
        Task<AssetsDocumentHeaderView> CreatePurchaseOrderHeader(AssetsDocumentHeaderView newPO);
        Task<ProductSupplierReferenceDto> CreateProductRef(ProductSupplierReferenceDto newProRef);
        Task<IEnumerable<DocumentTypeViewModel>> getDocumentTypes();
        Task<IEnumerable<AssetsDocumentHeaderView>> getDocuments();
        Task<IEnumerable<AssetsDocumentHeaderView>> getDocumentsById(byte id);
        Task<IEnumerable<AssetsDocumentHeaderView>> getDocumentsListById(byte id);
        Task<IEnumerable<RetailDto>> getProductRetailInfo(int id);
        Task<IEnumerable<AssetsDocumentHeaderView>> getPurchaseOrderHeaders();
        Task<AssetsDocumentHeaderView> getSinglePOHeader(int Id);
        /// <summary>
        /// ignoreValidation defaults to false, so a call with only refNo passes false.
        /// </summary>
        Task<AssetsDocumentHeaderView> getDocumentByRefNumber(string refNo, bool ignoreValidation=false);
        Task DeletePOHeader(int Id);
        /// <summary>
        /// The document is identified by its string referenceNumber, not an id, and the new status
        /// is passed as a byte.
        /// </summary>
        Task<AssetsDocumentHeaderView> UpdateDocumentStatus(byte statusId, string referenceNumber);
        Task<IEnumerable<DocumentStatus>> getAllDocumentStatus();
    }
}
