/*
 * Draws a modal shell: a close icon above a details area that renders the caller's ChildContent.
 * The component keeps no open or closed state, and clicking the icon only invokes
 * HandleCancelClicked, so the parent has to stop rendering it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Modals
{
	public class Modal : ComponentBase
	{
		[Parameter]
		public EventCallback HandleCancelClicked { get; set; }

		[Parameter]
		public RenderFragment? ChildContent { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "modal-container");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "modal-form");
			builder.OpenElement(4, "div");

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "close-modal");
			builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCancelClicked.InvokeAsync()));
			builder.AddMarkupContent(8, "<i class=\"fa-solid fa-xmark fa-2x\"></i>");
			builder.CloseElement();

			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "class", "modal-details");
			builder.AddContent(11, ChildContent);
			builder.CloseElement();

			// These three closes end the unnamed inner div, modal-form and modal-container, in
			// that order.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
