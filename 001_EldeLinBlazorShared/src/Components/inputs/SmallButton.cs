/*
 * Renders a button of type button, so it never submits an enclosing form, and its click invokes
 * OnClick without the mouse arguments.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.inputs
{
	/// <summary>
	/// A small plain button (the yes/no and add buttons of the modals).
	/// </summary>
	public class SmallButton : ComponentBase
	{
		[Parameter]
		public RenderFragment ChildContent { get; set; }

		[Parameter]
		public EventCallback OnClick { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "button");
			builder.AddAttribute(1, "type", "button");
			builder.AddAttribute(2, "class", "user-btn small-btn");
			// An unset OnClick has no delegate, so a click then does nothing.
			builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
			builder.AddContent(4, ChildContent);
			builder.CloseElement();
		}
	}
}
