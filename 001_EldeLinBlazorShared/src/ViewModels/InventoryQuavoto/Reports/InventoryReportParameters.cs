/*
 * Holds every filter and option of the inventory reports in one object. Most filters come in
 * pairs, a list of ids and a list of display strings for the same choice. All lists start empty,
 * so a fresh instance sends empty lists rather than null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    /// <summary>
    /// The filter of the inventory reports, sent as the report route's body: the period, the
    /// locations, products, suppliers, tags and categories chosen, and how the rows are grouped.
    /// </summary>
    public class InventoryReportParameters
    {
        /// <summary>
        /// DateFrom and DateTo have no default, so unset they read DateTime.MinValue.
        /// </summary>
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        /// <summary>
        /// Defaults to the date the instance is created, with no time part.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Today;
        public short? LocationId { get; set; }
        public List<short> LocationsId { get; set; } = new List<short>();
        /// <summary>
        /// Each Display list sits beside its id list; nothing here keeps the two in step, so both
        /// must be updated together.
        /// </summary>
        public List<string> LocationsIdDisplay { get; set; } = new List<string>();
        public List<int> ProductsId { get; set; } = new List<int>();
        public List<string> ProductsIdDisplay { get; set; } = new List<string>();
        public string SKU { get; set; }
        public int? SupplierId { get; set; }
        public List<int> SuppliersId { get; set; } = new List<int>();
        public List<string> SuppliersIdDisplay { get; set; } = new List<string>();
        public List<int> TagsId { get; set; } = new List<int>();
        public List<string> TagsIdDisplay { get; set; } = new List<string>();
        /// <summary>
        /// CategoryId and ParentCategoryId are plain ints, so an unset value reads 0;
        /// SeveralCategories sits beside the CategoriesId list.
        /// </summary>
        public int CategoryId { get; set; }
        public string CategoryDisplay { get; set; }
        public List<string> CategoriesIdDisplay { get; set; } = new List<string>();
        public int ParentCategoryId { get; set; }
        public bool SeveralCategories { get; set; }
        public List<int> CategoriesId { get; set; } = new List<int>();
        public List<byte> StatusId { get; set; } = new List<byte>();
        public List<string> grnId { get; set; } = new List<string>();
        public byte DocumentType { get; set; }
        /// <summary>
        /// GroupBy, View, ReportType, ViewReport, Unit, CostCalculation, FilterByMovement and
        /// Operator are byte codes that this class does not interpret.
        /// </summary>
        public byte GroupBy { get; set; }
        public byte View { get; set; }
        public byte ReportType { get; set; }
        public byte ViewReport { get; set; }
        public byte Unit { get; set; }
        public byte CostCalculation { get; set; }
        public byte FilterByMovement { get; set; }
        public int Period { get; set; }
        public byte Operator { get; set; }
        /// <summary>
        /// Qty is nullable, so a quantity filter can be left unset beside Operator.
        /// </summary>
        public int? Qty { get; set; }
        public bool IsDescending { get; set; }
        public bool ShowZeroStock { get; set; }
    }
}
