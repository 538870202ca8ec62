namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    /// <summary>
    /// One policy of a POS profile, with its name for the screen and whether the profile applies it.
    /// </summary>
    public class PosProfilePolicyView
    {
        public PosProfilePolicyView Clone() => (PosProfilePolicyView)MemberwiseClone();
        public short PosProfileId { get; set; }
        public short PolicyId { get; set; }
        public string PolicyName { get; set; }
        public string ForeignPolicyName { get; set; }
        public bool IsActive { get; set; }
    }
}
