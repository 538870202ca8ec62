/*
 * Wraps the api/Grn endpoints, plus dictionary and product-tax endpoints, as async methods. Each
 * builds a relative URL, sends it through the injected HttpClientHelper and returns the
 * deserialized reply. Before several writes and voucher requests, every stock detail on the
 * caller's header gets the header's TargetLocationId, so details match the header's target
 * location. Query values are built by string interpolation, and dates are written in the invariant
 * sortable "s" format. Two pure helpers convert a quantity or price between the base unit and
 * another unit from a unit type id and a ratio, with no HTTP call.
 */
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.SharedClasses;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Services.InventoryServices;

public class GrnService : IGrnService

{
	/// <summary>
	/// The only dependency; every request goes through it, and the class keeps no other state
	/// between calls.
	/// </summary>
	private readonly HttpClientHelper httpClientHelper;

	public GrnService(HttpClientHelper httpClientHelper)
	{
		this.httpClientHelper = httpClientHelper;
	}

	/// <summary>
	/// Sends only the Id of each detail, not the whole detail, to the delete route. An empty list
	/// sends an empty sequence.
	/// </summary>
	public async Task DeleteDetails(List<GrnDetail> details)
	{
		await httpClientHelper.Update<IEnumerable<int>>(
			 $"api/Grn/v2/details/delete", details.Select(v => v.Id));
	}

	public async Task<IEnumerable<ReasonTypes>> GetReasonTypes()
	{
		return await httpClientHelper.Get<IEnumerable<ReasonTypes>>($"api/Grn/ReasonTypes");
	}
	public async Task<IEnumerable<AccountsShown>> GetAccountsShown()
	{
		return await httpClientHelper.Get<IEnumerable<AccountsShown>>($"api/Grn/AccountsShown");
	}

	public async Task<IEnumerable<ReasonTypeCategory>> GetReasonTypeCategories()
	{
		return await httpClientHelper.Get<IEnumerable<ReasonTypeCategory>>($"api/Grn/ReasonTypeCategories");
	}


	/// <summary>
	/// Reads a single stock figure for a product at a location; both ids go in the query string.
	/// </summary>
	public async Task<double> getOldStock(int productId, short locationId)
	{
		return await httpClientHelper.Get<double>($"api/Grn/GetOldStock?productID={productId}&LocationId={locationId}");
	}
	public async Task<GrnDetail> GetLatestStockDetail(int productId, short locationId)
	{
		return await httpClientHelper.Get<GrnDetail>($"api/Grn/GetLatestStockDetail?productID={productId}&LocationId={locationId}");
	}

	/// <summary>
	/// Loads the key/value text dictionary for a screen id.
	/// </summary>
	public async Task<Dictionary<string, string>> GetDictionary(int screenid)
	{
		try
		{
			return await httpClientHelper.Get<Dictionary<string, string>>($"api/Dictionaries/ScreenDictionary/{screenid}");
		}
		catch (Exception e)
		{

			// Logs only the message, then rethrows so the caller still gets the original
			// exception.
			Console.WriteLine(e.Message);
			throw;
		}
	}


	public async Task<double?> GetProductStockMovement(int? productId, short locationId, byte? UomId , DateTime StockDate)
	{
		// A null productId or UomId becomes an empty query value. StockDate is written in a
		// culture-independent sortable format.
		return await httpClientHelper.Get<double?>($"/api/Grn/GetProductStockMovement?productId={productId}&locationId={locationId}&StockDate={Uri.EscapeDataString(StockDate.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}&UomId={UomId}");
	}

	public async Task<GrnHeader> getSingleGrnHeader(int Id)
	{
		return await httpClientHelper.Get<GrnHeader>($"api/Grn/Header/{Id}");
	}
	/// <summary>
	/// IsBillSettlement defaults to false and goes in the query as "False" or "True". A null value
	/// gives an empty query value.
	/// </summary>
	public async Task<GrnHeader> getGrnByRefNumber(string refNo, bool? IsBillSettlement = false)
	{
		return await httpClientHelper.Get<GrnHeader>($"api/Grn/HeaderByReferneceNumber?referenceNumber={refNo}&IsBillSettlement={IsBillSettlement}");
	}

	public async Task<GrnHeader> CreateGrnHeader(GrnHeader newGrn)
	{
		
		// Stamps each detail with the header's TargetLocationId before sending, so the posted
		// details carry the header's location.
		foreach (var d in newGrn.StockDetails)
		{
			d.LocationId = newGrn.TargetLocationId;
		}

		return await httpClientHelper.Add<GrnHeader, GrnHeader>($"api/Grn/v2", newGrn);
	}


