/*
 * Runs the parent's click callback while a Loading flag marks it as in progress.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components.inputs
{
	public partial class Button:ComponentBase
	{
		[Parameter]
		public RenderFragment ChildContent { get; set; }

		[Parameter]
		public EventCallback OnClick { get; set; }
		
		[Parameter]
		public bool isSubmit { get; set; }

		public bool Loading { get; set; }

		public async Task HandleClick()
		{
			Loading = true;
			// Renders now so Loading shows during the await.
			StateHasChanged();
			await OnClick.InvokeAsync();
			Loading = false;
		}
	}
}
