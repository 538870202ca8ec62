/*
 * Navigation entry that opens an options popup at the pointer on mouse-up and hides it on focus
 * loss unless OnContextMenu is set. It hands its paraClass back to the parent through OnRemove.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Web;
namespace EldeLin.Blazor.Shared.Components.Layouts;

public partial class NavItemComp
{
	[Inject] public LanguageHelper languageHelper { get; set; }
	[Parameter] public string Href { get; set; }
	[Parameter] public bool MatchAll { get; set; }
	[Parameter] public RenderFragment? ChildContent { get; set; }
	[Parameter] public EventCallback<SideBarParaClass> OnRemove { get; set; }
	[Parameter] public SideBarParaClass paraClass { get; set; }
	public bool ShowOptions { get; set; } = false;
	public bool OnContextMenu { get; set; } = false;
	public double X { get; set; } = 0;
	public double Y { get; set; } = 0;

	private void Unfocus(FocusEventArgs args)
	{
		// While OnContextMenu is true, losing focus leaves the options open.
		if (OnContextMenu)
		{
			return;
		}
		ShowOptions = false;
	}

	private void HandleMouseUp(MouseEventArgs args)
	{
		// Stores the pointer's viewport coordinates from the mouse-up event.
		X = args.ClientX;
		Y = args.ClientY;
		ShowOptions = true;
	}

	private void HandleRemove()
	{
		// The callback task is not awaited, so this method returns before the parent's handler
		// finishes.
		OnRemove.InvokeAsync(paraClass);
	}
}
