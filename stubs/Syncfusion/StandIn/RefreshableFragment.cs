// Stand-in for the Syncfusion package: a part of a component that can be re-drawn on its own (when child tags change).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.StandIn
{
    /// <summary>Draws Content; Update() re-draws it without re-rendering the owner (and so without re-setting the owner's child tags).</summary>
    public class RefreshableFragment : ComponentBase
    {
        [Parameter] public RenderFragment Content { get; set; }

        public void Update() => _ = InvokeAsync(StateHasChanged);

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, Content);
    }
}
