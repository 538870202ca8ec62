namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// A line (or column) of the statement of changes in equity template, with its accounts and
    /// the document types whose entries it sums.
    /// </summary>
    public class EquityStatement
    {
        public short Id { get; set; }
        public string EquityDescription { get; set; }
        public string EquityDescriptionForeign { get; set; }
        public byte? EquityLineTypeId { get; set; }
        public string LineTypeDescription { get; set; }
        public bool IsHeader { get; set; }
        public bool IsColumn { get; set; }
        public List<EquityStatementAccount> EquityStatementAccounts { get; set; } = new List<EquityStatementAccount>();
        public List<EquityStatmentDocType> EquityStatmentDocTypes { get; set; } = new List<EquityStatmentDocType>();
    }

    public class EquityStatementAccount
    {
        public int AccountId { get; set; }
        public string AccountName { get; set; }
    }

    public class EquityStatmentDocType
    {
        public byte DocumentTypeId { get; set; }
        public string DocumentName { get; set; }
    }

    public class EquityLineType
    {
        public byte Id { get; set; }
        public string LineTypeDescription { get; set; }
    }

    /// <summary>A document type as the equity template lists it to pick from.</summary>
    public class DocumentCombo
    {
        public byte Id { get; set; }
        public string DocumentName { get; set; }
    }
}
