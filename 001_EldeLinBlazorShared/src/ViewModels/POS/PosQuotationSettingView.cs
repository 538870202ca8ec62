/*
 * Holds the company details printed on quotations: names, address, registration numbers, default
 * comments, header colour and contact.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class PosQuotationSettingView
    {
        public int Id { get; set; }
        public byte CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string CompanyForeignName { get; set; }
        public string Address { get; set; }
        public string Brn { get; set; }
        public string Trn { get; set; }
        public string DefaultComments { get; set; }
        public bool PrintForeignName { get; set; }
        public string HeaderColour { get; set; } = string.Empty;
        public string Contact { get; set; } = string.Empty;

        /// <summary>
        /// Memberwise copy; all members are values or strings, so the copy is independent of the
        /// original.
        /// </summary>
        public PosQuotationSettingView Clone()
        {
            return (PosQuotationSettingView)MemberwiseClone();
        }
    }
}
