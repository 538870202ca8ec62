/*
 * Ties one user to one stock document and lists the categories chosen for it through
 * PdtSettingCategory rows.
 */
using System.Collections.Generic;

namespace EldeLin.Domain.InventoryQuavoto.Transactions
{
    public class PdtSetting
    {
        public int Id { get; set; }
        public int StockHeaderId { get; set; }
        public int UserId { get; set; }
        public virtual StockHeader StockHeader { get; set; }
        public virtual ICollection<PdtSettingCategory> PdtSettingCategories { get; set; }
    }
}
