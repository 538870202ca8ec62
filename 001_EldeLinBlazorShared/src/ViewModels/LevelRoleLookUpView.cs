/*
 * A level role lookup entry: a byte id with its native and foreign names.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class LevelRoleLookUpView
    {
        public byte Id { get; set; }
        public string LevelroleForeignName { get; set; }
        public string LevelRoleName { get; set; }
    }
}
