/*
 * Links a partner to one currency by their ids.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class PartnerCurrencyDto
    {
        public byte CurrencyId { get; set; }
        public int PartnerId { get; set; }
    }
}
