namespace EldeLin.Blazor.Shared.helper
{
    public static class NavigationManagerExtensions
    {
        /// <summary>
        /// The tenant is the first host label when the host has more than two labels:
        /// "tenant1.example.com" gives "tenant1", while "example.com", "localhost" and an IP
        /// address give an empty string.
        /// </summary>
        public static string GetSubdomain(this NavigationManager navigationManager)
        {
            var host = new Uri(navigationManager.BaseUri).Host;
            if (Uri.CheckHostName(host) is UriHostNameType.IPv4 or UriHostNameType.IPv6)
            {
                return string.Empty;
            }
            var labels = host.Split('.');
            return labels.Length > 2 ? labels[0] : string.Empty;
        }

        /// <summary>
        /// The last host label: "tenant1.example.com" gives "com", while "localhost" and an IP
        /// address give an empty string.
        /// </summary>
        public static string GetTLD(this NavigationManager navigationManager)
        {
            var host = new Uri(navigationManager.BaseUri).Host;
            if (Uri.CheckHostName(host) is UriHostNameType.IPv4 or UriHostNameType.IPv6)
            {
                return string.Empty;
            }
            var labels = host.Split('.');
            return labels.Length > 1 ? labels[^1] : string.Empty;
        }
    }
}
