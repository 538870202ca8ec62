namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// Holds only the user id of a CRM agent session.
    /// </summary>
    public class CrmAgentSessionView
    {
        public int UserId { get; set; }
    }
}
