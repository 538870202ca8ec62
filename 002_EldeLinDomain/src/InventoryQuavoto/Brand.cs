/*
 * Holds a product brand with a name in two languages, a code, an optional active flag, the ids of
 * the creating and last-updating users, both timestamps, and an image string that defaults to
 * empty.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class Brand
{
    public int Id { get; set; }
    public string? BrandName { get; set; }
    public string? BrandArabicName { get; set; }
    public string? BrandCode { get; set; }
    public bool? IsActive { get; set; }
    public int? UserCreated { get; set; }
    public int? UserLastUpdated { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateLastUpdated { get; set; }
    public string Image { get; set; } = string.Empty;
}
