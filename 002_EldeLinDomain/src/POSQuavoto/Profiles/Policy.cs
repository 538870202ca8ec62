/*
 * Names a policy and links it to profiles through PosProfilePolicy rows, a set the constructor
 * creates empty so a new policy never holds null there.
 */
namespace EldeLin.Domain.POSQuavoto.Profiles;
public class Policy
{
    public Policy()
    {
        PosProfilePolicies = new HashSet<PosProfilePolicy>();
    }
    public short Id { get; set; }
    public string? PolicyName { get; set; }
    public string? ForeignPolicyName { get; set; }
    public virtual ICollection<PosProfilePolicy> PosProfilePolicies { get; set; }
}
