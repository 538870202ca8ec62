/*
 * Search input bound two-way to Value that debounces typing: each input restarts a 500 ms wait, so
 * only the last input in a burst sends its trimmed text to HandleSearch, while change events
 * forward it at once.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components.inputs
{
	public partial class SearchBar2
	{
		[Inject]
		public helper.LanguageHelper languageHelper { get; set; }
		private string _value { get; set; }

		[Parameter]
		public string Value
		{
			get { return _value; }
			set
			{
				// Skipping equal values keeps ValueChanged from firing when the parent echoes the
				// bound value back.
				if (_value == value)
				{
					return;
				}
				_value = value;
				ValueChanged.InvokeAsync(value);
			}
		}

		[Parameter]
		public string PlaceHolder
		{
			get
			{
				if (!string.IsNullOrEmpty(_placeHolder))
				{
					return _placeHolder;
				}
				return DefaultPlaceHolder;
			}
			set
			{
				if (value.Equals(_placeHolder))
				{
					return;
				}
				_placeHolder = value;
			}
		}


		private string _placeHolder { get; set; } = string.Empty;

		private string DefaultPlaceHolder
		{
			get
			{
				if (!languageHelper.IsRTL)
				{
					return "Search...";
				}
				return "أبحث...";
			}
		}

		[Parameter]
		public EventCallback<string> ValueChanged { get; set; }
		[Parameter]
		public EventCallback<string> HandleSearch { get; set; }
		[Parameter]
		public EventCallback<string> OnChange { get; set; }
		public CancellationTokenSource cts { get; set; }

		public async Task AfterInput()
		{
			// Cancels the pending wait of the previous input, ending that call before it searches.
			cts?.Cancel();
			cts = new CancellationTokenSource();
			await Task.Delay(500, cts.Token);
			await HandleSearch.InvokeAsync(Value.Trim());
		}

		public void OnChangeHandler()
		{
			OnChange.InvokeAsync(Value.Trim());
		}
	}
}
