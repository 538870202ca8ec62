/*
 * Holds price group and price list data for the inventory screens, plus a small search filter for
 * price groups.
 */
using System;
using System.Collections.Generic;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
public class PriceGroups
{
    //CRUD \\
    public int Id { get; set; }
    public string PriceGroupName { get; set; }
    public string Description { get; set; }
    public byte CompanyId { get; set; } = 1;
    public string CompanyName { get; set; }
    public int? MinAmount { get; set; }
    public int? Discount { get; set; }
    /// <summary>
    /// Nothing here ties StartDate and EndDate to this flag or checks that one precedes the other.
    /// </summary>
    public bool? DateRistricted { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    /// <summary>
    /// Locations carries full location views while LocationIds holds only ids; the two are separate
    /// properties and nothing here keeps them in sync.
    /// </summary>
    public IEnumerable<LocationsView> Locations { get; set; }
    /// <summary>The ids of the locations that sell at this group's prices.</summary>
    public List<short> LocationIds { get; set; }
}

public class PriceGroupsSearch
{
    public int Id { get; set; }
    public string? PriceGroupName { get; set; }
}

public class PriceListView
{
    //CRUD \\
    public int Id { get; set; }
    public string PriceListName { get; set; }
    public string Description { get; set; }
    public byte CompanyId { get; set; } = 1;
    public int MyProperty { get; set; }
    /// <summary>
    /// A non-nullable double here, unlike the int? MinAmount on PriceGroups.
    /// </summary>
    public double MinAmount { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public bool DateRistricted { get; set; }
    public double? DiscountPercentage { get; set; }
}
