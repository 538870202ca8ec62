/*
 * Names an agent level by byte Id with a foreign name, and lists its agents in a set the
 * constructor creates empty.
 */
namespace EldeLin.Domain.SeenCRM.SupportTicket;
public class LevelLookUp
{
    public LevelLookUp()
    {
        SupportAgents = new HashSet<SupportAgent>();
    }

    public byte Id { get; set; }
    public string? LevelName { get; set; }
    public string? LevelForignName { get; set; }

    public virtual ICollection<SupportAgent> SupportAgents { get; set; }
}
