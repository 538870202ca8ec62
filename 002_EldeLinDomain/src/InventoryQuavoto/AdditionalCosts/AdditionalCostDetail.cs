/*
 * One cost line of an additional-cost document. It points to its header by AdditionalCostHeaderId
 * and carries a currency with its rate, an optional foreign amount, a net amount and an optional
 * amount paid. It may also link to a cost setup and a partner.
 */
using EldeLin.Domain.AccountingQuavoto.Setup;
using EldeLin.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace EldeLin.Domain.InventoryQuavoto.AdditionalCosts
{
    public class AdditionalCostDetail
    {
        public int Id { get; set; }
        public int AdditionalCostHeaderId { get; set; }
        public byte CurrencyId { get; set; }
        public double CurrencyRate { get; set; }
        public double? FxAmount { get; set; }
        public double NetAmount { get; set; }

        public virtual Currency Currency { get; set; }
        public virtual AdditionalCostsSetup AdditionalCostSetup { get; set; }
        public Partner Partner { get; set; }
        public virtual AdditionalCostHeader AdditionalCostHeader { get; set; }
        public byte? AdditionalCostSetupId { get; set; }
        public int? PartnerId { get; set; }

        public double? AmountPaid { get; set; }
    }
}
