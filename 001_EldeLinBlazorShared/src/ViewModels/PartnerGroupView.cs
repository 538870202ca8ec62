namespace EldeLin.Blazor.Shared.ViewModels
{
    public class PartnerGroupView
    {
        public int Id { get; set; }
        public string PartnerGroupName { get; set; }
    }
}
