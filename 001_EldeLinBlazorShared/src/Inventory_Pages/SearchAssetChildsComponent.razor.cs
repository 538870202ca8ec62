/*
 * Shows a modal dialog for finding the child assets of one asset master and hands the chosen row
 * back to the parent. A caller sets AssetMasterId, directly or through SearchByAssetMasterId, and
 * opens the dialog. SearchHandler then loads the master's header data through assetService and
 * refreshes the grid, whose CustomAdapterV2 is given Url built from AssetMasterId and the search
 * text. Typing in SearchBar2 updates SearchString, and a search request runs SearchHandler again.
 * Clicking a row raises OnProductSelected with that AssetView and closes the dialog, and each
 * change of Show is reported through ShowChanged for two-way binding.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Inventory_Pages;

public class SearchAssetChildsComponent:ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<SfDialog>(0);
		__builder.AddAttribute(1, "EnableResize", true);
		__builder.AddAttribute(2, "ShowCloseIcon", true);
		__builder.AddAttribute(3, "IsModal", true);
		__builder.AddAttribute(4, "AllowDragging", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
		__builder.AddAttribute(5, "Width", "1368");
		__builder.AddAttribute(6, "Height", "835");
		__builder.AddAttribute(7, "Visible", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Show));
		__builder.AddAttribute(8, "VisibleChanged", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>(this, (__value) => { Show = __value; }, Show))));
		__builder.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<DialogTemplates>(10);
			__builder2.AddAttribute(11, "Header", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
				__builder3.AddContent(12, " Assets Search ");
			}));
			__builder2.AddAttribute(13, "Content", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
				__builder3.OpenElement(14, "div");
				__builder3.AddAttribute(15, "class", "d-flex flex-column align-items-end gap-2");
				__builder3.AddAttribute(16, "style", "max-height:835px; height:100%");
				__builder3.AddAttribute(17, "b-6t3ngd7ran");
				__builder3.OpenComponent<SearchBar2>(18);
				// HandleSearch calls SearchHandler, while the separate Value/ValueChanged pair
				// keeps SearchString equal to the typed text, so Url carries the latest text at
				// the next render.
				__builder3.AddAttribute(19, "HandleSearch", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, SearchHandler)));
				__builder3.AddAttribute(20, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SearchString));
				__builder3.AddAttribute(21, "ValueChanged", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, (__value) => { SearchString = __value; }, SearchString))));
				__builder3.CloseComponent();
				// The name and code lines appear only once SearchHandler has loaded a master. With
				// AssetMasterId null it loads nothing, and a master from an earlier search stays
				// on screen.
				if(assetMaster != null)
				{
					__builder3.OpenElement(22, "div");
					__builder3.AddAttribute(23, "b-6t3ngd7ran");
					__builder3.AddContent(24, " Asset Name: ");
					__builder3.AddContent(25, assetMaster.AssetMasterName);
					__builder3.CloseElement();
					__builder3.AddMarkupContent(26, "\n\t\t\t\t\t");
					__builder3.OpenElement(27, "div");
					__builder3.AddAttribute(28, "b-6t3ngd7ran");
					__builder3.AddContent(29, "Asset Code: ");
					__builder3.AddContent(30, assetMaster.AssetCode);
					__builder3.CloseElement();
				}
				__builder3.OpenComponent<SfGrid<AssetView>>(31);
				__builder3.AddAttribute(32, "AllowPaging", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
				__builder3.AddAttribute(33, "AllowResizing", true);
				__builder3.AddAttribute(34, "Height", "100%");
				__builder3.AddAttribute(35, "Toolbar", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.List<string>>(new System.Collections.Generic.List<string>()
				{
					"ColumnChooser"
				}));
				__builder3.AddAttribute(36, "ShowColumnChooser", true);
				__builder3.AddAttribute(37, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
					__builder4.OpenComponent<GridPageSettings>(38);
					// Paging starts at 20 rows a page with 5 page links in the pager, and the user
					// can switch among 5, 10, 20 and 50 rows.
					__builder4.AddAttribute(39, "PageCount", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5));
					__builder4.AddAttribute(40, "PageSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(20));
					__builder4.AddAttribute(41, "PageSizes", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string[]>(new string[] { "5", "10", "20", "50" }));
					__builder4.CloseComponent();
					__builder4.AddMarkupContent(42, "\n\t\t\t\t\t");
					__builder4.OpenComponent<GridEvents<AssetView>>(43);
					__builder4.AddAttribute(44, "OnRecordClick", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<RecordClickEventArgs<AssetView>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RecordClickEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.AssetView>>(this, OnRecordClicked)));
					__builder4.CloseComponent();
					__builder4.AddMarkupContent(45, "\n\t\t\t\t\t");
					__builder4.OpenComponent<SfDataManager>(46);
					__builder4.AddAttribute(47, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Adaptors>(global::Syncfusion.Blazor.Adaptors.CustomAdaptor));
					__builder4.AddAttribute(48, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
						__builder5.OpenComponent<CustomAdapterV2<AssetView>>(49);
						// Rows come from CustomAdapterV2 rather than a local list. It receives Url
						// with both query values already in it, and its own external search string
						// is fixed to empty, while the typed text travels inside Url.
						__builder5.AddAttribute(50, "ExtraParamsIncluded", true);
						__builder5.AddAttribute(51, "UseExternalSearchString", true);
						__builder5.AddAttribute(52, "ExternalSearchString", "");
						__builder5.AddAttribute(53, "URl", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Url));
						__builder5.CloseComponent();
					}));
					__builder4.CloseComponent();
					__builder4.AddMarkupContent(54, "\n\t\t\t\t\t");
					__builder4.OpenComponent<GridColumns>(55);
					__builder4.AddAttribute(56, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
						__builder5.OpenComponent<GridColumn>(57);
						// Each column is bound by field name alone, so each name must match an
						// AssetView property, and headers and formats are left to the grid's
						// defaults.
						__builder5.AddAttribute(58, "Field", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Id"));
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(59, "\n\t\t\t\t\t\t");
						__builder5.OpenComponent<GridColumn>(60);
						__builder5.AddAttribute(61, "Field", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("AssetName"));
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(62, "\n\t\t\t\t\t\t");
						__builder5.OpenComponent<GridColumn>(63);
						__builder5.AddAttribute(64, "Field", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("AssetValue"));
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(65, "\n\t\t\t\t\t\t");
						__builder5.OpenComponent<GridColumn>(66);
						__builder5.AddAttribute(67, "Field", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("LastDepreciationDate"));
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(68, "\n\t\t\t\t\t\t");
						__builder5.OpenComponent<GridColumn>(69);
						__builder5.AddAttribute(70, "Field", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Qty"));
						__builder5.CloseComponent();
					}));
					__builder4.CloseComponent();
				}));
				// Grid is assigned only once this grid has rendered, so it is null before that;
				// SearchHandler checks for null before calling Refresh.
				__builder3.AddComponentReferenceCapture(71, (__value) => {
					Grid = (global::Syncfusion.Blazor.Grids.SfGrid<global::EldeLin.Blazor.Shared.ViewModels.Accounting.AssetView>)__value;
				}
				);
				__builder3.CloseComponent();
				__builder3.CloseElement();
			}));
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
	}

	[Inject] public IAssetService assetService { get; set; }
	[Parameter] public EventCallback<AssetView> OnProductSelected { get; set; }

	[Parameter] public int? AssetMasterId { get; set; }

	public SfGrid<AssetView> Grid { get; set; }
	/// <summary>
	/// The early return on an equal value stops repeated notifications: when the parent handles
	/// ShowChanged and passes Show back as a parameter, the setter sees the same value and does
	/// nothing. Only a real change, such as false to true, notifies the parent.
	/// </summary>
	[Parameter] public bool Show { get => _show; set {
			if (value == _show)
				return;
			_show = value;
			ShowChanged.InvokeAsync(value);
		} }
	private bool _show { get; set; }
	[Parameter] public EventCallback<bool> ShowChanged { get; set; }
	public AssetMasterView assetMaster { get; set; }
	/// <summary>
	/// For example, AssetMasterId 7 and SearchString "a&amp;b" give
	/// api/FixedAssets/Children?AssetMasterId=7&amp;SearchString=a%26b.
	/// </summary>
	public string Url
	{
		get
		{
			// SearchString is escaped, so a value with '&' or '#' stays one value; a null
			// AssetMasterId gives an empty AssetMasterId value.
			return $"api/FixedAssets/Children?AssetMasterId={AssetMasterId}&SearchString={Uri.EscapeDataString(SearchString ?? string.Empty)}";
		}
	}

	/// <summary>
	/// Works in two steps in order. First it reloads the master header if an id is set, then it
	/// refreshes the grid so the adaptor fetches rows again. The master is replaced only when the
	/// service call returns, and an exception from it skips the refresh.
	/// </summary>
	public async Task SearchHandler()
	{
		if (AssetMasterId.HasValue)
		{
			var ress = await assetService.GetAssetMaster(AssetMasterId.Value);
			assetMaster = ress;
		}
		if (Grid != null)
		{
			await Grid.Refresh();
		}
	}

	public async Task OnRecordClicked(RecordClickEventArgs<AssetView> args)
	{
		// The parent's handler is awaited before Close, so it runs while the dialog is still open.
		// A click with no OnProductSelected bound still closes the dialog.
		await OnProductSelected.InvokeAsync(args.RowData);
		Close();
	}
	/// <summary>
	/// Searches before setting Show. On the first open the grid may not exist yet, in which case
	/// only the master header is loaded here.
	/// </summary>
	public async Task Open()
	{
		await SearchHandler();
		Show = true;
	}

	public void Close()
	{
		Show = false;
	}

	/// <summary>
	/// Sets AssetMasterId from code and renders before searching. StateHasChanged queues a render
	/// and Task.Yield gives it a chance to run, so the adaptor can get the Url with the new id
	/// before Grid.Refresh. A later parent render that passes AssetMasterId overwrites the value
	/// set here.
	/// </summary>
	public async Task SearchByAssetMasterId(int? MasterId)
	{
		AssetMasterId = MasterId;
		StateHasChanged();
		await Task.Yield();
		await SearchHandler();
		Show = true;
	}

	/// <summary>
	/// Starts empty rather than null, so the search bar binds to a string and Url escapes an empty
	/// text.
	/// </summary>
	public string SearchString { get; set; } = string.Empty;
}
