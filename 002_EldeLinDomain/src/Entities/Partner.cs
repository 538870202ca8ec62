/*
 * Holds a partner's id and name with its currency id and name, a rate and decimal places.
 */
namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// Business partner: customer or supplier.
    /// </summary>
    public class Partner
    {
        public int Id { get; set; }
        public string PartnerName { get; set; }
        public byte CurrencyId { get; set; }
        public string CurrencyName { get; set; }
        /// <summary>
        /// Null when no rate is given.
        /// </summary>
        public decimal? CurrencyRate { get; set; }
        public byte DecimalPlaces { get; set; }
    }
}
