/*
 * Builds a yes/no prompt inside the shared Modal: the caller's content as a paragraph, then two
 * small buttons. Yes raises Confirm and No raises Cancel. The Modal's own cancel action is wired
 * to Cancel too, so dismissing it counts as a no. The button texts switch to their right-to-left
 * versions when LanguageHelper reports an RTL layout.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Modals
{
	/// <summary>
	/// Asks the question in its content and answers with Confirm or Cancel. Like Modal, the parent
	/// shows or hides it by rendering it or not.
	/// </summary>
	public class ConfirmationModal : ComponentBase
	{
		[Inject]
		public LanguageHelper languageHelper { get; set; }

		[Parameter]
		public EventCallback Confirm { get; set; }

		[Parameter]
		public EventCallback Cancel { get; set; }

		[Parameter]
		public RenderFragment? ChildContent { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Modal>(0);
			builder.AddAttribute(1, "HandleCancelClicked", Cancel);
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(3, "p");
				// A null ChildContent leaves the paragraph empty while both buttons still show.
				content.AddContent(4, ChildContent);
				content.CloseElement();
				content.OpenElement(5, "div");
				content.AddAttribute(6, "class", "buttons");
				content.OpenComponent<SmallButton>(7);
				content.AddAttribute(8, "OnClick", Confirm);
				// languageHelper is read during render without a null check, so this component
				// needs it registered for injection.
				content.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, languageHelper.IsRTL ? "نعم" : "Yes")));
				content.CloseComponent();
				content.OpenComponent<SmallButton>(11);
				content.AddAttribute(12, "OnClick", Cancel);
				content.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, languageHelper.IsRTL ? "لا" : "No")));
				content.CloseComponent();
				content.CloseElement();
			}));
			builder.CloseComponent();
		}
	}
}
