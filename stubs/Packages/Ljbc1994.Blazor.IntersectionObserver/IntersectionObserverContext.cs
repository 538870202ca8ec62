// Stand-in for Ljbc1994.Blazor.IntersectionObserver: what the IntersectionObserve component hands its content.
using Microsoft.AspNetCore.Components;

namespace Ljbc1994.Blazor.IntersectionObserver
{
    public class IntersectionObserverContext
    {
        /// <summary>The element to watch: the content stores its element reference here.</summary>
        public ForwardReference Ref { get; } = new ForwardReference();

        /// <summary>Whether the watched element is in view, as last reported by the browser.</summary>
        public bool IsIntersecting { get; internal set; }
    }

    /// <summary>Holds an element reference that the content captures while rendering.</summary>
    public class ForwardReference
    {
        public ElementReference Current { get; set; }
    }
}
