/*
 * Holds a messaging credential: its type, key, sender and profile ids, and whether it is enabled.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class MessageCredentialView
    {
        public string ApiKey { get; set; }
        /// <summary>
        /// Every member is a value type or a string, so the shallow copy is fully independent.
        /// </summary>
        public MessageCredentialView Clone() => (MessageCredentialView)MemberwiseClone();
        public int CredentialTypeId { get; set; }
        public bool IsEnabled { get; set; }
        public string SenderId { get; set; }
        public string ProfileId { get; set; }
    }
}
