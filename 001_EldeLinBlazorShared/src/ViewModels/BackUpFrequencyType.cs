/*
 * Holds a backup frequency type with its name and its options, which start as an empty list.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class BackUpFrequencyType
    {
        public byte Id { get; set; }
        public List<FrequencyOption> Options { get; set; } = new();
        public string TypeName { get; set; }
    }
}
