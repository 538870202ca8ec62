/*
 * Defines a company price group with an optional whole-number minimum amount and discount, and
 * optional start and end dates alongside a DateRistricted flag; Locations may be null.
 */
using EldeLin.Domain.Entities;

namespace EldeLin.Domain.InventoryQuavoto;

public class PriceGroup
{
    public int Id { get; set; }
    public string? PriceGroupName { get; set; }
    public byte CompanyId { get; set; }
    public string? Description { get; set; }
    public int? MinAmount { get; set; }
    public int? Discount { get; set; }
    public bool? DateRistricted { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }

    public Company Company { get; set; }
    public List<Location>? Locations { get; set; }
}
