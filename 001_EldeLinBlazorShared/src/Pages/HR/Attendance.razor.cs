/*
 * Shows attendance header records in a paged grid. BuildRenderTree renders a PagedListTemplate and
 * gives it a route, GetNextSet as its fetch callback, and GridColumns as the fragment that builds
 * the columns from a label dictionary. GetNextSet passes the pagination parameters straight to the
 * injected AttendanceHeaderView's GetAll. CallerId picks an HR or ACC route prefix, both for the
 * template's Route, set in OnInitializedAsync, and for the row navigation in ViewAttendance.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor;

namespace EldeLin.Blazor.Shared.Pages.HR;

[Authorize]
[Layout(typeof(AccountsLayout))]
public class Attendance : ComponentBase {
	[Inject]
	public NavigationManager navManager { get; set; }

	[Inject]
	public AttendanceHeaderView _attendanceHeaderView { get; set; }

	[Inject]
	public LanguageHelper _languageHelper { get; set; }

	[Inject]
	public IDictionaryService DictionarySrv { get; set; }

	[Inject]
	public IToastService ToastService { get; set; }

	[Inject]
	public IAuthService authService { get; set; }

	[Parameter]
	public Dictionary<string, string> Perms { get; set; }
	[CascadingParameter]
	public Error Error { get; set; } = new Error();

	/// <summary>
	/// A value of 1 selects HR routes. OnInitializedAsync treats every other value as ACC, while
	/// ViewAttendance navigates only for 1 or 2.
	/// </summary>
	[Parameter]
	public int CallerId { get; set; } = 1;
	public string Link { get; set; } = string.Empty;
	public PaginationParams Params { get; set; } = new PaginationParams() {
		PageSize = 30
	};

	public MetaData metaData { get; set; } = new MetaData();
	public bool dic { get; set; }
	public List<AttendanceHeaderView> AttendanceRecords { get; set; }
	public SfGrid<AttendanceHeaderView> Grid { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenComponent<PagedListTemplate<AttendanceHeaderView>>(0);
		builder.AddAttribute(1, "Title", "Attendance Records");
		builder.AddAttribute(2, "Route", Link);
		builder.AddAttribute(3, "ScreenCode", "QOQYU");
		builder.AddAttribute(4, "ScreenId", 229);
		// The method is wrapped in an explicit Func so the attribute carries a typed delegate the
		// template can call for each page request.
		builder.AddAttribute(5, "GetItems", new Func<PaginationParams, Task<PagedList<AttendanceHeaderView>>>(GetNextSet));
		builder.AddAttribute(6, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)GridColumns);
		builder.CloseComponent();
	}

	/// <summary>
	/// Each AddColumn call uses three sequence numbers (for example 7, 8, 9), so the separators
	/// take 10, 14 and 18 and the status column starts at 19. This keeps every render-tree sequence
	/// unique and fixed.
	/// </summary>
	private RenderFragment GridColumns(Dictionary<string, string> labels) => columns => {
		AddColumn(columns, 7, "AttendanceCode", DictionaryExtension.GetValueOrDefault(labels, "Code"));
		columns.AddMarkupContent(10, "\n\t\t");
		AddColumn(columns, 11, "CostCentreName", DictionaryExtension.GetValueOrDefault(labels, "Cost Centre"));
		columns.AddMarkupContent(14, "\n\t\t");
		AddColumn(columns, 15, "Date", DictionaryExtension.GetValueOrDefault(labels, "Date"));
		columns.AddMarkupContent(18, "\n\t\t");

		columns.OpenComponent<GridColumn>(19);
		columns.AddAttribute(20, "HeaderText", DictionaryExtension.GetValueOrDefault(labels, "Status"));
		columns.AddAttribute(21, "Template", (RenderFragment<object>)(context => statusBuilder => {
			var record = context as AttendanceHeaderView;
			statusBuilder.OpenComponent<Status>(22);
			// The record's own status name is the key looked up in the labels, so the localized
			// text is shown rather than the raw name.
			statusBuilder.AddAttribute(23, "StatusName", DictionaryExtension.GetValueOrDefault(labels, record.StatusName));
			// StatusId must hold a value for every row, because reading Value on a null nullable
			// throws.
			statusBuilder.AddAttribute(24, "StatusId", record.StatusId.Value);
			statusBuilder.AddAttribute(25, "ModuleCode", "ACC");
			statusBuilder.CloseComponent();
		}));
		columns.CloseComponent();
	};

	private static void AddColumn(RenderTreeBuilder builder, int sequence, string field, string headerText) {
		builder.OpenComponent<GridColumn>(sequence);
		builder.AddAttribute(sequence + 1, "Field", field);
		builder.AddAttribute(sequence + 2, "HeaderText", headerText);
		builder.CloseComponent();
	}

	protected override async Task OnInitializedAsync() {
		dic = true;
		if (CallerId == 1) {
			Link = "HR/AttendanceRecords";
		}
		else {
			Link = "ACC/AttendanceRecords";
		}
	}

	public async Task<PagedList<AttendanceHeaderView>> GetNextSet(PaginationParams paginationParams) {
		return await _attendanceHeaderView.GetAll(paginationParams);
	}

	/// <summary>
	/// The clicked row's Id is appended to the prefix. For example, CallerId 2 with Id 5 navigates
	/// to ACC/AttendanceRecords/5.
	/// </summary>
	public void ViewAttendance(RecordClickEventArgs<AttendanceHeaderView> args) {
		if (CallerId == 2) {
			navManager.NavigateTo($"ACC/AttendanceRecords/{args.RowData.Id}", false);
		}
		else if (CallerId == 1) {
			navManager.NavigateTo($"HR/AttendanceRecords/{args.RowData.Id}", false);
		}
	}
}
