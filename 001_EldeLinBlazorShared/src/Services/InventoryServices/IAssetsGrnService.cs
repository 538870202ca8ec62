/*
 * Declares the asynchronous contract for AssetsGrnHeader documents and their AssetsGrnDetail
 * lines. It covers creating, reading, updating, posting, unposting, duplicating and deleting them,
 * plus stock and price lookups keyed by product and location. Every member returns a Task, so
 * results are only available once awaited. The interface has no properties, so it keeps no state
 * between calls.
 */
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IAssetsGrnService
    {
        Task<AssetsGrnHeader> UpdateAdjustments(AssetsGrnHeader assetsGrnHeader);

        /// <summary>
        /// Unlike PostStockHeader, which returns the header, PostOP reports its outcome only as a
        /// bool.
        /// </summary>
        Task<bool> PostOP(AssetsGrnHeader aAssetsGrnHeader);

        Task<AssetsGrnHeader> UpdateGrnHeaderAndDetails(AssetsGrnHeader assetsGrnHeader);

        Task<AssetsGrnHeader> CreateGrnHeader(AssetsGrnHeader newGrn);

        Task<AssetsGrnDetail> GetLatestStockDetail(int productId, short locationId);

        Task<IEnumerable<AssetsGrnDetail>> GetAllLocationsLastStockDetails(int productId);

        Task<IEnumerable<AssetsGrnHeader>> GetAllInternalTransfer();

        /// <summary>
        /// getLatestProductPrice returns a non-nullable double, while GetLatestProductPriceInBase
        /// and getMinimumProductPrice return double?, so only those two can report no value instead
        /// of a number.
        /// </summary>
        Task<double> getLatestProductPrice(int productId);

        /// <summary>
        /// unitTypeId and unitRatio default to 1, so a caller passing only productId and locationId
        /// gets the call made with both set to 1.
        /// </summary>
        Task<double?> GetLatestProductPriceInBase(int productId, short locationId, byte unitTypeId = 1, decimal unitRatio = 1);

        Task<IEnumerable<AssetsGrnHeader>> getGrnsById(byte id);

        Task<Dictionary<string, string>> GetDictionary(int screenid);

        Task<AssetsGrnHeader> getSingleGrnHeader(int Id);

        Task<AssetsGrnHeader> getGrnByRefNumber(string refNo);

        Task<AssetsGrnHeader> getReturnByDocRefNumber(string refNo);

        Task<double> getOldStock(int productId, short locationId);

        Task DeleteGrnHeader(int Id);

        Task<AssetsGrnHeader> getGrnByDocRefNumber(string refNo);

        Task<double?> getMinimumProductPrice(int productId);

        Task<IEnumerable<ReasonTypes>> GetReasonTypes();

        Task<double> getAllLocationsStockQty(int productId);

        Task<int> CreateGrnVoucher(AssetsGrnHeader newGrn);

        Task<int> CreateDeliveryNoteVoucher(AssetsGrnHeader newGrn);

        Task<TaxesView> GetProductPurchaseAndSaleTaxPercentage(int productId, bool isForPurchase);
        Task<IEnumerable<AssetsGrnHeader>> GetAllHeadersUseReference(string referenceNumber);
        Task<AssetsGrnHeader> DuplicateStockHeader(int id);
        Task<AssetsGrnHeader> UnPostStockHeader(AssetsGrnHeader header);
        /// <summary>
        /// locationid is a nullable short, unlike the plain short locationId used elsewhere here;
        /// headerId and ExcludeHeaderId default to null, so callers may omit both.
        /// </summary>
        Task<StockSummary> GetProductStockSummary(int productId, short? locationid, DateTime dateTime,int? headerId=null,int? ExcludeHeaderId=null);
        Task<AssetsGrnHeader> PostStockHeader(AssetsGrnHeader GrnHeader);
    }
}
