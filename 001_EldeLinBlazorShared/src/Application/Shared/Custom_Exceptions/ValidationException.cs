namespace EldeLin.Application.Shared.Custom_Exceptions
{
    /// <summary>
    /// Input that fails a rule; FieldName names the field and the message is the given parts
    /// joined in order. Messages keeps the parts, so a screen can translate each one.
    /// </summary>
    public class ValidationException : Exception
    {
        public string FieldName { get; }

        public IReadOnlyList<string> Messages { get; }

        public ValidationException(string fieldName, params string[] messageParts) : base(string.Concat(messageParts))
        {
            FieldName = fieldName;
            Messages = messageParts;
        }
    }
}
