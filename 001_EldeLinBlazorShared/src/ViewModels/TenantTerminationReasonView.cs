/*
 * A reason a tenant may be terminated for, with two texts.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TenantTerminationReasonView
    {
        public int Id { get; set; }
        public string TerminationReason { get; set; }
        public string TerminationReasonAr { get; set; }
    }
}
