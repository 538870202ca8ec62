/*
 * Holds one POS keyboard shortcut: a command, a key, an optional action, and flags for the Ctrl,
 * Alt and Shift modifiers.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{

    using System.ComponentModel.DataAnnotations;
    public class PosShortcutsView
    {
        public byte Id { get; set; }

        public string CommandName { get; set; }

        public string KeyboardKey { get; set; } = string.Empty;

        public bool CtrlPressed { get; set; }

        public string? Action { get; set; }

        public bool AltPressed { get; set; }

        public bool ShiftPressed { get; set; }
    }
}
