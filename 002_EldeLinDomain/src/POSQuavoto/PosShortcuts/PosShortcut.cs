/*
 * Maps a keyboard key plus Ctrl, Alt and Shift flags to a command name and action string; the byte
 * Id allows at most 256 entries.
 */
namespace EldeLin.Domain.POSQuavoto.PosShortcuts;
public class PosShortcut
{
    public byte Id { get; set; }
    public string? CommandName { get; set; }
    public bool CtrlPressed { get; set; }
    public bool AltPressed { get; set; }
    public bool ShiftPressed { get; set; }
    public string? KeyboardKey { get; set; }
    public string? Action { get; set; }
}
