/*
 * Holds an int Id with TypeName and TypeName2, both starting as empty strings.
 */
using EldeLin.Domain;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class TaxTypesView
    {
        public int Id { get; set; }
        public string TypeName { get; set; } = string.Empty;
        public string TypeName2 { get; set; } = string.Empty;
    }
}
