namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>A kind of bank account, named in both languages (the list shows BankAccType or BankAccType2).</summary>
    public class BankAccountsTypeDto
    {
        public byte Id { get; set; }
        public string BankAccType { get; set; }
        public string BankAccType2 { get; set; }
    }
}