	/// <summary>
	/// The request sends only the header Id. The location stamping changes only the details on the
	/// caller's object.
	/// </summary>
	public async Task<int> BillToVoucher(GrnHeader newGrn)
	{

		foreach (var d in newGrn.StockDetails)
		{
			d.LocationId = newGrn.TargetLocationId;
		}

		return await httpClientHelper.Get<int>($"api/Grn/BillSettelmentToVoucher?Id={newGrn.Id}");


	}
	public async Task<int> CreateAdjustmentVoucher(GrnHeader newGrn)
	{

		foreach (var d in newGrn.StockDetails)
		{
			d.LocationId = newGrn.TargetLocationId;
		}

		// Sends the header Id with a fixed voucher document type id of 8, as CreateGrnVoucher,
		// CreateDeliveryNoteVoucher and CreatePosVoucher also do.
		return await httpClientHelper.Get<int>($"api/Grn/CreateAdjustmentVoucher?headerId={newGrn.Id}&voucherDocumentTypeId={8}");


	}
	public async Task<int> CreateGrnVoucher(GrnHeader newGrn)
	{
		foreach (var d in newGrn.StockDetails)
		{
			d.LocationId = newGrn.TargetLocationId;
		}
		return await httpClientHelper.Get<int>($"api/Grn/CreateGrnVoucher?headerId={newGrn.Id}&voucherDocumentTypeId={8}");


	}

    public async Task<int> CreateDeliveryNoteVoucher(GrnHeader newGrn)
	{
        foreach (var d in newGrn.StockDetails)
        {
            d.LocationId = newGrn.TargetLocationId;
        }
        return await httpClientHelper.Get<int>($"api/Grn/CreateDeliveryNoteVoucher?headerId={newGrn.Id}&voucherDocumentTypeId={8}");

    }
	  
	public async Task<int> CreateRLOVoucher(GrnHeader newGrn)
	{
        foreach (var d in newGrn.StockDetails)
        {
            d.LocationId = newGrn.TargetLocationId;
        }
        // Unlike the other voucher calls, no voucherDocumentTypeId is sent.
        return await httpClientHelper.Get<int>($"api/Grn/CreateRLOVoucher?headerId={newGrn.Id}");


    
}
	public async Task<int> CreatePosVoucher(GrnHeader newGrn)
	{
		foreach (var d in newGrn.StockDetails)
		{
			d.LocationId = newGrn.TargetLocationId;
		}
		return await httpClientHelper.Get<int>($"api/Grn/CreatePosVoucher?headerId={newGrn.Id}&voucherDocumentTypeId={8}");


	}


	public async Task<ReasonTypes> CreateNewReason(ReasonTypes newGrn)
	{
		return await httpClientHelper.Add<ReasonTypes, ReasonTypes>("api/Grn/AddNewReason", newGrn);


	}


	/// <summary>
	/// Stamps locations, then sends the full header to the SaveAndPost route and returns the
	/// server's version.
	/// </summary>
	public async Task<GrnHeader> SaveAndPost(GrnHeader GrnHeader)
	{
		foreach (var d in GrnHeader.StockDetails)
		{
			d.LocationId = GrnHeader.TargetLocationId;
		}
		return await httpClientHelper.Update<GrnHeader, GrnHeader>($"api/Grn/v2/SaveAndPost", GrnHeader);
	}


    public async Task<GrnHeader> UpdateGrnHeaderAndDetails(GrnHeader GrnHeader)
    {
        foreach (var d in GrnHeader.StockDetails)
        {
            d.LocationId = GrnHeader.TargetLocationId;
        }

        // With status id 8, only the header Id goes to the Post route and the edited header body
        // is not sent. Any other status sends the whole header to the v2 update route.
        if (GrnHeader.DocumentStatusId == 8)
        {
            return await httpClientHelper.Update<GrnHeader>($"api/Grn/V2/Post?Id={GrnHeader.Id}");
        }
        return await httpClientHelper.Update<GrnHeader, GrnHeader>($"api/Grn/v2", GrnHeader);
    }

    public async Task<GrnHeader> UnPostStockHeader(GrnHeader GrnHeader)
	{
		// Reassigns the local parameter to the server's reply. The caller's own variable still
		// points to the object it passed in.
		GrnHeader = await httpClientHelper.Update<GrnHeader>($"api/Grn/V2/UnPost?Id={GrnHeader.Id}");

		return GrnHeader;
	}


	/// <summary>
	/// The header's Id goes out as posHeaderId; the rest of the header is not sent.
	/// </summary>
	public async Task<GrnHeader> CreatePOSAdjustment(GrnHeader GrnHeader)
	{
		return await httpClientHelper.Add<GrnHeader>($"api/Grn/V2/CreatePOSAdjustment?posHeaderId={GrnHeader.Id}");
	}


	public async Task<ReasonTypes> UpdateReason(ReasonTypes GrnHeader)
	{
		return await httpClientHelper.Update<ReasonTypes, ReasonTypes>($"api/Grn/UpdateReason/{GrnHeader.Id}", GrnHeader);
	}


	public async Task UpdateAdjustments(GrnHeader GrnHeader)
	{
		await httpClientHelper.Update<GrnHeader>($"api/Grn/v2/header", GrnHeader);
	}

