/*
 * Declares two RenderFragment parameters, ChildContent and OnHoverContent, through which a parent
 * passes content into this component.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public partial class ShowOnHoverComponent : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public RenderFragment OnHoverContent { get; set; } 

    }
}
