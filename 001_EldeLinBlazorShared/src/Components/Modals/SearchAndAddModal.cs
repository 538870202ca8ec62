/*
 * Renders a search-and-pick dialog with a search box, a scrolling list of results, the entries
 * picked so far and a confirm button, using state and handlers from BiggerModalBase. Typing writes
 * paginationParams.SearchString on each input event, and each key-up calls HandleSearch. Clicking
 * a result passes it to SelectItemtoAdd, each picked entry's delete icon removes it from
 * ItemsToAdd, and the button calls HandleAddConfirmed. The last result is wrapped in an
 * IntersectionObserve, so HandleItemLoading runs once that result scrolls into view, which gives
 * infinite scrolling.
 */
using System.Linq;
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Modals
{
	public class SearchAndAddModal<TItem> : BiggerModalBase<TItem>
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "modalContainer");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "modal-form");

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "close-modal");
			builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleCancelClicked.InvokeAsync()));
			builder.AddMarkupContent(7, "<i class=\"fa-solid fa-xmark fa-lg\"></i>");
			builder.CloseElement();

			builder.OpenElement(8, "p");
			builder.AddAttribute(9, "class", "error-message");
			builder.AddContent(10, ErrorMessage);
			builder.CloseElement();

			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "modal-info");

			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "search-bar");

			builder.OpenElement(15, "input");
			builder.AddAttribute(16, "placeholder", Search);
			builder.AddAttribute(17, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleSearch));
			// The value attribute plus the oninput binder make a two-way binding to
			// paginationParams.SearchString. SetUpdatesAttributeName marks value as changed by the
			// browser, so a re-render does not overwrite the text being typed.
			builder.AddAttribute(18, "value", BindConverter.FormatValue(paginationParams.SearchString));
			builder.AddAttribute(19, "oninput", EventCallback.Factory.CreateBinder(this, (string? value) => { paginationParams.SearchString = value; }, paginationParams.SearchString));
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();

			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "search-items");
			foreach (var item in items.Select((value, i) => new { value, i }))
			{
				// Only the last item is wrapped in an observer: with 20 items, index 19 is watched
				// and indices 0 to 18 render as plain buttons.
				if (item.i == items.Count() - 1)
				{
					builder.OpenComponent<IntersectionObserve>(22);
					builder.AddAttribute(23, "ChildContent", (RenderFragment<IntersectionObserverContext>)(context => itemBuilder =>
					{
						itemBuilder.OpenElement(24, "button");
						itemBuilder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectItemtoAdd(item.value)));
						// Gives the observer this button's element, so it watches the last result
						// itself.
						itemBuilder.AddElementReferenceCapture(26, reference => context.Ref.Current = reference);
						itemBuilder.AddContent(27, Item(item.value));
						itemBuilder.CloseElement();
						// The AsyncOperation bound to HandleItemLoading exists only while the last
						// result is visible, so reaching the end of the list is what asks for more
						// items.
						if (context.IsIntersecting)
						{
							itemBuilder.OpenComponent<AsyncOperation>(28);
							itemBuilder.AddAttribute(29, "AsyncOpertaion", EventCallback.Factory.Create(this, HandleItemLoading));
							itemBuilder.CloseComponent();
						}
					}));
					builder.CloseComponent();
				}
				else
				{
					builder.OpenElement(30, "button");
					builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectItemtoAdd(item.value)));
					builder.AddContent(32, Item(item.value));
					builder.CloseElement();
				}
			}
			if (IsLoading)
			{
				builder.OpenElement(33, "div");
				builder.AddAttribute(34, "class", "spinner-container");
				builder.OpenComponent<LoadingSpinner>(35);
				builder.CloseComponent();
				builder.CloseElement();
			}
			builder.CloseElement();

			builder.CloseElement();

			builder.OpenElement(36, "div");
			builder.AddAttribute(37, "class", "d-flex flex-column gap-2");
			foreach (var item in ItemsToAdd)
			{
				builder.OpenElement(38, "div");
				builder.AddAttribute(39, "class", "selected-role");
				builder.AddContent(40, Item(item));
				builder.OpenComponent<DeleteIcon>(41);
				// Removes the entry from ItemsToAdd in place. The callback is bound to this
				// component, so the component re-renders afterwards and the row disappears.
				builder.AddAttribute(42, "OnClick", EventCallback.Factory.Create(this, () => { ItemsToAdd.Remove(item); }));
				builder.CloseComponent();
				builder.CloseElement();
			}
			builder.CloseElement();

			builder.OpenElement(43, "div");
			builder.AddAttribute(44, "class", "buttons");
			builder.OpenComponent<SmallButton>(45);
			builder.AddAttribute(46, "OnClick", EventCallback.Factory.Create(this, HandleAddConfirmed));
			builder.AddAttribute(47, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(48, Add)));
			builder.CloseComponent();
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
