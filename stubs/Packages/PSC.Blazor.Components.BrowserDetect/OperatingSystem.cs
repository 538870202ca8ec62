// Stand-in for PSC.Blazor.Components.BrowserDetect's OperatingSystem, as the code calls it: where the app runs.
namespace PSC.Blazor.Components.BrowserDetect
{
    public static class OperatingSystem
    {
        /// <summary>True when the app runs in the browser (WebAssembly); handed on to .NET's own check.</summary>
        public static bool IsBrowser() => System.OperatingSystem.IsBrowser();
    }
}
