// Stand-in for the Syncfusion package (Syncfusion.Blazor): the texts the components show come through this.
using System.Resources;

namespace Syncfusion.Blazor
{
    public interface ISyncfusionStringLocalizer
    {
        /// <summary>The text stored under key, or null when there is none.</summary>
        string GetText(string key);

        ResourceManager ResourceManager { get; }
    }

    /// <summary>Looks a component's text up through the registered localizer, falling back to the given text.</summary>
    public static class LocalizerExtensions
    {
        public static string Text(this ISyncfusionStringLocalizer localizer, string key, string fallback)
        {
            string text = null;
            try
            {
                text = localizer?.GetText(key);
            }
            catch (MissingManifestResourceException)
            {
            }
            return string.IsNullOrEmpty(text) ? fallback : text;
        }
    }
}
