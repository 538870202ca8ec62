namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// Where a voucher's lines come from (DocumentBranchId): 1 entered in accounting, 5 entered in
    /// fixed assets; the other branches are brought from inventory documents (stock, assets,
    /// additional costs).
    /// </summary>
    public static class DocumentBranchTypes
    {
        public static bool IsNative(int? DocumentBranchId)
        {
            return DocumentBranchId is null or 1 or 5;
        }
    }
}
