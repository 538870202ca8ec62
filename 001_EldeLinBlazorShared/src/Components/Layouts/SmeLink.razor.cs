/*
 * Renders one menu entry that either navigates or, when it has child menus, toggles an expandable
 * list. That list renders each child as another SmeLink, so nesting of any depth is drawn
 * recursively, with each entry keeping its own Expanded state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Components.Layouts;

public class SmeLink : ComponentBase
{
	[Parameter]
	public UserMenuViewModel Link { get; set; } = new UserMenuViewModel();

	[Inject]
	private NavigationManager navigationManager { get; set; }

	public bool Expanded { get; set; }

	public void HandleLinkClicked()
	{
		if (HasNestLinks)
		{
			Expanded = !Expanded;
		}
		else
		{
			navigationManager.NavigateTo(Link.MenuPath);
		}
			
	}

	/// <summary>
	/// A null child list and an empty one both count as a leaf, so such an entry shows its own
	/// IconCss and navigates to MenuPath on click instead of expanding.
	/// </summary>
	public bool HasNestLinks
	{
		get
		{
			if (Link.UserMenus == null)
				return false;

			if (Link.UserMenus.Count() > 0)
				return true;
			return false;
		}
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "link");
		builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleLinkClicked));
		builder.OpenElement(3, "i");
		builder.AddAttribute(4, "class", HasNestLinks ? "fa-solid fa-bars-staggered" : Link.IconCss);
		builder.CloseElement();
		builder.AddContent(5, Link.MenuName);
		if (HasNestLinks)
		{
			builder.AddMarkupContent(6, "<i class=\"fa-solid fa-caret-down\"></i>");
		}
		builder.CloseElement();

		// Children are only built while expanded, so collapsing removes their components along
		// with any Expanded state they held.
		if (HasNestLinks && Expanded)
		{
			builder.OpenElement(7, "div");
			builder.AddAttribute(8, "class", "links-container");
			foreach (var menu in Link.UserMenus)
			{
				builder.OpenComponent<SmeLink>(9);
				builder.AddAttribute(10, "Link", menu);
				builder.CloseComponent();
			}
			builder.CloseElement();
		}
	}
}