	/// <summary>
	/// A failed delete surfaces to the caller as an exception; nothing is returned on success.
	/// </summary>
	public async Task DeleteGrnHeader(int Id)
	{
		try
		{
			// Exceptions are rethrown with their original stack, so callers see a failed delete.
			await httpClientHelper.Delete<object>($"api/Grn/v2/{Id}");
		}
		catch (Exception)
		{
			throw;
		}
	}


	public async Task DeleteReason(byte Id)
	{
		await httpClientHelper.Delete($"api/Grn/DeleteReason/{Id}");
	}


	public async Task<TaxesView> GetProductPurchaseAndSaleTaxPercentage(int productId, bool isPurchase)
	{
		return await httpClientHelper.Get<TaxesView>($"api/ProductAccountSetup/GetProductTaxes?productId={productId}&isPurchase={isPurchase}");
	}


	/// <summary>
	/// headerId and ExcludeHeaderId are optional filters passed straight to the server. Null values
	/// become empty query values.
	/// </summary>
	public async Task<StockSummary> GetProductStockSummary(int productId, short? locationid, DateTime dateTime,int? headerId =null,int? ExcludeHeaderId = null, int? supplierId = null)
	{
		// Null optional ids become empty query values. dateTime is written in a culture-independent
		// sortable format.
		return await httpClientHelper.Get<StockSummary>($"api/Grn/GetProductStockSummary?productId={productId}&locationid={locationid}&dateTime={Uri.EscapeDataString(dateTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}&headerId={headerId}&ExcludeHeaderId={ExcludeHeaderId}&supplierId={supplierId}");
	}

	public async Task<GrnHeader> DuplicateStockHeader(int stockHeaderId)
	{
		// The id is added by concatenation rather than interpolation; the result is the same.
		return await httpClientHelper.Get<GrnHeader>($"api/Grn/DuplicateStockHeader?headerId=" + stockHeaderId);
	}

	public async Task<IEnumerable<GrnHeader>> GetAllHeadersUseReference(string documentReferenceNumber)
	{
		return await httpClientHelper.Get<IEnumerable<GrnHeader>>(
			$"api/Grn/V2/GetAllHeadersUseReference?documentReferenceNumber=" + documentReferenceNumber);
	}
	/// <summary>
	/// confirmationLevel defaults to 0. The server's reply is wrapped in a ConfirmationObject and
	/// may be null.
	/// </summary>
	public async Task<ConfirmationObject<GrnHeader>?> ChangeDocumentSupplier(GrnHeader? header, int newSupplierId,int confirmationLevel=0)
	{
		return await httpClientHelper.Update<ConfirmationObject<GrnHeader>?,GrnHeader>(
			$"api/Grn/V2/ChangeDocumentSupplier?newSupplierId={newSupplierId}&confirmationLevel={confirmationLevel}",header);
	}

	/// <summary>
	/// A null NewDate or LocationId becomes an empty query value. A set date is written in the
	/// invariant "s" format, e.g. 2024-01-05T00:00:00.
	/// </summary>
	public async Task<GrnHeader> ChangeDocumentHeaderInfo(GrnHeader header
		, DateTime? NewDate = null, short? LocationId = null
		)
	{
		return await httpClientHelper.Update<GrnHeader, GrnHeader>(
			$"api/Grn/V2/ChangeDocumentHeaderInfo?newDate={NewDate?.ToString("s", System.Globalization.CultureInfo.InvariantCulture)}&LocationId={LocationId}",header);
	}

    /// <summary>
    /// Unit type 1 returns the value unchanged, type 2 divides by the ratio and type 3 multiplies
    /// by it. For example, 24 with type 2 and ratio 12 gives 2, and 2 with type 3 and ratio 12
    /// gives 24. A null input stays null, except in the zero-ratio and unknown-type cases.
    /// </summary>
    public double? ConvertFromBaseToUnit(double? qtyOrPrice, byte unitTypeId, decimal unitRatio)
    {
        switch (unitTypeId)
        {
            case 1:
                return qtyOrPrice;
            case 2:
                // A zero ratio returns 0 rather than dividing by zero.
                if (unitRatio != 0)
                {
                    return qtyOrPrice / (double)unitRatio;
                }
                return 0;
            case 3:
                return qtyOrPrice * (double)unitRatio;
            // Any unit type other than 1, 2 or 3 returns 0, even for a null input.
            default:
                return 0;
        }
    }

    /// <summary>
    /// Inverse of ConvertFromBaseToUnit: type 2 multiplies and type 3 divides. For example, 2 with
    /// type 2 and ratio 12 gives 24 base units, which converts back to 2.
    /// </summary>
    public double? ConvertFromUnitToBase(double? qtyOrPrice, byte unitTypeId, decimal unitRatio)
    {
        switch (unitTypeId)
        {
            case 1:
                return qtyOrPrice;
            case 2:
                return qtyOrPrice * (double)unitRatio;
            case 3:
                // Same zero-ratio rule as the other direction: returns 0 instead of dividing.
                if(unitRatio != 0)
                {
                    return qtyOrPrice / (double)unitRatio;
                }
                return 0;
            default:
                return 0;
        }
    }
}
