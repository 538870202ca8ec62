/*
 * Holds a byte Id and a TypeName that starts as empty.
 */
using EldeLin.Domain;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class SocialTypes
    {
        public byte Id { get; set; }
        public string TypeName { get; set; } = string.Empty;
    }
}
