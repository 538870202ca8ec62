using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Modals
{
	/// <summary>
	/// The wider closable dialog shell (forms, pickers): a close icon above the parent's content,
	/// at the given height. Like Modal, the parent shows or hides it by rendering it or not.
	/// </summary>
	public class BiggerModal : ComponentBase
	{
		[Parameter]
		public EventCallback HandleCancelClicked { get; set; }

		[Parameter]
		public string Height { get; set; } = string.Empty;

		[Parameter]
		public RenderFragment? ChildContent { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "modalContainer");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "modal-form");
			if (!string.IsNullOrEmpty(Height))
			{
				builder.AddAttribute(4, "style", $"height:{Height};");
			}

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "close-modal");
			builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCancelClicked.InvokeAsync()));
			builder.AddMarkupContent(8, "<i class=\"fa-solid fa-xmark fa-lg\"></i>");
			builder.CloseElement();

			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "class", "modal-details");
			builder.AddContent(11, ChildContent);
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
