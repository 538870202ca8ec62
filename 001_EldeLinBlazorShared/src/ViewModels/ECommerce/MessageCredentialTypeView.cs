/*
 * Pairs a message credential type's id with its name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce
{
    public class MessageCredentialTypeView
    {
        public int Id { get; set; }
        public string TypeName { get; set; }
    }
}
