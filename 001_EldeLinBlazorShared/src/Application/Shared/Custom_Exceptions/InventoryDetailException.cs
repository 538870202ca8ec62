namespace EldeLin.Application.Shared.Custom_Exceptions
{
    /// <summary>
    /// A problem with one line of an inventory document; FieldName names the field at fault.
    /// </summary>
    public class InventoryDetailException : Exception
    {
        public string FieldName { get; }

        public InventoryDetailException(string message, string fieldName = "") : base(message)
        {
            FieldName = fieldName;
        }
    }
}
