using System.Resources;
using EldeLin.Blazor.Shared.Resources;

namespace EldeLin.Blazor.Shared
{
    /// <summary>
    /// Gives the Syncfusion components their texts (toolbar items, pager, empty grid, ...) from the SfResources
    /// resources, in the current UI culture. Registered once for the whole application, so it keeps no state.
    /// </summary>
    public class SyncfusionLocalizer : ISyncfusionStringLocalizer
    {
        public ResourceManager ResourceManager => SfResources.ResourceManager;

        public string GetText(string key)
        {
            return ResourceManager.GetString(key, SfResources.Culture);
        }
    }
}
