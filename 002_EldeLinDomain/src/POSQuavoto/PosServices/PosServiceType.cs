/*
 * Names a service type, with a foreign-language name, under an integer Id.
 */
namespace EldeLin.Domain.POSQuavoto.PosServices;

public class PosServiceType
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? ForeignName { get; set; }
}
