/*
 * Records an extra cost added to a stock document, held as a foreign-currency amount with its rate
 * and a net amount, and linked to a cost setup, a currency and, optionally, a partner.
 */
using EldeLin.Domain.AccountingQuavoto.Setup;
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto;

public class AdditionalCost
{
    public byte Id { get; set; }
    public int StockHeaderId { get; set; }
    public byte CurrencyId { get; set; }
    public byte AdditionalCostSetupId { get; set; }
    public double CurrencyRate { get; set; }
    public double FxAmount { get; set; }
    public double NetAmount { get; set; }
    public int? PartnerId { get; set; }
    public bool IsSupplierLinked { get; set; }

    public Partner Partner { get; set; }
    public AdditionalCostsSetup AdditionalCostSetup { get; set; }
    public Currency Currency { get; set; }
}
