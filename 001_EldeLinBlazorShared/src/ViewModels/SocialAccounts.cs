/*
 * Holds only an Id, which is kept as a string.
 */
namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SocialAccounts
    {
        public string Id { get; set; }
    }
}
