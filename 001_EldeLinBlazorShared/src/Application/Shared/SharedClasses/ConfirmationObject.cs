namespace EldeLin.Application.Shared.SharedClasses
{
    /// <summary>
    /// Server answer to a change that may need the user's confirmation: the level reached, the
    /// message to show and the object as it would be after the change.
    /// </summary>
    public class ConfirmationObject<T>
    {
        public int ConfirmationLevel { get; set; }
        public string ConfirmationMessage { get; set; }
        public T ObjectToUpdate { get; set; }
    }
}
