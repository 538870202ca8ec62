// Stand-in for the Syncfusion package: input enums and event arguments.
namespace Syncfusion.Blazor.Inputs
{
    public enum FloatLabelType { Never, Always, Auto }

    public enum InputType { Text, Password, Email, Tel, Number, Url, Search, Date, Hidden }

    public enum AutoComplete { On, Off }

    public enum CharacterCasing { Normal, Upper, Lower }

    /// <summary>Raised on each keystroke of a text box.</summary>
    public class InputEventArgs
    {
        public string Value { get; set; }
        public string PreviousValue { get; set; }
        public EventArgs Event { get; set; }
    }

    /// <summary>Raised when a text box's value is committed.</summary>
    public class ChangedEventArgs
    {
        public string Value { get; set; }
        public string PreviousValue { get; set; }
        public bool IsInteracted { get; set; }
        public EventArgs Event { get; set; }
    }

    public class FocusInEventArgs
    {
        public string Value { get; set; }
        public EventArgs Event { get; set; }
    }

    public class FocusOutEventArgs
    {
        public string Value { get; set; }
        public EventArgs Event { get; set; }
    }
}
