namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// One row of a chart of accounts template read from a spreadsheet: the account, its type and
    /// its level in the tree (as written in the sheet, ordered later by the user).
    /// </summary>
    public class AccountChartTemplateExcel
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        public string TypeName { get; set; }
        public string Level { get; set; }
    }
}
