/*
 * How many of one denomination make up a POS profile's opening balance, with that denomination's
 * value and unit.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosOpeningBalanceByDenominationView
    {
        public int Count { get; set; }
        public string DenominationUnit { get; set; }
        public double DenominationValue { get; set; }
        public int Id { get; set; }
        public byte PosCurrencyDenominationsId { get; set; }
        public short PosProfileId { get; set; }
    }
}
