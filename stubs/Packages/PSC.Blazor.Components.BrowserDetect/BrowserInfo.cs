// Stand-in for PSC.Blazor.Components.BrowserDetect's BrowserInfo: the browser and operating system a user agent names.
using System.Text.RegularExpressions;

namespace PSC.Blazor.Components.BrowserDetect
{
    public class BrowserInfo
    {
        public string BrowserName { get; set; }
        public string BrowserVersion { get; set; }
        public string OSName { get; set; }
        public string OSVersion { get; set; }

        // Most specific first: Edge and Opera also name Chrome, and Chrome also names Safari.
        private static readonly (string Name, Regex Pattern)[] Browsers =
        {
            ("Edge", new Regex(@"Edg(?:e|A|iOS)?/([\d.]+)")),
            ("Opera", new Regex(@"(?:OPR|Opera)/([\d.]+)")),
            ("Samsung Internet", new Regex(@"SamsungBrowser/([\d.]+)")),
            ("Firefox", new Regex(@"(?:Firefox|FxiOS)/([\d.]+)")),
            ("Chrome", new Regex(@"(?:Chrome|CriOS)/([\d.]+)")),
            ("Safari", new Regex(@"Version/([\d.]+).*Safari/")),
            ("Internet Explorer", new Regex(@"(?:MSIE |Trident/.*rv:)([\d.]+)"))
        };

        private static readonly (string Name, Regex Pattern)[] Systems =
        {
            ("Windows Phone", new Regex(@"Windows Phone(?: OS)? ([\d.]+)")),
            ("Windows", new Regex(@"Windows NT ([\d.]+)")),
            ("iOS", new Regex(@"(?:iPhone|iPad|iPod).*? OS ([\d_]+)")),
            ("Mac OS", new Regex(@"Mac OS X ([\d_.]+)")),
            ("Android", new Regex(@"Android ([\d.]+)")),
            ("Chrome OS", new Regex(@"CrOS \S+ ([\d.]+)")),
            ("Linux", new Regex(@"Linux()"))
        };

        /// <summary>Reads the browser and system names and versions from a user agent string; unknown parts stay empty.</summary>
        public static BrowserInfo Parse(string userAgent)
        {
            userAgent ??= string.Empty;
            var info = new BrowserInfo
            {
                BrowserName = string.Empty,
                BrowserVersion = string.Empty,
                OSName = string.Empty,
                OSVersion = string.Empty
            };
            foreach (var (name, pattern) in Browsers)
            {
                var match = pattern.Match(userAgent);
                if (match.Success)
                {
                    info.BrowserName = name;
                    info.BrowserVersion = match.Groups[1].Value;
                    break;
                }
            }
            foreach (var (name, pattern) in Systems)
            {
                var match = pattern.Match(userAgent);
                if (match.Success)
                {
                    info.OSName = name;
                    info.OSVersion = match.Groups[1].Value.Replace('_', '.');
                    break;
                }
            }
            return info;
        }
    }
}
