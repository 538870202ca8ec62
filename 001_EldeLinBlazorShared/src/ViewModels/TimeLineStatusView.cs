/*
 * A timeline status by id, with its name and foreign name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TimeLineStatusView
    {
        public string ForeignTimelineName { get; set; }
        public int Id { get; set; }
        public string TimeLineName { get; set; }
    }
}
