/*
 * A level lookup entry: a byte id with its native and foreign names.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class LevelLookUpView
    {
        public byte Id { get; set; }
        public string LevelForignName { get; set; }
        public string LevelName { get; set; }
    }
}
