/*
 * Pairs a level name with its sort order.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class LevelMapping
    {
        public string Level { get; set; }
        public int Order { get; set; }
    }
}
