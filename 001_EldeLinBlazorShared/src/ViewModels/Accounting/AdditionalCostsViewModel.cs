/*
 * An additional cost line that names a cost and the debit and credit accounts it posts to, each
 * given by id, code and name, plus the SameSupplier flag.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AdditionalCostsViewModel
    {
        public byte Id { get; set; }
        /// <summary>
        /// Each new instance gets its own Guid, so a row has a distinct key even while Id is still
        /// zero.
        /// </summary>
        public Guid TempKey { get; set; } = Guid.NewGuid();
        public string CostsName { get; set; }
        public int CreditAccount { get; set; }
        public string CreditAccountCode { get; set; }
        public string CreditAccountName { get; set; }
        public int DebitAccount { get; set; }
        public string DebitAccountCode { get; set; }
        public string DebitAccountName { get; set; }
        public bool SameSupplier { get; set; }
    }
}
