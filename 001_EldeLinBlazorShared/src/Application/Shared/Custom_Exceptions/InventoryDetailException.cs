namespace EldeLin.Application.Shared.Custom_Exceptions
{
    /// <summary>
    /// A problem with one line of an inventory document; Column names the field at fault.
    /// </summary>
    public class InventoryDetailException : Exception
    {
        public string Column { get; }

        public InventoryDetailException(string message, string fieldName = "") : base(message)
        {
            Column = fieldName;
        }
    }
}
