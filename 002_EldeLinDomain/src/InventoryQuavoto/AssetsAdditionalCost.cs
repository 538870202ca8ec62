/*
 * Matches AdditionalCost but belongs to an asset stock header and also carries debit and credit
 * account ids; amounts are held in foreign currency with a rate and as a net figure, and the
 * partner link is optional.
 */
using EldeLin.Domain.AccountingQuavoto.Setup;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto;

public class AssetsAdditionalCost
{
    public byte Id { get; set; }
    public int AssetsStockHeaderId { get; set; }
    public byte CurrencyId { get; set; }
    public byte AdditionalCostSetupId { get; set; }
    public double CurrencyRate { get; set; }
    public double FxAmount { get; set; }
    public double NetAmount { get; set; }
    public int DebitAccountId { get; set; }
    public int CreditAccountId { get; set; }
    public int? PartnerId { get; set; }
    public bool IsSupplierLinked { get; set; }

    public Partner Partner { get; set; }
    public AdditionalCostsSetup AdditionalCostSetup { get; set; }
    public Currency Currency { get; set; }
}
