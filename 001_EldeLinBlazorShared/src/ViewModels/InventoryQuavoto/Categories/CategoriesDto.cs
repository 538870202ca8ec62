/*
 * A category's full record: code, names, level, parent, pricing method and stock movement ids,
 * turnover ratio, and its image as a path, a Base64 string and a NewImage field.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories
{
    public class CategoriesDto
    {
        public string BundleCategory { get; set; }
        public string CategoryCode { get; set; }
        public int? CategoryLevel { get; set; }
        public string CategoryName { get; set; }
        public string ForeignCategoryName { get; set; }
        public string ImagePath { get; set; }
        public double TurnoverRatio { get; set; }
        public int Id { get; set; }
        public string ImageBase64 { get; set; }
        public string NewImage { get; set; }
        /// <summary>
        /// ParentId is a plain int here, so a missing parent reads as 0, while CategoryHierarchy
        /// and SearchCategories use int?.
        /// </summary>
        public int ParentId { get; set; }
        public string ParentName { get; set; }
        public int PricingMethodId { get; set; }
        public int StockMovementTypeId { get; set; }
    }
}
