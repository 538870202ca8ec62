namespace EldeLin.Blazor.Shared
{
    /// <summary>
    /// The client's settings, read from the "ApplicationSettings" section of its appsettings.json.
    /// </summary>
    public class ApplicationSettings
    {
        /// <summary>Absolute address of the API, ending with "/".</summary>
        public string BaseAddress { get; set; }
    }
}
