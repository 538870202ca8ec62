/*
 * Wraps the PurchaseOrder, Product and DocumentTypes server routes for purchase-order documents.
 * Each method turns into one request through the shared HttpClientHelper and returns the
 * deserialized reply. Reads go through the helper's Get, new records through Add, and changes,
 * approval steps and bulk checks through Update. The class keeps no state besides the helper, so
 * its methods can be called in any order. Ids, reference numbers and flags are written straight
 * into the route or query string, so their text form decides what the server receives.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public class PurchaseOrderService : IPurchaseOrderService
    {

        /// <summary>
        /// Injected helper that every request in this class goes through.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;




        public PurchaseOrderService(HttpClientHelper httpClientHelper)
        {

            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Requests the headers of one document type id, which as a byte can only be 0 to 255. It
        /// sends exactly the same request as getDocumentsListById.
        /// </summary>
        public async Task<IEnumerable<PurchaseOrderHeader>> getDocumentsById(byte id)
        {
            return await httpClientHelper.Get<List<PurchaseOrderHeader>>($"api/PurchaseOrder/HeadersByTypeId/{id}");
        }

        /// <summary>
        /// Reads retail rows for one product id from the Product routes rather than the
        /// PurchaseOrder ones.
        /// </summary>
        public async Task<IEnumerable<RetailDto>> getProductRetailInfo(int id)
        {
            return await httpClientHelper.Get<List<RetailDto>>($"api/Product/getproductretails/{id}");
        }

        public async Task<IEnumerable<PurchaseOrderHeader>> getDocumentsListById(byte id)
        {
            return await httpClientHelper.Get<List<PurchaseOrderHeader>>($"api/PurchaseOrder/HeadersByTypeId/{id}");
        }

        public async Task<IEnumerable<DocumentTypeViewModel>> getDocumentTypes()
        {

            return await httpClientHelper.Get<IEnumerable < DocumentTypeViewModel>>("api/DocumentTypes/Types");
        }

        /// <summary>
        /// The type id goes into the query string. For example, typeId 3 gives
        /// GetSingleType?typeId=3.
        /// </summary>
        public async Task<DocumentTypeViewModel> GetSingleType(byte typeId)
        {
            return await httpClientHelper.Get<DocumentTypeViewModel>($"api/DocumentTypes/GetSingleType?typeId={typeId}");
        }

        public async Task<PurchaseOrderHeader> getSinglePOHeader(int Id)
        {
            return await httpClientHelper.Get<PurchaseOrderHeader>($"api/PurchaseOrder/Header/{Id}");
        }

        /// <summary>
        /// Fetches one header by reference number and sends no ignoreValidation value, so the
        /// server applies its own default.
        /// </summary>
        public async Task<PurchaseOrderHeader> getDocumentByRefNumber(string refNo)
        {
            return await httpClientHelper.Get<PurchaseOrderHeader>($"api/PurchaseOrder/HeaderByReferneceNumber?referenceNumber={refNo}");
        }
        /// <summary>
        /// ignoreValidation is written with bool.ToString, so the query ends in
        /// ignoreValidation=True or ignoreValidation=False.
        /// </summary>
        public async Task<PurchaseOrderHeader> getDocumentByRefNumber(string refNo, bool ignoreValidation)
        {
            return await httpClientHelper.Get<PurchaseOrderHeader>($"api/PurchaseOrder/HeaderByReferneceNumber?referenceNumber={refNo}&ignoreValidation={ignoreValidation}");
        }
        public async Task<IEnumerable<DocumentStatus>> getAllDocumentStatus()
        {

            return await httpClientHelper.Get<IEnumerable<DocumentStatus>>($"api/PurchaseOrder/GetAllDocumentStatus");
        }

        /// <summary>
        /// Sends the whole header to be saved and approved in one request and returns the header
        /// read from the reply.
        /// </summary>
        public async Task<PurchaseOrderHeader> SaveAndApprove(PurchaseOrderHeader newPO)
        {
            return await httpClientHelper.Update<PurchaseOrderHeader, PurchaseOrderHeader>($"api/PurchaseOrder/SaveAndApprove", newPO);

        }
        /// <summary>
        /// Creates the header and its detail lines in one request. It returns the header from the
        /// reply, not the object that was passed in.
        /// </summary>
        public async Task<PurchaseOrderHeader> CreatePurchaseOrderHeader(PurchaseOrderHeader newPO)
        {
            return await httpClientHelper.Add<PurchaseOrderHeader, PurchaseOrderHeader>($"api/PurchaseOrder/CreatDocumentHeaderWithDetails", newPO);

        }

        public async Task<ProductSupplierReferenceDto> CreateProductRef(ProductSupplierReferenceDto newProRef)
        {
            return await httpClientHelper.Add<ProductSupplierReferenceDto, ProductSupplierReferenceDto>($"api/PurchaseOrder/CreateNewProductRef", newProRef);

        }
        /// <summary>
        /// Batch form of CreateProductRef: the whole list is sent as one body and the reply is read
        /// back as a list.
        /// </summary>
        public async Task<List<ProductSupplierReferenceDto>> CreateMultipleProductRef(List<ProductSupplierReferenceDto> newProRef)
        {
            return await httpClientHelper.Add<List<ProductSupplierReferenceDto>, List<ProductSupplierReferenceDto>>($"api/PurchaseOrder/CreateMultipleNewProductRef", newProRef);

        }
        /// <summary>
        /// POHeader.Id goes into the route and the whole header into the body, so Id must be set
        /// before the call.
        /// </summary>
        public async Task<PurchaseOrderHeader> UpdatePOHeaderAndDetails(PurchaseOrderHeader POHeader)
        {
            return await httpClientHelper.Update<PurchaseOrderHeader, PurchaseOrderHeader>($"api/PurchaseOrder/updateHeaderAndDetails/{POHeader.Id}", POHeader);

        }
        /// <summary>
        /// RetrieveDate is set on the caller's object before the request, so POHeader keeps the new
        /// date even if the request throws. The request itself is the same as the one in
        /// UpdatePOHeaderAndDetails.
        /// </summary>
        public async Task<PurchaseOrderHeader> UpdatePORetriveDate(PurchaseOrderHeader POHeader, DateTime dateTime)
        {
            POHeader.RetrieveDate = dateTime;
            return await httpClientHelper.Update<PurchaseOrderHeader, PurchaseOrderHeader>($"api/PurchaseOrder/updateHeaderAndDetails/{POHeader.Id}", POHeader);

        }
        /// <summary>
        /// Only POHeader.Id is sent, with voucherDocumentTypeId fixed at 8. The reply is read as an
        /// int.
        /// </summary>
        public async Task<int> CreatePOVoucher(PurchaseOrderHeader POHeader)
        {
            return await httpClientHelper.Get<int>($"api/PurchaseOrder/CreatePOVoucher?headerId={POHeader.Id}&voucherDocumentTypeId={8}");

        }

        /// <summary>
        /// The product ids travel in the body and the supplier id in the query, and the matching
        /// products are read back.
        /// </summary>
        public async Task<IEnumerable<ProductForSearch>> CheckMultipleProductSupRef(int supplierId, IEnumerable<int> productsIds)
        {
            return await httpClientHelper.Update<IEnumerable<ProductForSearch>, IEnumerable<int>>($"api/PurchaseOrder/CheckMultipleProductSupRef?supplierId={supplierId}", productsIds);
        }


        /// <summary>
        /// Asks the server to copy the document and returns the header it sends back.
        /// </summary>
        public async Task<PurchaseOrderHeader> DuplicateDocumentHeader(int documentHeaderId) => await httpClientHelper.Get<PurchaseOrderHeader>($"api/PurchaseOrder/DuplicateDocumentHeader?headerId={documentHeaderId}");

        /// <summary>
        /// Passes only the header id in the query and gives the caller no result.
        /// </summary>
        public async Task MakeDocumentPartial(int documentHeaderId) => await httpClientHelper.Update<PurchaseOrderHeader>($"api/PurchaseOrder/MakeDocumentPartial?documentHeaderId={documentHeaderId}");

        /// <summary>
        /// Unapprove, approve and delete each pass only the header id in the query and return the
        /// header from the reply. Deletion goes through the helper's Update, not its Delete.
        /// </summary>
        public async Task<PurchaseOrderHeader> UnApproveDocument(int documentHeaderId) => await httpClientHelper.Update<PurchaseOrderHeader>($"api/PurchaseOrder/UnApproveDocument?documentHeaderId={documentHeaderId}");

        public async Task<PurchaseOrderHeader> ApproveDocument(int documentHeaderId) => await httpClientHelper.Update<PurchaseOrderHeader>($"api/PurchaseOrder/ApproveDocument?documentHeaderId={documentHeaderId}");

        public async Task<PurchaseOrderHeader> DeleteDocument(int documentHeaderId) => await httpClientHelper.Update<PurchaseOrderHeader>($"api/PurchaseOrder/DeleteDocument?documentHeaderId={documentHeaderId}");

        /// <summary>
        /// confirmationLevel defaults to 0 and is always sent, so an omitted value gives
        /// confirmationLevel=0. The header travels in the body, and the reply comes back wrapped in
        /// a ConfirmationObject.
        /// </summary>
        public async Task<Application.Shared.SharedClasses.ConfirmationObject<PurchaseOrderHeader>> ChangeDocumentSupplier(PurchaseOrderHeader header, int newSupplierId, int confirmationLevel = default) => await httpClientHelper.Update<Application.Shared.SharedClasses.ConfirmationObject<PurchaseOrderHeader>, PurchaseOrderHeader>($"api/PurchaseOrder/ChangeDocumentSupplier?newSupplierId={newSupplierId}&confirmationLevel={confirmationLevel}", header);

        /// <summary>
        /// A null NewDate or LocationId is written as empty text, giving
        /// "newDate=&amp;LocationId=". A set date is written in a culture-independent sortable
        /// format.
        /// </summary>
        public async Task<PurchaseOrderHeader> ChangeDocumentHeaderInfo(PurchaseOrderHeader header, DateTime? NewDate = null, short? LocationId = null) => await httpClientHelper.Update<PurchaseOrderHeader, PurchaseOrderHeader>($"api/PurchaseOrder/ChangeDocumentHeaderInfo?newDate={NewDate?.ToString("s", System.Globalization.CultureInfo.InvariantCulture)}&LocationId={LocationId}", header);
    }
}
