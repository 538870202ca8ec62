/*
 * Keeps one growing list of loaded items with its paging state, and a separate list of picked
 * items. OnInitializedAsync loads the first page. HandleSearch starts again at page 1 with an
 * empty list, while HandleItemLoading moves on to the next page only when no load is running and
 * the last metadata reports a further page. LoadItems appends each page and replaces metaData,
 * setting IsLoading around the call.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.Components.Modals
{
	/// <summary>
	/// State and handlers of a modal that searches a paged list (ItemsProvider), loads further pages
	/// as the last row scrolls into view, and collects the picked items for ConfirmAdd. Items are
	/// told apart by the value of their PrimaryField; with MaxItems set, a pick beyond it replaces the
	/// oldest pick.
	/// </summary>
	public class BiggerModalBase<TItem> : ComponentBase
	{
		[Inject]
		public LanguageHelper languageHelper { get; set; }

		[Parameter]
		public Func<PaginationParams, Task<PagedList<TItem>>> ItemsProvider { get; set; }

		[Parameter]
		public RenderFragment<TItem> Item { get; set; }

		[Parameter]
		public EventCallback HandleCancelClicked { get; set; }

		[Parameter]
		public EventCallback<List<TItem>> ConfirmAdd { get; set; }

		[Parameter]
		public string PrimaryField { get; set; } = "Id";

		[Parameter]
		public string ErrorMessage { get; set; } = string.Empty;

		[Parameter]
		public int MaxItems { get; set; }

		/// <summary>
		/// Pages hold 20 items; HandleSearch ignores its key event argument, so the search text
		/// must already be in SearchString when it runs.
		/// </summary>
		public PaginationParams paginationParams { get; set; } = new() { PageNumber = 1, PageSize = 20, SearchString = string.Empty };
		public List<TItem> items { get; set; } = new();
		public List<TItem> ItemsToAdd { get; set; } = new();
		public MetaData metaData { get; set; } = new();
		public bool IsLoading { get; set; }

		public string Search => languageHelper != null && languageHelper.IsRTL ? "بحث..." : "Search...";
		public string Add => languageHelper != null && languageHelper.IsRTL ? "إضافة" : "Add";

		protected override async Task OnInitializedAsync()
		{
			await LoadItems();
		}

		public async Task HandleSearch(KeyboardEventArgs args)
		{
			paginationParams.PageNumber = 1;
			items = new List<TItem>();
			await LoadItems();
		}

		public async Task HandleItemLoading()
		{
			if (IsLoading || !metaData.HasNext)
			{
				return;
			}
			paginationParams.PageNumber++;
			await LoadItems();
		}

		private async Task LoadItems()
		{
			if (ItemsProvider == null)
			{
				return;
			}
			IsLoading = true;
			// Re-rendering before the await shows the loading state; the finally block clears it
			// even if ItemsProvider throws, so HandleItemLoading is never left blocked.
			StateHasChanged();
			try
			{
				var page = await ItemsProvider(paginationParams);
				if (page != null)
				{
					// Pages are appended, not replaced, which is why HandleSearch empties items
					// before loading page 1 again.
					items.AddRange(page.List ?? new List<TItem>());
					metaData = page.MetaData ?? new MetaData();
				}
			}
			finally
			{
				IsLoading = false;
				StateHasChanged();
			}
		}

		/// <summary>
		/// Reads the PrimaryField property by reflection on the item's runtime type; a null item or
		/// a missing property yields null, and all such items then compare equal as duplicates.
		/// </summary>
		private object Key(TItem item) => item?.GetType().GetProperty(PrimaryField)?.GetValue(item);

		public void SelectItemtoAdd(TItem item)
		{
			var key = Key(item);
			if (ItemsToAdd.Any(i => Equals(Key(i), key)))
			{
				return;
			}
			// Example: with MaxItems 3 and picks A, B and C, picking D removes A and leaves B, C,
			// D. MaxItems 0 or less means no limit.
			if (MaxItems > 0 && ItemsToAdd.Count >= MaxItems)
			{
				ItemsToAdd.RemoveAt(0);
			}
			ItemsToAdd.Add(item);
		}

		public async Task HandleAddConfirmed()
		{
			// The list itself is passed, not a copy, so later picks change what the receiver
			// holds.
			await ConfirmAdd.InvokeAsync(ItemsToAdd);
		}
	}
}
