/*
 * Row shapes for importing product lines into grids, one class per kind of document. Every
 * quantity, cost, price, discount and FOC field is a string, so rows hold text as read and any
 * number parsing happens outside these classes. Non-nullable fields start as empty strings, and
 * nullable ones start as null.
 */
namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

public class ImportOpeningBalanceVM
{
    public int Id { get; set; }
    public string ProductCode { get; set; } = string.Empty;
    public string? ProductName { get; set; }
    public string? Packing { get; set; }
    public string Qty { get; set; } = string.Empty;
    public string Cost { get; set; } = string.Empty;
}

public class ImportSupplyReleaseOrderVM
{
    public int Id { get; set; }
    public string ProductCode { get; set; } = string.Empty;
    public string? ProductName { get; set; }
    public string? Packing { get; set; }
    public string Qty { get; set; } = string.Empty;
}
public class ImportGridStockViewModel
{
    public int Id { get; set; }
    public string ProductCode { get; set; } = string.Empty;
    public string? ProductName { get; set; }
    public string? Packing { get; set; }
    /// <summary>
    /// Outgoing and returned quantities may be null, while the received quantity is non-nullable.
    /// </summary>
    public string? OutgoingQty { get; set; }
    public string RecievedQty { get; set; } = string.Empty;
    public string? ReturnedQty { get; set; }
    public string Price { get; set; } = string.Empty;
    public string? Discount { get; set; }
    public string? FOC { get; set; }
    public string? ExactQty { get; set; }
}
public class ImportAdjustVM
{
    public int Id { get; set; }
    public string ProductCode { get; set; } = string.Empty;
    public string? ProductName { get; set; }
    public string? Packing { get; set; }
    /// <summary>
    /// The difference, the physical quantity and the cost are all non-nullable strings.
    /// </summary>
    public string QtyDifference { get; set; } = string.Empty;
    public string PhysicalQty { get; set; } = string.Empty;
    public string Cost { get; set; } = string.Empty;
}
public class ImportPOVM
{
    public int Id { get; set; }
    public string ProductCode { get; set; } = string.Empty;
    public string? ProductName { get; set; }
    public string? Packing { get; set; }
    public string Qty { get; set; } = string.Empty;
    /// <summary>
    /// Unlike the stock import, price here is nullable; only ProductCode and Qty are non-nullable.
    /// </summary>
    public string? Price { get; set; }
    public string? FOC { get; set; }
    public string? ExactQty { get; set; }
    public string? Discount { get; set; }
}
public class ImportPricingEntryVM
{
    public int Id { get; set; }
    public string ProductCode { get; set; } = string.Empty;
    public string? ProductName { get; set; }
    public string? Packing { get; set; }
    public string Price { get; set; } = string.Empty;
}
public class ImportTransferVM
{
    public int Id { get; set; }
    public string ProductCode { get; set; } = string.Empty;
    public string? ProductName { get; set; }
    public string? Packing { get; set; }
    /// <summary>
    /// Transfer rows carry a quantity but have no price or cost column.
    /// </summary>
    public string Qty { get; set; } = string.Empty;
    public string? ExactQty { get; set; }
}
