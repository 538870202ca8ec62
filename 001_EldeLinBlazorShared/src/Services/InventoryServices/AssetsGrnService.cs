/*
 * Wraps the stock-document endpoints of a web API as async methods, and each one sends a single
 * request through the injected HttpClientHelper. The read methods fetch headers, stock quantities,
 * latest and minimum costs, tax settings and a screen dictionary. The write methods create,
 * update, adjust, post, unpost, duplicate and delete headers. Several write methods first copy the
 * header's TargetLocationId onto every item in StockDetails, which changes the caller's objects
 * before the request is sent. The only state kept between calls is the last header list fetched by
 * either list method.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using System.Linq;
using EldeLin.Application.Shared;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>
    /// Service for Goods Receipt Note operations
    /// </summary>
    public class AssetsGrnService : IAssetsGrnService
    {
        /// <summary>
        /// Injected once through the constructor, and every method passes true as the helper's last
        /// argument.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        /// <summary>
        /// classes && data structures
        /// 
        /// </summary>
        IEnumerable<AssetsGrnHeader> GrnHeaders;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="httpClientHelper"></param>
        public AssetsGrnService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// The id is sent as the typeId query value, so the result is every header of that type,
        /// not one header. Being a byte, it ranges from 0 to 255.
        /// </summary>
        public async Task<IEnumerable<AssetsGrnHeader>> getGrnsById(byte id)
        {
            IEnumerable<AssetsGrnHeader>? grns =
              await httpClientHelper.Get<IEnumerable<AssetsGrnHeader>>
                ($"api/AssetsGrn/HeadersByTypeId?typeId={id}", true);

            // Caches the list in GrnHeaders, which GetAllInternalTransfer overwrites, so the field
            // holds whichever list call finished last.
            GrnHeaders = grns;
            return GrnHeaders;
        }

        public async Task<IEnumerable<AssetsGrnHeader>> GetAllInternalTransfer()
        {
            IEnumerable<AssetsGrnHeader> internalTransfer = await httpClientHelper.Get<IEnumerable<AssetsGrnHeader>>
                ("api/AssetsGrn/GetAllInternalTransfer", true);
            GrnHeaders = internalTransfer;
            return GrnHeaders;
        }

        public async Task<IEnumerable<ReasonTypes>> GetReasonTypes()
        {
            IEnumerable<ReasonTypes> reasonTypes = await httpClientHelper.Get<IEnumerable<ReasonTypes>>
                ($"api/AssetsGrn/ReasonTypes", true);
            return reasonTypes;
        }

        /// <summary>
        /// Returns the server's quantity for one product at one location.
        /// </summary>
        public async Task<double> getOldStock(int productId, short locationId)
        {
            return await httpClientHelper.Get<double>($"api/AssetsGrn/GetOldStock?productID={productId}&LocationId={locationId}", true);
        }

        /// <summary>
        /// Same quantity as getOldStock, but summed by the server across every location and needing
        /// no location argument.
        /// </summary>
        public async Task<double> getAllLocationsStockQty(int productId)
        {
            return await httpClientHelper.Get<double>($"api/AssetsGrn/getAllLocationsStockQty?productId={productId}", true);
        }

        /// <summary>
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="locationId"></param>
        /// <returns></returns>
        public async Task<AssetsGrnDetail> GetLatestStockDetail(int productId, short locationId)
        {
            return await httpClientHelper.Get<AssetsGrnDetail>($"api/AssetsGrn/GetLatestStockDetail?productID={productId}&LocationId={locationId}", true);
        }

        public async Task<IEnumerable<AssetsGrnDetail>> GetAllLocationsLastStockDetails(int productId)
        {
            // The productId parameter is sent under the name assetMasterId.
            return await httpClientHelper.Get<IEnumerable<AssetsGrnDetail>>($"api/AssetsGrn/GetAllLocationsLastStockDetails?assetMasterId={productId}", true);
        }

        public async Task<Dictionary<string, string>> GetDictionary(int screenid)
        {
            // The catch only writes the message to the console and rethrows, so callers still
            // receive the original exception.
            try
            {
                
                return await httpClientHelper.Get<Dictionary<string, string>>($"api/Dictionaries/ScreenDictionary/{screenid}", true);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }


        /// <summary>
        /// Converts the latest stored cost into a price for the requested unit in two passes. The
        /// first switch normalises by the stored detail's package unit and the second scales by the
        /// caller's unit. The default arguments (Base, ratio 1) return the normalised value
        /// unchanged.
        /// </summary>
        public async Task<double?> GetLatestProductPriceInBase(int productId, short locationId, byte unitTypeId = (byte)eUnitType.Base, decimal unitRatio = 1)
        {
            AssetsGrnDetail? grnDetail = await httpClientHelper.Get<AssetsGrnDetail>($"api/AssetsGrn/GetLatestStockDetail?productID={productId}&LocationId={locationId}", true);
            // With no stock detail on the server the result is 0, not null.
            if (grnDetail == null)
            {
                return 0;
            }
            double? unitPrice;

            // First pass, traced: for Base or Weight, a UnitCost of 2.5 with a PackageUnitRatio of
            // 4 gives 10. For Packeging, a UnitCost of 12 with a ratio of 4 gives 3, and a ratio
            // of 0 gives 0 instead of dividing. Any other unit type gives 0.
            switch (grnDetail.PackageUnitTypeId)
            {

                case (byte)eUnitType.Base:
                    {
                        unitPrice = grnDetail.UnitCost * (double)grnDetail.PackageUnitRatio;
                        break;
                    }

                case (byte)eUnitType.Packeging:
                    {
                        unitPrice = grnDetail.PackageUnitRatio == 0 ? 0
                       : grnDetail.UnitCost / (double)grnDetail.PackageUnitRatio;
                        break;
                    }

                case (byte)eUnitType.Weight:
                    {
                        unitPrice = grnDetail.UnitCost * (double)grnDetail.PackageUnitRatio;
                        break;
                    }

                default:
                    {
                        unitPrice = 0;
                        break;
                    }
            }


            // Second pass, traced: Base keeps the value. Packeging multiplies, so 3 with a
            // unitRatio of 12 gives 36. Weight divides, so 10 with a unitRatio of 4 gives 2.5. An
            // unrecognised unitTypeId resets the price to 0.
            switch (unitTypeId)
            {

                case (byte)eUnitType.Base:
                    {
                        break;
                    }

                case (byte)eUnitType.Packeging:
                    {
                        unitPrice = unitPrice * (double)unitRatio;
                        break;
                    }

                case (byte)eUnitType.Weight:
                    {
                        unitPrice = unitPrice / (double)unitRatio;
                        break;
                    }

                default:
                    {
                        unitPrice = 0;
                        break;
                    }
            }
            // A null UnitCost carries through both switches as null and ends here as 0, so the
            // method never returns null.
            if (unitPrice == null)
            {
                return 0;
            }
            // Math.Round with no mode rounds to two decimals and sends exact midpoints to the even
            // digit.
            unitPrice = Math.Round((double)unitPrice, 2);
            return unitPrice;
        }
        public async Task<double> getLatestProductPrice(int productId)
        {
            IEnumerable<ProductHistory> histories =
              await httpClientHelper.Get<IEnumerable<ProductHistory>>
                ($"/api/AssetsGrn/getProductHistory?productId={productId}", true);

            // Takes the UnitCost of the last history entry in the order the server returned them.
            // An empty list, a null last entry, or a last entry without a UnitCost each give 0.
            return  histories.Count() == 0 ? 0 : ((histories.Last() != null) ? (histories.Last().UnitCost.HasValue ? histories.Last().UnitCost.Value : 0) : 0);
        }
        public async Task<AssetsGrnHeader> getSingleGrnHeader(int Id)
        {
            // Fetches one header by its numeric id in the route.
            var currentGrnheader =
              await httpClientHelper.Get<AssetsGrnHeader>
                ($"api/AssetsGrn/Header/{Id}", true);

            return currentGrnheader;
        }

        /// <summary>
        /// Looks up a header by its reference number, passed into the query string as given.
        /// </summary>
        public async Task<AssetsGrnHeader> getGrnByRefNumber(String refNo)
        {
            var currentGrnheader =
              await httpClientHelper.Get<AssetsGrnHeader>
                ($"api/AssetsGrn/HeaderByReferneceNumber?referenceNumber={refNo}", true);

            return currentGrnheader;
        }

        /// <summary>
        /// Same lookup as getGrnByRefNumber, but matched on the document reference number.
        /// </summary>
        public async Task<AssetsGrnHeader> getGrnByDocRefNumber(String refNo)
        {
            var currentGrnheader =
              await httpClientHelper.Get<AssetsGrnHeader>
                ($"api/AssetsGrn/HeaderByDocReferneceNumber?referenceNumber={refNo}", true);

            return currentGrnheader;
        }

        /// <summary>
        /// Looks up a return document, rather than a receipt, by document reference number.
        /// </summary>
        public async Task<AssetsGrnHeader> getReturnByDocRefNumber(String refNo)
        {
            var currentGrnheader =
              await httpClientHelper.Get<AssetsGrnHeader>
                ($"api/AssetsGrn/ReturnByDocReferneceNumber?referenceNumber={refNo}", true);

            return currentGrnheader;
        }

        /// <summary>
        /// The loop assigns TargetLocationId to every detail, so all detail lines carry the
        /// header's location when the header is posted to the V2 endpoint.
        /// </summary>
        public async Task<AssetsGrnHeader> CreateGrnHeader(AssetsGrnHeader newGrn)
        {

            //update the location of transactional grn to the root grn location
            foreach (AssetsGrnDetail item in newGrn.StockDetails)
            {
                item.LocationId = newGrn.TargetLocationId;
            }

            return await httpClientHelper.Add<AssetsGrnHeader, AssetsGrnHeader>("api/AssetGrn/V2", newGrn, true);
        }

        /// <summary>
        /// Applies the same location copy as CreateGrnHeader before sending the whole header to be
        /// updated by its Id.
        /// </summary>
        public async Task<AssetsGrnHeader> UpdateGrnHeaderAndDetails(AssetsGrnHeader grnHeader)
        {
            //update the location of transactional grn to the root grn location
            foreach (AssetsGrnDetail item in grnHeader.StockDetails)
            {
                item.LocationId = grnHeader.TargetLocationId;
            }

            var updatedgrnHeader = await httpClientHelper.Update<AssetsGrnHeader, AssetsGrnHeader>
                ($"api/AssetsGrn/UpdateHeaderAndDetails?headerId={grnHeader.Id}", grnHeader, true);

            return updatedgrnHeader;
        }
        public async Task<bool> PostOP(AssetsGrnHeader grnHeader)
        {
            // Sends the full header and returns the server's bool reply instead of an updated
            // header.
            var updatedgrnHeader = await httpClientHelper.Update<bool, AssetsGrnHeader>
                ($"api/AssetsGrn/UpdateOPStatus?stockId={grnHeader.Id}", grnHeader, true);

            return updatedgrnHeader;
        }
        /// <summary>
        /// Follows the same location-copy-then-update pattern as UpdateGrnHeaderAndDetails, but
        /// against the adjustments endpoint.
        /// </summary>
        public async Task<AssetsGrnHeader> UpdateAdjustments(AssetsGrnHeader grnHeader)
        {

            //update the location of transactional grn to the root grn location
            foreach (AssetsGrnDetail item in grnHeader.StockDetails)
            {
                item.LocationId = grnHeader.TargetLocationId;
            }

            var updatedgrnHeader = await httpClientHelper.Update<AssetsGrnHeader, AssetsGrnHeader>
                ($"api/AssetsGrn/UpdateAdjustments?headerId={grnHeader.Id}", grnHeader, true);

            return updatedgrnHeader;
        }

        public async Task DeleteGrnHeader(int Id)
        {
            // Deletes by id and returns nothing, so any failure surfaces only through the helper.
            await httpClientHelper.Delete($"api/AssetsGrn/deleteHeader/{Id}", true);

        }

        public async Task<double?> getMinimumProductPrice(int productId)
        {
            // Returns the UnitCost of the detail the server reports, or null when no detail comes
            // back.
            AssetsGrnDetail histories =
              await httpClientHelper.Get<AssetsGrnDetail>
                ($"api/AssetsGrn/getMinimumProductPrice/{productId}", true) ?? null;

                return histories?.UnitCost;
        }

        public async Task<int> CreateGrnVoucher(AssetsGrnHeader newGrn)
        {

            //update the location of transactional grn to the root grn location
            foreach (AssetsGrnDetail item in newGrn.StockDetails)
            {
                item.LocationId = newGrn.TargetLocationId;
            }

            // The voucher is requested by a GET that carries only the header Id and the fixed
            // document type 8, and the int reply is returned.
            return await httpClientHelper.Get<int>($"api/AssetsGrn/CreateGrnVoucher?headerId={newGrn.Id}&voucherDocumentTypeId={8}", true);
        }



        public async Task<int> CreateDeliveryNoteVoucher(AssetsGrnHeader newGrn)
        {
            //update the location of transactional deliverynote to the root deliverynote location
            foreach (AssetsGrnDetail item in newGrn.StockDetails)
            {
                item.LocationId = newGrn.TargetLocationId;
            }

            // Mirrors CreateGrnVoucher, with the same fixed type 8, but against the delivery-note
            // voucher endpoint.
            return await httpClientHelper.Get<int>($"api/AssetsGrn/CreateDeliveryNoteVoucher?headerId={newGrn.Id}&voucherDocumentTypeId={8}", true);
        }

        public async Task<TaxesView> GetProductPurchaseAndSaleTaxPercentage(int productId, bool isPurchase)
        {
            // isPurchase selects whether the server returns purchase or sale taxes for the asset.
            return await httpClientHelper.Get<TaxesView>($"api/ProductAccountSetup/GetAssetTaxes?assetId={productId}&isPurchase={isPurchase}", true);
        }

        public async Task<StockSummary> GetProductStockSummary(int productId, short? locationid, DateTime dateTime, int? headerId = null, int? ExcludeHeaderId = null)
        {
            // Null headerId or ExcludeHeaderId are interpolated as empty query values. dateTime is
            // written in a culture-independent sortable format.
            return await httpClientHelper.Get<StockSummary>($"api/AssetsGrn/GetProductStockSummary?productId={productId}&locationId={locationid}&dateTime={Uri.EscapeDataString(dateTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture))}&headerId={headerId}&ExcludeHeaderId={ExcludeHeaderId}", true);
        }

        public async Task<IEnumerable<AssetsGrnHeader>> GetAllHeadersUseReference(string documentReferenceNumber)
        {
            // The reference number is appended to the query string by concatenation, as given.
            return await httpClientHelper.Get<IEnumerable<AssetsGrnHeader>>($"api/AssetGrn/V2/GetAllHeadersUseReference?documentReferenceNumber=" +documentReferenceNumber, true);
        }

        public async Task<AssetsGrnHeader> DuplicateStockHeader(int stockHeaderId)
        {

            // The server builds the copy from the header id and returns it, so the caller gets a
            // different header object.
            return await httpClientHelper.Get<AssetsGrnHeader>($"api/AssetsGrn/DuplicateStockHeader?headerId={stockHeaderId}", true);
        }

        public async Task<AssetsGrnHeader> UnPostStockHeader(AssetsGrnHeader GrnHeader)
        {
            // Only the Id goes in the URL, with no body. Reassigning the parameter does not change
            // the caller's variable, so the returned header must be used.
            GrnHeader =
              await httpClientHelper.Update<AssetsGrnHeader>
                ($"api/AssetGrn/V2/UnPost?Id={GrnHeader.Id}", true);
            return GrnHeader;
        }

        public async Task<AssetsGrnHeader> PostStockHeader(AssetsGrnHeader GrnHeader)
        {
            // Mirrors UnPostStockHeader against the Post endpoint, returning the server's header
            // in place of the one passed in.
            GrnHeader =
              await httpClientHelper.Update<AssetsGrnHeader>
                ($"api/AssetGrn/V2/Post?Id={GrnHeader.Id}", true);
            return GrnHeader;
        }
    }
}
