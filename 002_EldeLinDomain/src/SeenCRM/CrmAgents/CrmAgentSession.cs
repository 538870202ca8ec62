/*
 * Pairs a user id with a connection string and connection room for an agent's session.
 */
namespace EldeLin.Domain.SeenCRM.CrmAgents;
public class CrmAgentSession
{
    public int UserId { get; set; }
    public string? ConnectionString { get; set; }
    public string? ConnectionRoom { get; set; }
}
