/*
 * Pairs an asset property's id with its name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Assets
{
    public class AssetPropertyVm
    {
        public int Id { get; set; }
        public string PropertyName { get; set; }
    }
}
