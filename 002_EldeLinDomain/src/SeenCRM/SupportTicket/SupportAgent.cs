/*
 * Describes a support agent: a user id, copied name and email, level and level role ids, a
 * disabled flag and a tenant name, with links to ratings, user details and the user's companies.
 */
using EldeLin.Domain.Entities;
using EldeLin.Domain.SeenCRM.Entities;

namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class SupportAgent
{
    public SupportAgent()
    {
        // Ratings start as an empty set, while UserCompanies is nullable and left unset, so only
        // the latter needs a null check on a new agent.
        SupportAgentRatings = new HashSet<SupportAgentRating>();
    }
    public int Id { get; set; }
    public int UserId { get; set; }
    public string? UserName { get; set; }
    public string? UserEmail { get; set; }
    public byte LevelId { get; set; }
    public byte LevelRoleId { get; set; }
    public bool IsDisabled { get; set; }
    public string? TenantName { get; set; }

    public virtual LevelLookUp? Level { get; set; }
    public virtual LevelRoleLookUp? LevelRole { get; set; }
    public virtual ICollection<SupportAgentRating> SupportAgentRatings { get; set; }
    public virtual ApplicationUserView? UserInfo { get; set; }
    public virtual ICollection<UserCompanyView>? UserCompanies { get; set; }
}
