namespace EldeLin.Blazor.Shared.ViewModels
{
    public class BackUpSchedule
    {
        public List<string> FrequencyList { get; set; } = new();
        public byte FrequencyTypeId { get; set; }
        public bool IsRunning { get; set; }
        public List<string> TimeList { get; set; } = new();

        /// <summary>
        /// A copy to restore when an edit is discarded; its lists are new lists, so edits to
        /// the original's lists do not reach it.
        /// </summary>
        public BackUpSchedule Clone()
        {
            var copy = (BackUpSchedule)MemberwiseClone();
            copy.FrequencyList = FrequencyList?.ToList();
            copy.TimeList = TimeList?.ToList();
            return copy;
        }
    }
}
