/*
 * Shows, while Show is true, a dialog with a search bar and a Syncfusion grid of TItem rows
 * fetched page by page from ApiRoute. OnInitializedAsync loads the first page. Search resets to
 * page 1, clears the rows and bumps fetchVersion before fetching. GetNextSet is triggered by a
 * sentinel below the grid scrolling into view; it advances PageNumber and appends the next page.
 * Clicking a row raises OnAccountSelected with that row and sets Show to false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Components.Modals
{
	public class TableModal<TItem> : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// When Show is false nothing renders, but the fields keep their values.
			if (Show)
			{
				builder.OpenElement(0, "div");
				builder.AddAttribute(1, "class", "modal-container");
				builder.OpenElement(2, "div");
				builder.AddAttribute(3, "class", "modal-body");

				builder.OpenElement(4, "div");
				builder.AddAttribute(5, "class", "header");

				builder.OpenElement(6, "div");
				builder.AddAttribute(7, "class", "close-modal");
				builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
				builder.AddMarkupContent(9, "<i class=\"fa-solid fa-xmark fa-lg\"></i>");
				builder.CloseElement();

				builder.OpenElement(10, "div");
				builder.AddContent(11, "Accounts");
				builder.CloseElement();

				builder.OpenElement(12, "div");
				builder.OpenComponent<EditForm>(13);
				// The PaginationParams object itself is the form model. SearchBar2 writes the text
				// through ValueChanged and starts a fresh search through OnChange.
				builder.AddAttribute(14, "Model", SearchString);
				builder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
				{
					formBuilder.OpenComponent<SearchBar2>(16);
					formBuilder.AddAttribute(17, "OnChange", EventCallback.Factory.Create<string>(this, Search));
					formBuilder.AddAttribute(18, "Value", SearchString.SearchString);
					formBuilder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { SearchString.SearchString = value; }));
					formBuilder.CloseComponent();
				}));
				builder.CloseComponent();
				builder.CloseElement();

				builder.CloseElement();

				builder.OpenElement(20, "div");
				builder.AddAttribute(21, "class", "table");

				builder.OpenComponent<SfGrid<TItem>>(22);
				// This is the same list that GetAccountLeaves appends to. Because appending
				// mutates it in place, the grid has to be refreshed explicitly.
				builder.AddAttribute(23, "DataSource", accountChartDto);
				builder.AddAttribute(24, "Width", "100%");
				builder.AddAttribute(25, "AllowSelection", true);
				builder.AddAttribute(26, "ChildContent", (RenderFragment)(gridBuilder =>
				{
					gridBuilder.OpenComponent<GridEvents<TItem>>(27);
					gridBuilder.AddAttribute(28, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<TItem>>(this, OnRecordclicked));
					gridBuilder.CloseComponent();
					gridBuilder.OpenComponent<GridColumns>(29);
					gridBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(columnsBuilder => columnsBuilder.AddContent(31, Table)));
					gridBuilder.CloseComponent();
				}));
				// Keeps the grid instance so GetAccountLeaves can call Refresh on it.
				builder.AddComponentReferenceCapture(32, reference => Grid = (SfGrid<TItem>)reference);
				builder.CloseComponent();

				// The sentinel is left out while the list is null, such as after Search clears it
				// and before the first page arrives, so it cannot ask for a next page in the
				// meantime.
				if (accountChartDto != null)
				{
					builder.OpenComponent<IntersectionObserve>(33);
					builder.AddAttribute(34, "ChildContent", (RenderFragment<IntersectionObserverContext>)(context => observerBuilder =>
					{
						observerBuilder.OpenElement(35, "div");
						observerBuilder.AddAttribute(36, "class", "p-2");
						observerBuilder.AddElementReferenceCapture(37, reference => context.Ref.Current = reference);
						if (context.IsIntersecting)
						{
							observerBuilder.OpenComponent<AsyncOperation>(38);
							observerBuilder.AddAttribute(39, "AsyncOpertaion", EventCallback.Factory.Create(this, GetNextSet));
							observerBuilder.CloseComponent();
						}
						observerBuilder.CloseElement();
					}));
					builder.CloseComponent();
				}

				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();
			}
		}

		[Inject]
		public HttpClientHelper httpClientHelper { get; set; }

		[Inject]
		public IChartOfAccountsService  chartOfAccountsService  { get; set; }

		/// <summary>
		/// Starts as an instance so GetNextSet can read HasNext without a null check.
		/// </summary>
		public MetaData metadata { get; set; } = new();

		[Parameter]
		public EventCallback<TItem> OnAccountSelected { get; set; }

		[Parameter]	
		public string ApiRoute { get; set; }
	
		[Parameter]
		public RenderFragment Table { get; set; }

		/// <summary>
		/// Holds the whole query: search text, a page number starting at 1, and a page size of 20.
		/// For example, text "cash" on page 2 gives
		/// ApiRoute?SearchString=cash&amp;PageNumber=2&amp;PageSize=20.
		/// </summary>
		public PaginationParams SearchString { get; set; } = new PaginationParams()
		{
			PageNumber = 1,
			PageSize = 20
		};

		public SfGrid<TItem> Grid { get; set; }
		public List<TItem> accountChartDto { get; set; }

		public bool Show { get; set;} 

		protected override async Task OnInitializedAsync()
		{
			var res = await httpClientHelper.Get<PagedList<TItem>>($"{ApiRoute}?SearchString={Uri.EscapeDataString(SearchString.SearchString ?? string.Empty)}&PageNumber={SearchString.PageNumber}&PageSize={SearchString.PageSize}",true);
			accountChartDto = res.List;
			metadata = res.MetaData;
		}

		private int fetchVersion;

		public async Task  GetAccountLeaves()
		{
			// Snapshots the version so a stale reply is dropped. If a search for "a" fetches at
			// version 1 and the user then searches "ab" (version 2), the "a" reply sees 1 != 2 and
			// returns without touching the list.
			var version = fetchVersion;
			var res = await httpClientHelper.Get<PagedList<TItem>>($"{ApiRoute}?SearchString={Uri.EscapeDataString(SearchString.SearchString ?? string.Empty)}&PageNumber={SearchString.PageNumber}&PageSize={SearchString.PageSize}",true);
			if (version != fetchVersion)
				return;
			metadata = res.MetaData;
			// A null list means a fresh search, so the page replaces it. Otherwise the page is
			// appended and the grid is refreshed.
			if(accountChartDto == null)
			{
				accountChartDto = res.List;
			}
			else
			{
				accountChartDto.AddRange(res.List);
				await Grid.Refresh();
			}
		}
		public async Task Search(string v)
		{
			SearchString.PageNumber = 1;
			accountChartDto = null;
			fetchVersion++;
			await GetAccountLeaves();
		}

		public async Task GetNextSet()
		{
			if (!metadata.HasNext)
				return;

			SearchString.PageNumber++;
			await GetAccountLeaves();		
		}

		public void OnRecordclicked(RecordClickEventArgs<TItem> args)
		{
			// The rows already loaded stay in the list with their page, so the dialog opens again
			// where it was and the next fetch brings the page after them.
			OnAccountSelected.InvokeAsync(args.RowData);
			// InvokeAsync is not awaited, so the dialog hides without waiting for the parent's
			// handler to finish.
			Close();
		}

		public void Close()
		{
			Show = false;
		}

		public void Open()
		{
			Show = true;
		}
	}
}
