/*
 * Company details: name, foreign name, address, TRN, a byte id and decimal places.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class CompanyInfoView
    {
        public string CompanyAddress { get; set; }
        public string CompanyName { get; set; }
        public int DecimalPlaces { get; set; }
        public string ForeignCompanyName { get; set; }
        public byte Id { get; set; }
        public string TRN { get; set; }
    }
}
