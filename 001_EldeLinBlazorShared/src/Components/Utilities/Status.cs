using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
	/// <summary>
	/// A document's status as a small label: its (translated) name, with the caller's content
	/// beside it. The label carries the module and status id as classes, so each module's styles
	/// can colour its statuses; Color, when given, colours it directly.
	/// </summary>
	public class Status : ComponentBase
	{
		public enum Colors
		{
			None,
			Green,
			Red,
			Orange,
			Blue,
			Grey
		}

		[Parameter] public string ModuleCode { get; set; } = string.Empty;
		[Parameter] public byte StatusId { get; set; }
		[Parameter] public string StatusName { get; set; } = string.Empty;
		[Parameter] public Colors Color { get; set; } = Colors.None;
		[Parameter] public RenderFragment ChildContent { get; set; }

		private string ColorStyle => Color switch
		{
			Colors.Green => "background-color:#1abc9c;color:white;",
			Colors.Red => "background-color:#ff6961;color:white;",
			Colors.Orange => "background-color:#fa6e00;color:white;",
			Colors.Blue => "background-color:#2d91ea;color:white;",
			Colors.Grey => "background-color:#989c93;color:white;",
			_ => string.Empty
		};

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "span");
			builder.AddAttribute(1, "class", $"status status-{ModuleCode?.ToLowerInvariant()} status-{StatusId}");
			builder.AddAttribute(2, "style", "display:inline-flex;align-items:center;gap:0.5rem;padding:2px 10px;border-radius:10px;" + ColorStyle);
			builder.AddContent(3, StatusName);
			builder.AddContent(4, ChildContent);
			builder.CloseElement();
		}
	}
}
