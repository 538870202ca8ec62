/*
 * Links two short stop ids within the custom route named by CustomRoutesId, with an optional
 * final-stop flag.
 */
namespace EldeLin.Domain.InventoryQuavoto;
public class CustomRouteStop
{
    public short Id { get; set; }

    public string Description { get; set; }

    public short FirstStop { get; set; }

    public short SecondStop { get; set; }

    public bool? IsFinalStop { get; set; }

    public byte? CustomRoutesId { get; set; }
}
