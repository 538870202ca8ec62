/*
 * Exposes one optional ChildContent fragment for the markup to render.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages.wizard;

public partial class Steps : ComponentBase
{
	[Parameter] public RenderFragment? ChildContent { get; set; }
}
