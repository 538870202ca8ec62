/*
 * An asset category within a category tree: code, name, level, optional parent, whether it is a
 * group, whether it depreciates and over what useful life, its purchase and sales tax ids and its
 * properties.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AssetCategoryView
    {
        /// <summary>
        /// This list has no initializer, so it stays null until something sets it.
        /// </summary>
        public List<AssetCategoryPropertyVM> AssetCategoryProperties { get; set; }
        public string CategoryCode { get; set; }
        public byte? CategoryLevel { get; set; }
        public string CategoryName { get; set; }
        public bool Depreciable { get; set; }
        public bool IsGroup { get; set; }
        public byte? PurchaseTaxId { get; set; }
        public byte? SalesTaxId { get; set; }
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public byte UsefulLife { get; set; }
    }
}
