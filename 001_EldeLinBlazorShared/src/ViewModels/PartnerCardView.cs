namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// What a partner card shows: name, code, phone, mobile and email.
    /// </summary>
    public class PartnerCardView
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
    }
}
