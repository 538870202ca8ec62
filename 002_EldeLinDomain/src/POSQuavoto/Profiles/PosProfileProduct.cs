/*
 * Marks a product type name active or inactive for a profile; the row has no Id of its own.
 */
namespace EldeLin.Domain.POSQuavoto.Profiles;
public class PosProfileProduct
{
    public short PosProfileId { get; set; }
    public string? ProductTypeName { get; set; }
    public bool IsActive { get; set; }
    public virtual PosProfile? PosProfile { get; set; }
}
