/*
 * Registers with the enclosing SnTabs on initialization and unregisters on disposal, so the
 * parent's Tabs list tracks the rendered tabs. Placed outside an SnTabs, initialization throws on
 * the null parent.
 */
using System;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components.CommonUI
{
	public class SnTab : ComponentBase, IDisposable
	{
		[Parameter] public RenderFragment TitleTemplate { get; set; }
		[Parameter] public string Tab { get; set; } = string.Empty;
		[Parameter] public RenderFragment ChildContent { get; set; }
		[Parameter] public bool Visible { get; set; }

		[CascadingParameter] public SnTabs snTabs { get; set; }

		protected override void OnInitialized() => snTabs.Tabs.Add(this);

		public void Dispose() => snTabs?.Tabs.Remove(this);

	}
}
