/*
 * Settings rows that link a stock document and a user to product categories, each of which may
 * include its subcategories.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

public class PdtSettingView
{
    public int Id { get; set; }
    public int StockHeaderId { get; set; }
    public int UserId { get; set; }
    /// <summary>
    /// Has no initializer, so it stays null until assigned.
    /// </summary>
    public List<PdtSettingCategoryView> PdtSettingCategories { get; set; }
}
public class PdtSettingCategoryView
{
    public int Id { get; set; }
    public Guid TempKey { get; set; } = Guid.NewGuid();
    public int PdtSettingId { get; set; }
    public int CategoryId { get; set; }
    public string CategoryName { get; set; } = string.Empty;
    public bool IncludeSubCategories { get; set; }
}
