namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A company a user may work in: whether it is the user's main company, and the user's
    /// locations in it.
    /// </summary>
    public class UserCompanyView
    {
        public int UserId { get; set; }
        public byte CompanyId { get; set; }
        public string CompanyName { get; set; }
        public bool MainCompany { get; set; }
        public List<UserLocationAccessView> locations { get; set; } = new();
    }
}
