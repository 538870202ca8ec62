/*
 * Shows the current local date and time in a span, refreshed every second by a timer that Dispose
 * stops.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Utilities;

public class Clock : ComponentBase, IDisposable
{
	private string theTime;
	private System.Threading.Timer? aTimer;

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "span");
		__builder.AddContent(1, theTime);
		__builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		aTimer = new System.Threading.Timer(Tick, null, 0, 1000);
	}

	void Tick(object? stateInfo)
	{
		theTime = DateTime.Now.ToString();
		// The timer callback runs off the renderer's thread, so the re-render is marshalled
		// through InvokeAsync.
		InvokeAsync(StateHasChanged);
	}
	public void Dispose()
	{
		aTimer?.Dispose();
	}
}
