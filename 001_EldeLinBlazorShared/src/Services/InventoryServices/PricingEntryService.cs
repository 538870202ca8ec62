/*
 * Wraps pricing-entry endpoints, and some purchase-order and product endpoints, as async calls
 * through HttpClientHelper. Each call builds a relative URL and returns the deserialized reply.
 * Headers are fetched by numeric Id or by reference number, and the class keeps no state of its
 * own between calls. PricingEntryHeader here refers to the domain type named in the alias.
 */
using PricingEntryHeader = EldeLin.Domain.InventoryQuavoto.PricingEntryHeader;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Services.InventoryServices;

public class PricingEntryService : IPricingEntryService

{
	private readonly HttpClientHelper httpClientHelper;
	private readonly HttpClient httpClient;

	public PricingEntryService(HttpClientHelper httpClientHelper, HttpClient httpClient)
	{
		this.httpClientHelper = httpClientHelper;
		this.httpClient = httpClient;
	}

	/// <summary>
	/// Hits the same HeadersByTypeId route as getDocumentsListById, so both return the same list
	/// for a given type id.
	/// </summary>
	public async Task<IEnumerable<PricingEntryHeader>> getDocumentsById(byte id)
	{
		return await httpClientHelper.Get<List<PricingEntryHeader>>($"api/PurchaseOrder/HeadersByTypeId/{id}");
	}

	public async Task<IEnumerable<RetailDto>> getProductRetailInfo(int id)
	{
		// Deserializes into a List, returned as IEnumerable.
		return await httpClientHelper.Get<List<RetailDto>>($"api/Product/getproductretails/{id}");
	}

	public async Task<IEnumerable<PricingEntryHeader>> getDocumentsListById(byte id)
	{
		return await httpClientHelper.Get<List<PricingEntryHeader>>($"api/PurchaseOrder/HeadersByTypeId/{id}");
	}


	public async Task<IEnumerable<DocumentTypeViewModel>> getDocumentTypes()
	{

		return await httpClientHelper.Get<IEnumerable<DocumentTypeViewModel>>($"api/DocumentTypes/Types");
	}

	public async Task<PricingEntryHeader> getSinglePOHeader(int Id)
	{
		return await httpClientHelper.Get<PricingEntryHeader>($"api/PricingEntry/Header/{Id}");
	}

	public async Task<List<ProductForSearch>> GetUnpricedProducts()
	{
		return await httpClientHelper.Get<List<ProductForSearch>>($"api/PricingEntry/GetUnpricedProducts");
	}
	public async Task<PricingEntryHeader> getSinglePOHeader(string referenceNumber)
	{
		return await httpClientHelper.Get<PricingEntryHeader>($"api/PricingEntry/Header?referenceNumber={referenceNumber}");
	}

	/// <summary>
	/// The return type depends on IsPrint. When true, the server's reply is read as a string. When
	/// false, the Header route is read as a PurchaseOrderHeader, not a PricingEntryHeader, so
	/// callers must cast the returned object.
	/// </summary>
	public async Task<object> getSinglePOHeader(int Id, bool IsPrint)
	{
		if (IsPrint)
		{
			return await httpClientHelper.Get<string>($"api/PricingEntry/Header/{Id}?IsPrint={IsPrint}");
		}
		else
		{
			return await httpClientHelper.Get<PurchaseOrderHeader>($"api/PricingEntry/Header/{Id}");
		}

	}

	public async Task<PricingEntryHeader> getDocumentByRefNumber(string refNo)
	{

		// Reads by reference number from the PurchaseOrder route; the string overload of
		// getSinglePOHeader reads from the PricingEntry route instead.
		return await httpClientHelper.Get<PricingEntryHeader>($"api/PurchaseOrder/HeaderByReferneceNumber?referenceNumber={refNo}");
	}


	public async Task<IEnumerable<DocumentStatus>> getAllDocumentStatus()
	{

		return await httpClientHelper.Get<IEnumerable<DocumentStatus>>($"api/PurchaseOrder/GetAllDocumentStatus");
	}



	/// <summary>
	/// Sends the header together with its details in one request and returns the server's created
	/// version.
	/// </summary>
	public async Task<PricingEntryHeader> CreatePurchaseOrderHeader(PricingEntryHeader newPO)
	{
		return await httpClientHelper.Add<PricingEntryHeader, PricingEntryHeader>($"api/PricingEntry/CreatDocumentHeaderWithDetails", newPO);
	}
	public async Task<ProductSupplierReferenceDto> CreateProductRef(ProductSupplierReferenceDto newProRef)
	{
		return await httpClientHelper.Add<ProductSupplierReferenceDto, ProductSupplierReferenceDto>("api/PurchaseOrder/CreateNewProductRef", newProRef);

	}
	/// <summary>
	/// The header's Id sits in the route and the whole header goes in the body.
	/// </summary>
	public async Task<PricingEntryHeader> UpdatePOHeaderAndDetails(PricingEntryHeader POHeader)
	{

		return await httpClientHelper.Update<PricingEntryHeader, PricingEntryHeader>($"api/PricingEntry/updateHeaderAndDetails/{POHeader.Id}", POHeader);
	}
	/// <summary>
	/// Sends the header to the PurchaseOrder update route keyed by its Id; the dateTime argument
	/// does not appear in the request.
	/// </summary>
	public async Task<PricingEntryHeader> UpdatePORetriveDate(PricingEntryHeader POHeader, DateTime dateTime)
	{

		return await httpClientHelper.Update<PricingEntryHeader, PricingEntryHeader>($"api/PurchaseOrder/updateHeaderAndDetails/{POHeader.Id}", POHeader);
	}



	public async Task<int> CreatePOVoucher(PricingEntryHeader POHeader)
	{
		// Sends the header Id with a fixed voucher document type id of 8 and returns the integer
		// from the server.
		return await httpClientHelper.Get<int>($"api/PurchaseOrder/CreatePOVoucher?headerId={POHeader.Id}&voucherDocumentTypeId={8}");
	}

	public async Task<PricingEntryHeader> DeleteDocument(int documentHeaderId)
	{
		// Deletion is requested through the update call with the id in the query. The server's
		// reply is returned as a header.
		return await httpClientHelper.Update<PricingEntryHeader>($"api/PricingEntry/DeleteDocument?documentHeaderId={documentHeaderId}");
	}
}
