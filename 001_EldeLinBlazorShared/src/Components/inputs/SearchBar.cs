/*
 * Renders a search input with a magnifier icon. Typing goes through OnInput to ValueChanged, and
 * every key release, not only Enter, is passed unchanged to HandleSearch.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.inputs
{
	/// <summary>
	/// A search box bound to Value that hands each key press to HandleSearch, so the page can
	/// search when Enter is pressed.
	/// </summary>
	public class SearchBar : ComponentBase
	{
		[Inject]
		public helper.LanguageHelper languageHelper { get; set; }

		[Parameter] public string Value { get; set; }
		[Parameter] public EventCallback<string> ValueChanged { get; set; }
		[Parameter] public EventCallback<KeyboardEventArgs> HandleSearch { get; set; }
		[Parameter] public string PlaceHolder { get; set; }

		/// <summary>
		/// An explicit PlaceHolder wins; otherwise LanguageHelper.IsRTL picks the Arabic or the
		/// English default.
		/// </summary>
		private string Placeholder => !string.IsNullOrEmpty(PlaceHolder) ? PlaceHolder : languageHelper.IsRTL ? "أبحث..." : "Search...";

		private async Task OnInput(string value)
		{
			Value = value;
			await ValueChanged.InvokeAsync(value);
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "search-bar");
			builder.OpenElement(2, "input");
			builder.AddAttribute(3, "placeholder", Placeholder);
			builder.AddAttribute(4, "value", BindConverter.FormatValue(Value));
			builder.AddAttribute(5, "oninput", EventCallback.Factory.CreateBinder<string>(this, OnInput, Value));
			// Marks the oninput binder as the updater of value, so the renderer keeps the text
			// being typed in the element.
			builder.SetUpdatesAttributeName("value");
			builder.AddAttribute(6, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, args => HandleSearch.InvokeAsync(args)));
			builder.CloseElement();
			builder.AddMarkupContent(7, "<i class=\"fa-solid fa-magnifying-glass fa-lg\"></i>");
			builder.CloseElement();
		}
	}
}
