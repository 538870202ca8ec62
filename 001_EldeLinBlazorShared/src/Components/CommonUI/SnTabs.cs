/*
 * Provides a tab strip. It cascades itself to its child content, where each SnTab adds itself to
 * Tabs, then draws one header per registered tab and the content of the active tab. Clicking a
 * header makes that tab active, and the click event re-renders the component.
 */
using EldeLin.Application.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;

namespace EldeLin.Blazor.Shared.Components.CommonUI
{
	public class SnTabs : ComponentBase
	{
		private const string ScopeAttribute = "b-th4ozattd1";

		[Parameter] public RenderFragment ChildContent { get; set; }

		public List<SnTab> Tabs { get; set; } = new List<SnTab>();
		public SnTab ActiveTab { get; set; }
		public bool FirstRender { get; set; } = true;

		public void SetActiveTab(SnTab snTab)
		{
			ActiveTab = snTab;
		}

		/// <summary>
		/// Children register only after this component's first tree is built, so the first pass
		/// shows no headers. Once tabs exist and none is active, the first tab is chosen and
		/// StateHasChanged renders the strip.
		/// </summary>
		protected override void OnAfterRender(bool firstRender)
		{
			if (ActiveTab is null && Tabs.Count > 0)
			{
				ActiveTab = Tabs?.FirstOrDefault();
				StateHasChanged();
			}
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<CascadingValue<SnTabs>>(0);
			builder.AddAttribute(1, "Value", this);
			builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderTabs);
			builder.CloseComponent();
		}

		private void RenderTabs(RenderTreeBuilder builder)
		{
			// ChildContent sits inside the cascade so each SnTab receives this instance. SnTab
			// draws no markup itself, so only the header strip and the active content below are
			// visible.
			builder.AddContent(3, ChildContent);
			builder.AddMarkupContent(4, "\n\t");

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "tabs-container");
			builder.AddAttribute(7, ScopeAttribute);

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "tabs-list");
			builder.AddAttribute(10, ScopeAttribute);
			foreach (var entry in Tabs.Enumerate())
			{
				// tab is declared per iteration, so each click handler captures its own tab.
				SnTab tab = entry.Item;
				builder.OpenElement(11, "div");
				builder.AddAttribute(12, "class", "tab " + (ActiveTab == tab ? "active" : ""));
				builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab(tab)));
				builder.AddAttribute(14, ScopeAttribute);

				builder.OpenElement(15, "_2ndTitle");
				builder.AddAttribute(16, ScopeAttribute);
				builder.AddContent(17, tab.Tab);
				if (tab.TitleTemplate != null)
				{
					builder.AddContent(18, tab.TitleTemplate);
				}
				builder.CloseElement();

				builder.CloseElement();
			}
			builder.CloseElement();

			builder.AddMarkupContent(19, "\n\t\t");
			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "tab-content");
			builder.AddAttribute(22, ScopeAttribute);
			if (ActiveTab != null)
			{
				builder.AddContent(23, ActiveTab.ChildContent);
			}
			builder.CloseElement();

			builder.CloseElement();
		}
	}


}
