/*
 * Names a route for one company, with an optional stop count and an AllowAddition flag.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class CustomRoute
{
    public byte Id { get; set; }
    public string RouteName { get; set; }
    public byte? StopsNo { get; set; }
    public byte CompanyId { get; set; }
    public bool AllowAddition { get; set; }
}
