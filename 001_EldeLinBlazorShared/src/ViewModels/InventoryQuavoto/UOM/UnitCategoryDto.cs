/*
 * Lookup shapes for unit categories, units of measure and unit types. A unit refers to its
 * category and its type by id, and also carries their names for display. Ratio and rounding
 * precision both default to 1.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;

public class UnitCategoryDto
{
    public byte Id { get; set; }
    public string CategoryName { get; set; } = string.Empty;
}

public class UnitOfMeasureDto
{
    public byte Id { get; set; }
    public string UnitName { get; set; } = string.Empty;
    public string UnitCode { get; set; } = string.Empty;
    public byte UnitTypeId { get; set; }
    public decimal UnitRatio { get; set; } = 1;
    public decimal UnitRoundingPrecision { get; set; } = 1;
    /// <summary>
    /// An int here, while UnitCategoryDto.Id is a byte.
    /// </summary>
    public int UnitCategoryId { get; set; }
    public bool HasProducts { get; set; } 
    public bool AllowChanging { get; set; } 
    public string UnitCategoryName { get; set; } = string.Empty;
    public string UnitTypeName { get; set; } = string.Empty;
    public string UnitTypeForeignName { get; set; } = string.Empty;
}

public class UnitTypeDto
{ 
    public byte Id { get; set; }
    public string TypeName { get; set; } = string.Empty;
    public string? ForeignTypeName { get; set; } 
}
