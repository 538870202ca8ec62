/*
 * Declares the contract for GrnHeader documents and their GrnDetail lines. It covers creating,
 * updating, posting, unposting, duplicating and deleting them, building several kinds of voucher,
 * managing reason types, and looking up stock and tax per product and location. Two
 * unit-conversion members are synchronous; they take a quantity with a unit type id and a ratio.
 */
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.SharedClasses;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System.Text.Json;


namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IGrnService
    {
        Task UpdateAdjustments(GrnHeader GrnHeader);

        Task DeleteDetails(List<GrnDetail> details);

        Task<ReasonTypes> UpdateReason(ReasonTypes GrnHeader);

        Task<GrnHeader> SaveAndPost(GrnHeader GrnHeader);

        Task<GrnHeader> UpdateGrnHeaderAndDetails(GrnHeader GrnHeader);

        Task<GrnHeader> UnPostStockHeader(GrnHeader GrnHeader);

        Task<GrnHeader> CreatePOSAdjustment(GrnHeader GrnHeader);

        Task<GrnHeader> CreateGrnHeader(GrnHeader newGrn);

        /// <summary>
        /// BillToVoucher and each Create…Voucher member take a GrnHeader and return an int rather
        /// than a header.
        /// </summary>
        Task<int> BillToVoucher(GrnHeader newGrn);

        Task<int> CreateGrnVoucher(GrnHeader newGrn);

        Task<int> CreateAdjustmentVoucher(GrnHeader newGrn);

        Task<int> CreateDeliveryNoteVoucher(GrnHeader newGrn);

        Task<int> CreateRLOVoucher(GrnHeader newGrn);

        Task<int> CreatePosVoucher(GrnHeader newGrn);

        Task<ReasonTypes> CreateNewReason(ReasonTypes newGrn);

        Task<GrnDetail> GetLatestStockDetail(int productId, short locationId);

        Task<double?> GetProductStockMovement(int? productId, short locationId, byte? UomId, DateTime StockDate);

        Task<Dictionary<string, string>> GetDictionary(int screenid);

        Task<GrnHeader> getSingleGrnHeader(int Id);

        /// <summary>
        /// IsBillSettlement is a nullable bool defaulting to false, so passing null explicitly is a
        /// different argument from omitting it.
        /// </summary>
        Task<GrnHeader> getGrnByRefNumber(string refNo, bool? IsBillSettlement = false);
        Task<double> getOldStock(int productId, short locationId);

        Task DeleteGrnHeader(int Id);

        Task DeleteReason(byte Id);

        Task<IEnumerable<AccountsShown>> GetAccountsShown();

        Task<IEnumerable<ReasonTypeCategory>> GetReasonTypeCategories();

        Task<IEnumerable<ReasonTypes>> GetReasonTypes();

        Task<TaxesView> GetProductPurchaseAndSaleTaxPercentage(int productId, bool isPurchase);
        /// <summary>
        /// These two members are the only synchronous ones here. They take and return double?, so a
        /// null quantity is an accepted input by type.
        /// </summary>
        double? ConvertFromBaseToUnit(double? qty, byte unitTypeId, decimal unitRatio);
        double? ConvertFromUnitToBase(double? qty, byte unitTypeId, decimal unitRatio);
        /// <summary>
        /// documentSupplierId joins headerId and ExcludeHeaderId as optional filters defaulting to
        /// null, a parameter that the asset version of this member lacks.
        /// </summary>
        Task<StockSummary> GetProductStockSummary(int productId, short? locationid, DateTime dateTime,int? headerId=null,int? ExcludeHeaderId=null,int? documentSupplierId=null);
        Task<GrnHeader> DuplicateStockHeader(int stockHeaderId);
        Task<IEnumerable<GrnHeader>> GetAllHeadersUseReference(string documentReferenceNumber);
        /// <summary>
        /// confirmationLevel defaults to 0, and the result wraps the header in a ConfirmationObject
        /// instead of returning it bare.
        /// </summary>
        Task<ConfirmationObject<GrnHeader>> ChangeDocumentSupplier(GrnHeader header, int newSupplierId, int confirmationLevel = 0);
        /// <summary>
        /// NewDate and LocationId both default to null, so callers can supply either one alone.
        /// </summary>
        Task<GrnHeader> ChangeDocumentHeaderInfo(GrnHeader header, DateTime? NewDate = null, short? LocationId = null);
    }
}
