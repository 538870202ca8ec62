/*
 * Declares document operations on the domain PricingEntryHeader, brought in under an alias. It
 * also covers document types, statuses, product retail info, unpriced products and a voucher call
 * that returns an int.
 */
using PricingEntryHeader = EldeLin.Domain.InventoryQuavoto.PricingEntryHeader;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IPricingEntryService
    {
        Task<PricingEntryHeader> UpdatePOHeaderAndDetails(PricingEntryHeader POHeader);

        Task<PricingEntryHeader> UpdatePORetriveDate(PricingEntryHeader POHeader, DateTime dateTime);

        Task<PricingEntryHeader> CreatePurchaseOrderHeader(PricingEntryHeader newPO);

        Task<ProductSupplierReferenceDto> CreateProductRef(ProductSupplierReferenceDto newProRef);

        Task<IEnumerable<DocumentTypeViewModel>> getDocumentTypes();

        Task<IEnumerable<PricingEntryHeader>> getDocumentsById(byte id);

        /// <summary>
        /// getSinglePOHeader is overloaded three ways. Only this overload takes IsPrint and returns
        /// object, so callers must cast its result. The other two take an int or a reference string
        /// and return a PricingEntryHeader.
        /// </summary>
        Task<object> getSinglePOHeader(int Id,bool IsPrint);

        Task<IEnumerable<PricingEntryHeader>> getDocumentsListById(byte id);

        Task<IEnumerable<RetailDto>> getProductRetailInfo(int id);

        Task<PricingEntryHeader> getSinglePOHeader(int Id);

        Task<List<ProductForSearch>> GetUnpricedProducts();

        Task<PricingEntryHeader> getSinglePOHeader(string referenceNumber);

        Task<PricingEntryHeader> getDocumentByRefNumber(string refNo);

        Task<IEnumerable<DocumentStatus>> getAllDocumentStatus();

        Task<int> CreatePOVoucher(PricingEntryHeader POHeader);

        Task<PricingEntryHeader> DeleteDocument(int documentHeaderId);
    }
}
