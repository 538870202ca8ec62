namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// One choice within a back-up frequency, such as a weekday.
    /// </summary>
    public class FrequencyOption
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
