/*
 * Names an agent level role by byte Id with a foreign name, and lists its agents in a set the
 * constructor creates empty.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;

public class LevelRoleLookUp
{
    public LevelRoleLookUp()
    {
        SupportAgents = new HashSet<SupportAgent>();
    }

    public byte Id { get; set; }
    public string? LevelRoleName { get; set; }
    public string? LevelroleForeignName { get; set; }

    public virtual ICollection<SupportAgent> SupportAgents { get; set; }
}
