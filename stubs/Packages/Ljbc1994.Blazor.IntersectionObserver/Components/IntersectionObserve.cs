// Stand-in for Ljbc1994.Blazor.IntersectionObserver's IntersectionObserve component: renders its content and tells it whether the element it captured is in view.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ljbc1994.Blazor.IntersectionObserver.Components
{
    public class IntersectionObserve : ComponentBase, IAsyncDisposable
    {
        [Inject]
        private IntersectionObserverService ObserverService { get; set; }

        /// <summary>The content; it stores the element to watch in context.Ref.Current.</summary>
        [Parameter]
        public RenderFragment<IntersectionObserverContext> ChildContent { get; set; }

        private readonly IntersectionObserverContext context = new IntersectionObserverContext();
        private IAsyncDisposable observation;
        private string observedId;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent, context);
        }

        /// <summary>Watches the captured element, and the new one whenever the content captures another.</summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            var element = context.Ref.Current;
            if (element.Id == null || element.Id == observedId)
            {
                return;
            }
            if (observation != null)
            {
                await observation.DisposeAsync();
            }
            observedId = element.Id;
            observation = await ObserverService.Observe(element, OnIntersectionChanged);
        }

        private async Task OnIntersectionChanged(bool isIntersecting)
        {
            if (context.IsIntersecting == isIntersecting)
            {
                return;
            }
            context.IsIntersecting = isIntersecting;
            await InvokeAsync(StateHasChanged);
        }

        public async ValueTask DisposeAsync()
        {
            if (observation != null)
            {
                await observation.DisposeAsync();
                observation = null;
            }
        }
    }
}
