/*
 * One category picked in a PdtSetting, with a flag saying whether its sub-categories are included.
 */
namespace EldeLin.Domain.InventoryQuavoto.Transactions
{
    public class PdtSettingCategory
    {
        public int Id { get; set; }
        public int PdtSettingId { get; set; }
        public int CategoryId { get; set; }
        public bool IncludeSubCategories { get; set; }
        public virtual Category Category { get; set; }
        public virtual PdtSetting PdtSetting { get; set; }
    }
}
