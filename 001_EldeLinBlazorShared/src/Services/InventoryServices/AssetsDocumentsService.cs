/*
 * Wraps the inventory document REST endpoints for Blazor components, sending requests through
 * HttpClientHelper, and through the raw HttpClient for deletion only. Document headers are cached
 * per document type id in separate lists. getDocumentsListById fills a list from the server only
 * while it is empty, CreatePurchaseOrderHeader appends the created header to the matching list
 * through AddToPersistanceList, and UpdatePORetriveDate patches the purchase order list in place.
 * Document types and statuses are kept once fetched. All caches live as long as the service
 * instance, so its registered lifetime decides who shares them.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public class AssetsDocumentsService : IAssetsDocumentsService
    {
        private readonly HttpClientHelper httpClientHelper;
        private readonly HttpClient httpClient;
        /// <summary>
        /// Null until a fetch yields a value; the null check in the getter is the only cache
        /// marker, so if the helper returns null the next call requests again.
        /// </summary>
        private IEnumerable<DocumentStatus> DocumentStatuses;
        private IEnumerable<DocumentTypeViewModel> documentTypes;
        /// <summary>
        /// Per-type header caches. An empty list means not loaded, so a type that really has no
        /// documents is fetched again on each getDocumentsListById call.
        /// </summary>
        private List<AssetsDocumentHeaderView> purchaseOrderHeaders = new List<AssetsDocumentHeaderView>();
        private List<AssetsDocumentHeaderView> qoutationHeaders = new List<AssetsDocumentHeaderView>();
        private List<AssetsDocumentHeaderView> PORequestHeaders = new List<AssetsDocumentHeaderView>();
        private List<AssetsDocumentHeaderView> deliveryHeaders = new List<AssetsDocumentHeaderView>();
        private List<AssetsDocumentHeaderView> saleQHeaders = new List<AssetsDocumentHeaderView>();
        private List<AssetsDocumentHeaderView> saleOHeaders = new List<AssetsDocumentHeaderView>();
        private List<AssetsDocumentHeaderView> plannedPurchaseOrderHeaders = new List<AssetsDocumentHeaderView>();


        public AssetsDocumentsService(HttpClientHelper httpClientHelper, HttpClient httpClient)
        {
            this.httpClientHelper = httpClientHelper;
            this.httpClient = httpClient;
        }

        public async Task<IEnumerable<AssetsDocumentHeaderView>> getDocuments()
        {
            // Overwrites the list that getDocumentsListById uses for type 2 with whatever this
            // endpoint returns. Because the list is then non-empty, a later
            // getDocumentsListById(2) returns it without a request.
            this.purchaseOrderHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>("api/AssetsDocument/Headers");
            return this.purchaseOrderHeaders;
        }

        public async Task<IEnumerable<AssetsDocumentHeaderView>> getDocumentsById(byte id)
        {
            // Also overwrites the type 2 list. For example, getDocumentsById(4) followed by
            // getDocumentsListById(2) returns the type 4 headers fetched here.
            this.purchaseOrderHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>($"api/AssetsDocument/HeadersByTypeId/{id}");
            return this.purchaseOrderHeaders;
        }

        public async Task<IEnumerable<RetailDto>> getProductRetailInfo(int id)
        {
            return await httpClientHelper.Get<List<RetailDto>>($"api/Product/getproductretails/{id}");
        }

        public async Task<IEnumerable<AssetsDocumentHeaderView>> getDocumentsListById(byte id)
        {
            // Each handled type id maps to its own list. For id 21, the first call fetches into
            // saleQHeaders and later calls return that same list instance. Any other id gets a new
            // empty list and no request is made.
            switch (id)
            {
                case 1:
                    if (this.qoutationHeaders.Count == 0)
                    {
                        this.qoutationHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>($"api/AssetsDocument/HeadersByTypeId/{id}");
                        return this.qoutationHeaders;
                    }
                    else
                    {
                        return this.qoutationHeaders;
                    }

                case 31:
                    if (this.PORequestHeaders.Count == 0)
                    {
                        this.PORequestHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>($"api/AssetsDocument/HeadersByTypeId/{id}");
                        return this.PORequestHeaders;
                    }
                    else
                    {
                        return this.PORequestHeaders;
                    }

                // Type 28 has no emptiness check, so it is fetched on every call and the stored
                // list is simply replaced.
                case 28:
                    
                        this.plannedPurchaseOrderHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>($"api/AssetsDocument/HeadersByTypeId/{id}");
                        return this.plannedPurchaseOrderHeaders;
                    
                    

                case 2:
                    if (this.purchaseOrderHeaders.Count == 0)
                    {
                        this.purchaseOrderHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>($"api/AssetsDocument/HeadersByTypeId/{id}");
                        return this.purchaseOrderHeaders;
                    }
                    else
                    {
                        return this.purchaseOrderHeaders;
                    }

                case 4:
                    if (this.deliveryHeaders.Count == 0)
                    {
                        this.deliveryHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>($"api/AssetsDocument/HeadersByTypeId/{id}");
                        return this.deliveryHeaders;
                    }
                    else
                    {
                        return this.deliveryHeaders;
                    }
                case 21:
                    if (this.saleQHeaders.Count == 0)
                    {
                        this.saleQHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>($"api/AssetsDocument/HeadersByTypeId/{id}");
                        return this.saleQHeaders;
                    }
                    else
                    {
                        return this.saleQHeaders;
                    }

                case 25:
                    if (this.saleOHeaders.Count == 0)
                    {
                        this.saleOHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>($"api/AssetsDocument/HeadersByTypeId/{id}");
                        return this.saleOHeaders;
                    }
                    else
                    {
                        return this.saleOHeaders;
                    }

                default:
                   
                    break;
            }
            return new List<AssetsDocumentHeaderView>();
        }

        /// <summary>
        /// The cases must stay in step with getDocumentsListById; a header whose type id has no
        /// case here is dropped. Adding to a still-empty list makes it non-empty, so a later
        /// getDocumentsListById for that type returns only the added headers instead of fetching
        /// the full set.
        /// </summary>
        private void AddToPersistanceList(AssetsDocumentHeaderView POHeader)
        {
            switch (POHeader.DocumentTypeId)
            {
                case 1:
                    this.qoutationHeaders.Add(POHeader);
                    break;

                case 31:
                    this.PORequestHeaders.Add(POHeader);
                    break;

                case 28:
                        this.plannedPurchaseOrderHeaders.Add(POHeader);
                    break;

                case 2:
                    this.purchaseOrderHeaders.Add(POHeader);
                    break;

                case 4:
                    this.deliveryHeaders.Add(POHeader);
                    break;

                case 21:
                    this.saleQHeaders.Add(POHeader);
                    break;

                case 25:
                    this.saleOHeaders.Add(POHeader);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Fetched once per service instance; later calls return the same sequence without a
        /// request.
        /// </summary>
        public async Task<IEnumerable<DocumentTypeViewModel>> getDocumentTypes()
        {
            if (documentTypes == null)
            {
                documentTypes = await httpClientHelper.Get<IEnumerable<DocumentTypeViewModel>>("api/DocumentTypes/Types");
            }
            return documentTypes;
        }

        /// <summary>
        /// Same request as getDocuments, and it replaces the type 2 cache in the same way.
        /// </summary>
        public async Task<IEnumerable<AssetsDocumentHeaderView>> getPurchaseOrderHeaders()
        {
            this.purchaseOrderHeaders = await httpClientHelper.Get<List<AssetsDocumentHeaderView>>("api/AssetsDocument/Headers");
            return this.purchaseOrderHeaders;
        }

        public async Task<AssetsDocumentHeaderView> getSinglePOHeader(int Id)
        {
            return await httpClientHelper.Get<AssetsDocumentHeaderView>($"api/AssetsDocument/Header/{Id}");
        }

        /// <summary>
        /// Both values are interpolated into the query string as they are; the bool renders as True
        /// or False.
        /// </summary>
        public async Task<AssetsDocumentHeaderView> getDocumentByRefNumber(string refNo, bool ignoreValidation = false)
        {
            return await httpClientHelper.Get<AssetsDocumentHeaderView>($"api/AssetsDocument/HeaderByReferneceNumber?referenceNumber={refNo}&ignoreValidation={ignoreValidation}");
        }

        /// <summary>
        /// Cached after the first non-null response, so status changes on the server are not seen
        /// by this instance afterwards.
        /// </summary>
        public async Task<IEnumerable<DocumentStatus>> getAllDocumentStatus()
        {
            if (DocumentStatuses != null)
            {
                return DocumentStatuses;
            }
            else
            {
                DocumentStatuses = await httpClientHelper.Get<IEnumerable<DocumentStatus>>("api/PurchaseOrder/GetAllDocumentStatus");
                return DocumentStatuses;
            }
        }

        public async Task<AssetsDocumentHeaderView> CreatePurchaseOrderHeader(AssetsDocumentHeaderView newPO)
        {
            // The server's response, not newPO, is what gets cached, so the cached entry carries
            // whatever fields the server filled in.
            var poHeader = await httpClientHelper.Add<AssetsDocumentHeaderView, AssetsDocumentHeaderView>($"api/AssetsDocument/CreatDocumentHeaderWithDetails", newPO);

            this.AddToPersistanceList(poHeader);
            return poHeader;
        }

        public async Task<ProductSupplierReferenceDto> CreateProductRef(ProductSupplierReferenceDto newProRef)
        {
           return await httpClientHelper.Add<ProductSupplierReferenceDto, ProductSupplierReferenceDto>($"api/AssetsDocument/CreateNewProductRef", newProRef);
        }

        public async Task<AssetsDocumentHeaderView> UpdatePOHeaderAndDetails(AssetsDocumentHeaderView POHeader)
        {
            // No cache list is touched here, so previously loaded lists keep the old header until
            // they are reloaded (type 28 is reloaded on every list call).
            return await httpClientHelper.Update<AssetsDocumentHeaderView, AssetsDocumentHeaderView>
                ($"api/AssetsDocument/updateHeaderAndDetails/{POHeader.Id}", POHeader);
        }

        public async Task<AssetsDocumentHeaderView> UpdatePORetriveDate(AssetsDocumentHeaderView POHeader, DateTime dateTime)
        {
            // The caller's object is changed before the request is sent, so the caller sees the
            // new date even if the update fails.
            POHeader.RetrieveDate = dateTime;
            var result = await httpClientHelper.Update<AssetsDocumentHeaderView, AssetsDocumentHeaderView>($"api/AssetsDocument/updateHeaderAndDetails/{POHeader.Id}", POHeader);

            if (this.purchaseOrderHeaders != null)
            {
                // Only DocumentDetails is copied onto a cached entry with the same Id. Its
                // RetrieveDate stays unchanged unless that entry is the very object passed in.
                var cachedHeader = this.purchaseOrderHeaders.FirstOrDefault(b => b.Id == POHeader.Id);
                if (cachedHeader != null)
                {
                    cachedHeader.DocumentDetails = POHeader.DocumentDetails;
                }
            }

            return result;
        }

        public async Task<AssetsDocumentHeaderView> UpdateDocumentStatus(byte statusId, string referenceNumber)
        {
            // The endpoint reads its inputs from the query string; an empty header is sent only
            // because Update takes a request body.
            var emptyHeader = new AssetsDocumentHeaderView();
            return await httpClientHelper.Update<AssetsDocumentHeaderView, AssetsDocumentHeaderView>(
                $"api/AssetsDocument/UpdateDocumentStatus?statusId={statusId}&referenceNumber={referenceNumber}",
                emptyHeader);
        }

        public async Task DeletePOHeader(int Id)
        {
            // Goes through the raw HttpClient, and the response is not inspected. No cache list is
            // updated, so a deleted header remains in any list that already holds it.
            await httpClient.DeleteAsync($"api/AssetsDocument/deleteHeader/{Id}");
        }
    }
}
