/*
 * Exposes one OnClick parameter through which a parent component supplies its click handler.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components
{
    public partial class AddIcon
    {
        [Parameter]
        public EventCallback OnClick { get; set; }
    }
}
