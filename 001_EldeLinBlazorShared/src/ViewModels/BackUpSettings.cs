namespace EldeLin.Blazor.Shared.ViewModels
{
    public class BackUpSettings
    {
        public string DbUser { get; set; }
        public string Password { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// A copy to restore when an edit is discarded.
        /// </summary>
        /// </summary>
        public BackUpSettings Clone() => (BackUpSettings)MemberwiseClone();
    }
}
