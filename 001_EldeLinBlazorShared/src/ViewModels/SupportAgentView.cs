namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SupportAgentView
    {
        public bool IsDisabled { get; set; }
        public string LevelForignName { get; set; }
        public byte LevelId { get; set; }
        public string LevelName { get; set; }
        public string LevelroleForeignName { get; set; }
        public byte LevelRoleId { get; set; }
        public string LevelRoleName { get; set; }
        public List<SupportAgentRatingView> SupportAgentRatings { get; set; }
        public string UserEmail { get; set; }
        public int? UserId { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// A copy to restore when an edit is discarded; its lists are new lists, so edits to
        /// the original's lists do not reach it.
        /// </summary>
        public SupportAgentView Clone()
        {
            var copy = (SupportAgentView)MemberwiseClone();
            copy.SupportAgentRatings = SupportAgentRatings?.ToList();
            return copy;
        }
    }
}
