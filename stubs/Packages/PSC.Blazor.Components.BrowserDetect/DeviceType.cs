// Stand-in for PSC.Blazor.Components.BrowserDetect's DeviceType: the kind of device a user agent names.
namespace PSC.Blazor.Components.BrowserDetect
{
    public enum DeviceType
    {
        Unknown,
        Desktop,
        Mobile,
        Tablet
    }
}
