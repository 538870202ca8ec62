namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// Fixed ids the accounting screens look up: the dictionary of words the voucher screens share.
    /// </summary>
    public enum Keyword
    {
        MainLangDictionaryId = 222
    }
}
