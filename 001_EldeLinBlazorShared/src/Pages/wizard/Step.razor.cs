/*
 * Holds one wizard step's display parameters, where Active yields the "active" class only when
 * Completed is true.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages.wizard;

public partial class Step : ComponentBase
{
		[Parameter] public bool Completed { get; set; }
		public string Active => Completed ? "active" : "";
		[Parameter] public string IconClass { get; set; } = String.Empty;
		[Parameter] public string Title { get; set; } = String.Empty;
}
