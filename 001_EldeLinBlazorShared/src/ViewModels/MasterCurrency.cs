/*
 * A currency reduced to its byte id and name.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class MasterCurrency
    {
        public byte Id { get; set; }
        public string Name { get; set; }
    }
}
