/*
 * Holds an int Id with ScopeName and ScopeName2, both starting as empty strings.
 */
using EldeLin.Domain;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TaxScopesView
    {
        public int Id { get; set; }
        public string ScopeName { get; set; } = string.Empty;
        public string ScopeName2 { get; set; } = string.Empty;
    }
}
