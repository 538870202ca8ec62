/*
 * Joins a profile to a policy by the pair of short ids, with IsActive switching that policy on or
 * off for that profile; the row has no Id of its own.
 */
namespace EldeLin.Domain.POSQuavoto.Profiles;
public class PosProfilePolicy
{
    public short PosProfileId { get; set; }
    public short PolicyId { get; set; }
    public bool IsActive { get; set; }
    public virtual Policy? Policy { get; set; }
    public virtual PosProfile? PosProfile { get; set; }
}
