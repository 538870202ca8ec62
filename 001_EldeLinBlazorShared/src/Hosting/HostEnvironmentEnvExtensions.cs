
using Microsoft.Extensions.Hosting;

namespace EldeLin.Blazor.Shared.Hosting;

/// <summary>
/// Names of the custom hosting environments.
/// </summary>
public static class EnvironmentNames
{
    public static string LocalDocker => "LocalDocker";
    public static string AzureDev => "AzureDev";
    public static string AzureProd => "AzureProd";
}
/// <summary>
/// These checks compare against the names in EnvironmentNames. IsEnvironment ignores case.
/// </summary>
public static class HostEnvironmentExtensions
{
    /// <summary>
    /// Checks if the current hosting environment name is LocalDocker.
    /// </summary>
    /// <param name="hostEnvironment">
    /// An instance of <see cref="IHostEnvironment"/>.
    /// </param>
    /// <returns>
    /// True if the environment name is <see cref="EnvironmentNames.LocalDocker"/>, otherwise false.
    /// </returns>
    public static bool IsLocalDocker(this IHostEnvironment hostEnvironment)
    {
        // A null environment yields false instead of throwing. This applies the same way to all
        // three checks.
        if (hostEnvironment == null)
        {
            return false;
        }

        return hostEnvironment.IsEnvironment(EnvironmentNames.LocalDocker);
    }
    /// <summary>
    /// Checks if the current hosting environment name is AzureDev.
    /// </summary>
    /// <param name="hostEnvironment">
    /// An instance of <see cref="IHostEnvironment"/>.
    /// </param>
    /// <returns>
    /// True if the environment name is <see cref="EnvironmentNames.AzureDev"/>, otherwise false.
    /// </returns>
    public static bool IsAzureDev(this IHostEnvironment hostEnvironment)
    {
        if (hostEnvironment == null)
        {
            return false;
        }

        return hostEnvironment.IsEnvironment(EnvironmentNames.AzureDev);
    }
    /// <summary>
    /// Checks if the current hosting environment name is AzureProd.
    /// </summary>
    /// <param name="hostEnvironment">
    /// An instance of <see cref="IHostEnvironment"/>.
    /// </param>
    /// <returns>
    /// True if the environment name is <see cref="EnvironmentNames.AzureProd"/>, otherwise false.
    /// </returns>
    public static bool IsAzureProd(this IHostEnvironment hostEnvironment)
    {
        if (hostEnvironment == null)
        {
            return false;
        }

        return hostEnvironment.IsEnvironment(EnvironmentNames.AzureProd);
    }
}
