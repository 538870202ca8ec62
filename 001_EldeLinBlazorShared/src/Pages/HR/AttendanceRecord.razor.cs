/*
 * Renders a page for creating, viewing, editing, posting and deleting a monthly attendance record,
 * with its Blazor render tree built by hand in C#. The Id parameter sets the mode. At zero,
 * OnParametersSetAsync loads cost centres, and the page collects cost centre, month and notes. It
 * then hands the employee rows to an embedded AttendanceDetails component, which saves them and
 * reports the new id back through RecCreated. With a positive Id the stored header and its rows
 * load into a Syncfusion grid, batch-editable once IsEdit is set, where absent hours recompute
 * working days. StatusId, IsEdit and screen permissions pick the action buttons, the shouldRender
 * flag gates redraws, and nothing renders until parameters have loaded.
 */
using EldeLin.Blazor.Shared.AccountingPages.Payroll;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Blazored.Toast.Services;
using static EldeLin.Blazor.Shared.helper.DictionaryExtension;

namespace EldeLin.Blazor.Shared.Pages.HR
{
	/// <summary>
	/// Overrides BuildRenderTree directly, so every frame is emitted here with literal sequence
	/// numbers. Blazor diffs renders by these numbers, so each call site must keep its own constant
	/// value.
	/// </summary>
	public class AttendanceRecord : ComponentBase
	{

		/// <summary>
		/// Set when the user selects a cost centre and never reset. RenderGrid waits for it before
		/// showing the employee editor of a new record while cost centres are enabled.
		/// </summary>
		private bool costwaschosen = false;

		private bool shouldRender;
        #region database declaration
        [Inject]
		public CostCenterSevice _CostCenterSevice { get; set; }

        [Inject]
        public AttendanceHeaderView _attendanceHeaderService { get; set; }
        [Parameter]
		public RenderFragment Title { get; set; }
		public IEnumerable<CostCenterView> CostCenterList { get; set; }
		public List<byte?> MonthList { get; set; }

        [Inject]
        public NavigationManager navManager { get; set; }
        [Inject]
        public IToastService toastService { get; set; }

		
		
		/// <summary>
		/// Reference to the child editor shown for a new record, captured in RenderGrid. Save
		/// drives it, and shows a toast instead while it or its AttendanceList is null.
		/// </summary>
		public AttendanceDetails attendanceDetails { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public SharedAuthService sharedAuthService { get; set; }

        [Inject]
        public IAuthService authService { get; set; }

        #endregion

        #region Properties
        public string Notes { get; set; }
		public byte? Month { get; set; }
		public short? Year { get; set; }
		public int? CostCentreId { get; set; }
		/// <summary>
		/// RecCreated setting Id is what turns a just-saved new record into an existing one for
		/// every branch that tests IsOld.
		/// </summary>
		public bool IsOld { get => Id > 0; }
		public bool IsEdit { get; set; }
		/// <summary>
		/// The code gives meaning only to 0 (set by Delete), 1 (keeps ChangeSubmtion false on load)
		/// and 2 (set by Post). It is assigned only on existing-record paths.
		/// </summary>
		public byte? StatusId { get; set; }
		/// <summary>
		/// Passed to VoucherCard as Submitted. It is false for new records and for loaded records
		/// with status 1.
		/// </summary>
		public bool ChangeSubmtion { get; set; }

		public string Message { get; set; }

		public bool allowCostcentre { get; set; }

		private double RowIndex { get; set; }
        public DateTime DateValue { get; set; }
        /// <summary>
        /// Every row's absent-hours box assigns itself here in edit mode, so this holds whichever
        /// box was captured last.
        /// </summary>
        public SfNumericTextBox<short?> AbsentRef { get; set; }
        public SfNumericTextBox<byte?> WdaysRef { get; set; }
        public AttendanceHeaderView AttendanceView { get; set; }
		public SfGrid<AttendanceDtailsView> AttenadanceGrid { get; set; }
        #endregion
        [CascadingParameter]
        public Error Error { get; set; }
        [Parameter]
		public int Id { get; set; }

		/// <summary>
		/// Although declared a parameter, OnParametersSetAsync sets it true after loading, and
		/// BuildRenderTree draws nothing until then.
		/// </summary>
		[Parameter]
		public bool checkRender { get; set; }
		/// <summary>
		/// Permission keys for this screen. Only the presence of "EDIT" and "DELETE" is checked.
		/// </summary>
		public Dictionary<string, string> Perms { get; set; }
        /// <summary>
        /// Display text by English key. Indexer lookups such as ADictionary["Save"] throw
        /// KeyNotFoundException for a missing key; the few labels read through
        /// DictionaryExtension.GetValueOrDefault avoid the indexer.
        /// </summary>
        [Parameter]
        public Dictionary<string, string> ADictionary { get; set; }

		#region Layout
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// An empty tree is returned until OnParametersSetAsync has finished. Without this,
			// RenderActions would read a null Perms on the first render.
			if (!checkRender || Perms == null)
			{
				return;
			}

			builder.OpenComponent<PageTemplate>(0);
			builder.AddAttribute(1, "BodyPadding", "1rem");
			builder.AddAttribute(2, "TopLeft", (RenderFragment)(top => top.AddContent(3, Title)));
			builder.AddAttribute(4, "BottomRight", (RenderFragment)RenderActions);
			// RenderActions uses 5 to 35, so the literals here continue at 36.
			builder.AddAttribute(36, "BottomLeft", (RenderFragment)(bottom =>
			{
				bottom.OpenElement(37, "h3");
				bottom.AddAttribute(38, "class", "title");
				bottom.AddAttribute(39, "style", "font-weight: normal;");
				bottom.AddContent(40, DictionaryExtension.GetValueOrDefault(ADictionary, "If no employee is showing go to salaries page and specify salaries and job type"));
				bottom.CloseElement();
			}));
			builder.AddAttribute(41, "ChildContent", (RenderFragment)RenderVoucher);
			builder.CloseComponent();
		}

		private void RenderActions(RenderTreeBuilder actions)
		{
			// A null StatusId, as on a new record, compares unequal to both 2 and 0, so a new
			// record counts as changeable and gets the Post button too.
			bool canChangeStatus = StatusId != 2 && StatusId != 0;

			// The caller passes the StatusId property, which no new-record path assigns, so this
			// Save stores the header with a null status.
			if (!IsOld)
			{
				actions.OpenComponent<MdButton>(5);
				actions.AddAttribute(6, "Color", MdButton.Colors.Green);
				actions.AddAttribute(7, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(() => Save(StatusId))));
				actions.AddAttribute(8, "IconClass", "fa-solid fa-save");
				actions.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, ADictionary["Save"])));
				actions.CloseComponent();
			}
			else if (!IsEdit && canChangeStatus)
			{
				if (Perms.ContainsKey("EDIT"))
				{
					actions.OpenComponent<MdButton>(11);
					actions.AddAttribute(12, "OnClick", EventCallback.Factory.Create(this, EditAttendance));
					actions.AddAttribute(13, "IconClass", "fa-solid fa-pencil");
					actions.AddAttribute(14, "ChildContent", (RenderFragment)(content => content.AddContent(15, ADictionary["Edit"])));
					actions.CloseComponent();
				}
				if (Perms.ContainsKey("DELETE"))
				{
					actions.OpenComponent<MdButton>(16);
					actions.AddAttribute(17, "Confirm", true);
					actions.AddAttribute(18, "Color", MdButton.Colors.Red);
					actions.AddAttribute(19, "OnClick", EventCallback.Factory.Create(this, Delete));
					actions.AddAttribute(20, "IconClass", "fa-solid fa-trash");
					actions.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddContent(22, ADictionary["Delete"])));
					actions.CloseComponent();
				}
			}

			// This sits outside the if/else above, so the edit-mode Save shows whenever IsEdit is
			// true, whatever the status.
			if (IsEdit)
			{
				actions.OpenComponent<MdButton>(23);
				actions.AddAttribute(24, "Confirm", true);
				actions.AddAttribute(25, "Color", MdButton.Colors.White);
				actions.AddAttribute(26, "OnClick", EventCallback.Factory.Create(this, SaveOldAtt));
				actions.AddAttribute(27, "IconClass", "fa-solid fa-save");
				actions.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddContent(29, ADictionary["Save"])));
				actions.CloseComponent();
			}

			if (canChangeStatus)
			{
				actions.OpenComponent<MdButton>(30);
				actions.AddAttribute(31, "OnClick", EventCallback.Factory.Create(this, Post));
				actions.AddAttribute(32, "Confirm", true);
				actions.AddAttribute(33, "IconClass", "fa-solid fa-clipboard");
				actions.AddAttribute(34, "ChildContent", (RenderFragment)(content => content.AddContent(35, ADictionary["Post"])));
				actions.CloseComponent();
			}
		}

		private void RenderVoucher(RenderTreeBuilder body)
		{
			body.OpenComponent<VoucherCard>(42);
			// OnParametersSetAsync, Post and Delete set ChangeSubmtion and Message. VoucherCard
			// gets them as its submission state and status text.
			body.AddAttribute(43, "Submitted", ChangeSubmtion);
			body.AddAttribute(44, "SubmissionStatusMessage", Message);
			body.AddAttribute(45, "Header", (RenderFragment)(header =>
			{
				// An existing record is titled by its AttendanceCode once loaded; otherwise the
				// generic title is shown.
				if (IsOld && AttendanceView != null)
				{
					header.OpenElement(46, "span");
					header.AddContent(47, AttendanceView.AttendanceCode);
					header.CloseElement();
					return;
				}
				header.OpenElement(48, "span");
				header.AddContent(49, ADictionary["Attendance Record"]);
				header.CloseElement();
			}));
			body.AddAttribute(50, "FirstTable", (RenderFragment)RenderFirstTable);
			body.AddAttribute(99, "SecondTable", (RenderFragment)RenderSecondTable);
			body.AddAttribute(118, "MenuItems", (RenderFragment)(menu =>
			{
				menu.OpenElement(119, "div");
				menu.AddAttribute(120, "class", "active");
				menu.AddContent(121, ADictionary["Employees"]);
				menu.CloseElement();
			}));
			body.AddAttribute(122, "Grid", (RenderFragment)RenderGrid);
			body.CloseComponent();
		}

		private void RenderFirstTable(RenderTreeBuilder table)
		{
			table.OpenElement(51, "tr");
			// With cost centres disabled the row holds only an "All Employees" label and no
			// dropdown, and RenderGrid shows the editor without waiting for a choice.
			if (allowCostcentre)
			{
				table.OpenElement(52, "td");
				table.AddContent(53, ADictionary["Cost Centre"]);
				table.CloseElement();
				table.OpenElement(55, "td");
				if (!IsOld)
				{
					// The dropdown binds CostCentreId two-way. Selecting an item also fires
					// OnValueSelect, whose handler sets costwaschosen and redraws so the employee
					// editor appears.
					table.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int?, CostCenterView>>(56);
					table.AddAttribute(57, "Enabled", !IsOld);
					table.AddAttribute(58, "DataSource", CostCenterList);
					table.AddAttribute(59, "Value", CostCentreId);
					table.AddAttribute(60, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => CostCentreId = value));
					table.AddAttribute(61, "ValueExpression", (Expression<Func<int?>>)(() => CostCentreId));
					table.AddAttribute(62, "ChildContent", (RenderFragment)(dropDown =>
					{
						dropDown.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(63);
						dropDown.AddAttribute(64, "Value", "RefId");
						dropDown.AddAttribute(65, "Text", "CostCentreName");
						dropDown.CloseComponent();
						dropDown.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<int?, CostCenterView>>(67);
						dropDown.AddAttribute(68, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<CostCenterView>>(this, OnValueChange));
						dropDown.CloseComponent();
						dropDown.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(70);
						dropDown.AddAttribute(71, "GroupBy", "DivisionName");
						dropDown.AddAttribute(72, "Text", "CostCentreName");
						dropDown.AddAttribute(73, "Value", "Id");
						dropDown.CloseComponent();
					}));
					table.CloseComponent();
				}
				else if (AttendanceView != null)
				{
					// A stored record without a cost centre is shown as covering all employees.
					if (AttendanceView.CostCentreId.HasValue)
					{
						table.OpenElement(74, "span");
						table.AddContent(75, AttendanceView.CostCentreName);
						table.CloseElement();
					}
					else
					{
						table.OpenElement(76, "span");
						table.AddContent(77, DictionaryExtension.GetValueOrDefault(ADictionary, "All Employees"));
						table.CloseElement();
					}
				}
				table.CloseElement();
			}
			else
			{
				table.OpenElement(78, "span");
				table.AddContent(79, ADictionary["All Employees"]);
				table.CloseElement();
			}
			table.CloseElement();

			if (!IsOld)
			{
				table.OpenElement(80, "tr");
				table.OpenElement(81, "td");
				table.AddContent(82, DictionaryExtension.GetValueOrDefault(ADictionary, "Pick a Date"));
				table.CloseElement();
				table.OpenElement(84, "td");
				table.OpenComponent<Syncfusion.Blazor.Calendars.SfDateTimePicker<DateTime>>(85);
				// Only year and month are shown. The ValueChange event runs datechanged, which
				// copies them into Year and Month; ValueChanged alone updates only DateValue.
				table.AddAttribute(86, "Format", "yyyy-MM");
				table.AddAttribute(87, "Value", DateValue);
				table.AddAttribute(88, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => DateValue = value));
				table.AddAttribute(89, "ValueExpression", (Expression<Func<DateTime>>)(() => DateValue));
				table.AddAttribute(90, "ChildContent", (RenderFragment)(picker =>
				{
					picker.OpenComponent<Syncfusion.Blazor.Calendars.DateTimePickerEvents<DateTime>>(91);
					picker.AddAttribute(92, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.ChangedEventArgs<DateTime>>(this, datechanged));
					picker.CloseComponent();
				}));
				table.CloseComponent();
				table.CloseElement();
				table.CloseElement();
			}

			if (IsOld && AttendanceView != null)
			{
				table.OpenElement(93, "tr");
				table.OpenElement(94, "td");
				table.AddContent(95, ADictionary["Date"]);
				table.CloseElement();
				table.OpenElement(97, "td");
				table.AddContent(98, AttendanceView.Date);
				table.CloseElement();
				table.CloseElement();
			}
		}

		private void RenderSecondTable(RenderTreeBuilder table)
		{
			table.OpenElement(100, "tr");
			table.OpenElement(101, "td");
			table.AddContent(102, ADictionary["Notes"]);
			table.CloseElement();
			table.OpenElement(104, "td");
			// A new record binds the Notes property. An existing one binds AttendanceView.Notes
			// and enables the box only in edit mode, so SaveOldAtt sends the edited notes.
			if (!IsOld)
			{
				table.OpenComponent<SfTextBox>(105);
				table.AddAttribute(106, "Multiline", true);
				table.AddAttribute(107, "Placeholder", ADictionary["Enter your Notes"]);
				table.AddAttribute(108, "Value", Notes);
				table.AddAttribute(109, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Notes = value));
				table.AddAttribute(110, "ValueExpression", (Expression<Func<string>>)(() => Notes));
				table.CloseComponent();
			}
			else if (AttendanceView != null)
			{
				table.OpenComponent<SfTextBox>(111);
				table.AddAttribute(112, "Enabled", IsEdit);
				table.AddAttribute(113, "Multiline", true);
				table.AddAttribute(114, "Placeholder", ADictionary["Enter your Notes"]);
				table.AddAttribute(115, "Value", AttendanceView.Notes);
				table.AddAttribute(116, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AttendanceView.Notes = value));
				table.AddAttribute(117, "ValueExpression", (Expression<Func<string>>)(() => AttendanceView.Notes));
				table.CloseComponent();
			}
			table.CloseElement();
			table.CloseElement();
		}

		private void RenderGrid(RenderTreeBuilder content)
		{
			// CostCentreId, Month and Year go to the child as parameters. Its RecoredCreated
			// callback reports the saved id to RecCreated.
			if (!IsOld && (costwaschosen || !allowCostcentre))
			{
				content.OpenComponent<AttendanceDetails>(123);
				content.AddAttribute(124, "CostCentreId", CostCentreId);
				content.AddAttribute(125, "Month", Month);
				content.AddAttribute(126, "year", Year);
				content.AddAttribute(127, "RecoredCreated", EventCallback.Factory.Create<int>(this, RecCreated));
				content.AddAttribute(128, "AllowCostcentre", allowCostcentre);
				content.AddAttribute(129, "ADictionary", ADictionary);
				// Save needs this captured reference to call the child's update, close and save
				// methods.
				content.AddComponentReferenceCapture(130, component => attendanceDetails = (AttendanceDetails)component);
				content.CloseComponent();
				return;
			}

			if (IsOld && AttendanceView != null)
			{
				// An existing record's rows come from AttendanceView.AttendanceDetails.
				// BatchSaveHandler writes grid edits back into that same list.
				content.OpenComponent<SfGrid<AttendanceDtailsView>>(131);
				content.AddAttribute(132, "DataSource", AttendanceView.AttendanceDetails);
				content.AddAttribute(133, "Height", "100%");
				content.AddAttribute(134, "Width", "100%");
				content.AddAttribute(135, "AllowPaging", true);
				content.AddAttribute(136, "EnableAdaptiveUI", true);
				content.AddAttribute(137, "AdaptiveUIMode", Syncfusion.Blazor.Grids.AdaptiveMode.Mobile);
				content.AddAttribute(138, "RowRenderingMode", Syncfusion.Blazor.Grids.RowDirection.Vertical);
				content.AddAttribute(139, "EnableRtl", _languageHelper.IsRTL);
				content.AddAttribute(140, "ChildContent", (RenderFragment)RenderGridContent);
				// Captured for OnInput, BatchSaveHandler, EndEditOnAttDetails and
				// CalculateWorkingDays, which all use it only after this grid has rendered.
				content.AddComponentReferenceCapture(216, component => AttenadanceGrid = (SfGrid<AttendanceDtailsView>)component);
				content.CloseComponent();
			}
		}

		private void RenderGridContent(RenderTreeBuilder grid)
		{
			grid.OpenComponent<GridEditSettings>(141);
			grid.AddAttribute(142, "ShowConfirmDialog", false);
			grid.AddAttribute(143, "AllowNextRowEdit", true);
			grid.AddAttribute(144, "Mode", Syncfusion.Blazor.Grids.EditMode.Batch);
			// AllowEditing follows IsEdit, so the grid turns editable when EditAttendance redraws.
			// Double-click editing is off, and RecordDoubleClickHandler only stores the row index.
			grid.AddAttribute(145, "AllowEditing", IsEdit);
			grid.AddAttribute(146, "AllowEditOnDblClick", false);
			grid.CloseComponent();

			grid.OpenComponent<GridPageSettings>(148);
			grid.AddAttribute(149, "PageSize", 20);
			grid.CloseComponent();

			grid.OpenComponent<GridEvents<AttendanceDtailsView>>(151);
			// OnBatchSave hands the changed rows to BatchSaveHandler, which copies them into
			// AttendanceView.
			grid.AddAttribute(152, "OnBatchSave", EventCallback.Factory.Create<BeforeBatchSaveArgs<AttendanceDtailsView>>(this, BatchSaveHandler));
			grid.AddAttribute(153, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<AttendanceDtailsView>>(this, RecordDoubleClickHandler));
			grid.CloseComponent();

			grid.OpenComponent<SfToolbar>(155);
			grid.AddAttribute(156, "ChildContent", (RenderFragment)(toolbar =>
			{
				toolbar.OpenComponent<ToolbarItems>(157);
				toolbar.AddAttribute(158, "ChildContent", (RenderFragment)(items =>
				{
					// The toolbar search box sends each input to OnInput, which searches this
					// grid.
					items.OpenComponent<ToolbarItem>(159);
					items.AddAttribute(160, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
					items.AddAttribute(161, "Template", (RenderFragment)(item =>
					{
						item.OpenComponent<SfTextBox>(162);
						item.AddAttribute(163, "Placeholder", ADictionary["Search"]);
						item.AddAttribute(164, "Input", EventCallback.Factory.Create<InputEventArgs>(this, OnInput));
						item.CloseComponent();
					}));
					items.CloseComponent();
				}));
				toolbar.CloseComponent();
			}));
			grid.CloseComponent();

			grid.OpenComponent<GridColumns>(166);
			grid.AddAttribute(167, "ChildContent", (RenderFragment)(columns =>
			{
				// Sequences step by five because AddReadOnlyColumn uses sequence through sequence
				// + 3. The next literal after the last call is 193.
				AddReadOnlyColumn(columns, 168, "PartnerCode", "Code");
				AddReadOnlyColumn(columns, 173, "EmployeeName", "Employee");
				AddReadOnlyColumn(columns, 178, "JobName", "Job Title");
				AddReadOnlyColumn(columns, 183, "Salary", "Salary");
				AddReadOnlyColumn(columns, 188, "DayWorkHours", "Day Working Hours");

				columns.OpenComponent<GridColumn>(193);
				columns.AddAttribute(194, "AllowEditing", true);
				columns.AddAttribute(195, "Field", "AbsentByHours");
				columns.AddAttribute(196, "HeaderText", ADictionary["Absent Hours"]);
				columns.AddAttribute(197, "Template", (RenderFragment<object>)(context => cell =>
				{
					// A context that is not an AttendanceDtailsView falls back to a fresh row that
					// belongs to no list.
					var absent = context as AttendanceDtailsView ?? new AttendanceDtailsView();
					if (IsEdit)
					{
						cell.OpenComponent<SfNumericTextBox<short?>>(198);
						cell.AddAttribute(199, "ID", "Absent");
						cell.AddAttribute(200, "ShowSpinButton", false);
						// The change event recomputes the row's WorkingDays through
						// CalculateWorkingDays. ValueChanged writes the typed hours into the same
						// row object.
						cell.AddAttribute(201, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => CalculateWorkingDays(absent)));
						cell.AddAttribute(202, "Value", absent.AbsentByHours);
						cell.AddAttribute(203, "ValueChanged", EventCallback.Factory.Create<short?>(this, value => absent.AbsentByHours = value));
						cell.AddAttribute(204, "ValueExpression", (Expression<Func<short?>>)(() => absent.AbsentByHours));
						cell.AddComponentReferenceCapture(205, component => AbsentRef = (SfNumericTextBox<short?>)component);
						cell.CloseComponent();
						return;
					}
					cell.OpenElement(206, "span");
					cell.AddContent(207, absent.AbsentByHours);
					cell.CloseElement();
				}));
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(209);
				columns.AddAttribute(210, "AllowEditing", false);
				columns.AddAttribute(211, "Field", "WorkingDays");
				columns.AddAttribute(212, "HeaderText", ADictionary["Working Days"]);
				columns.AddAttribute(213, "Template", (RenderFragment<object>)(context => cell =>
				{
					// Working days are display-only here and change only through
					// CalculateWorkingDays or a batch save.
					var days = context as AttendanceDtailsView;
					cell.OpenElement(214, "span");
					cell.AddContent(215, days.WorkingDays);
					cell.CloseElement();
				}));
				columns.CloseComponent();
			}));
			grid.CloseComponent();
		}

		/// <summary>
		/// Emits one non-editable column on four consecutive sequence numbers from sequence, with
		/// header text looked up by headerKey.
		/// </summary>
		private void AddReadOnlyColumn(RenderTreeBuilder columns, int sequence, string field, string headerKey)
		{
			columns.OpenComponent<GridColumn>(sequence);
			columns.AddAttribute(sequence + 1, "AllowEditing", false);
			columns.AddAttribute(sequence + 2, "Field", field);
			columns.AddAttribute(sequence + 3, "HeaderText", ADictionary[headerKey]);
			columns.CloseComponent();
		}
		#endregion

        /// <summary>
        /// Runs on every parameter set, so a new Id reloads the page's data. The permission keys
        /// for RenderActions are fetched for a fixed screen code.
        /// </summary>
        protected override async Task OnParametersSetAsync()
		{
			allowCostcentre = sharedAuthService.ActiveCompany.EnableCostCenteres;

			Perms = await authService.GetUserScreenPerms("QOQYU");


			if (IsOld == false)
			{
				// A new record starts unsubmitted with no status message. Cost centres are fetched
				// only when the active company enables them.
				ChangeSubmtion = false;
				Message = "";
				if (allowCostcentre)
				{
					CostCenterList = (await _CostCenterSevice.GetCostCenters()).ToList();
				}
			}

			else
			{
				AttendanceView = await _attendanceHeaderService.Get(Id);
				// The status name is used as an ADictionary key for the translated message.
				Message = ADictionary[AttendanceView.StatusName];
				StatusId = AttendanceView.StatusId;
				// Only status 1 leaves the voucher unsubmitted; every other status marks it
				// submitted.
				if (StatusId == 1)
				{
					ChangeSubmtion =false;
				}
				else
				{
					ChangeSubmtion = true;
				}
			}

			// Both flags are set last, so the first visible render follows loading.
			checkRender = true;
			shouldRender = true;
		}
		/// <summary>
		/// Apart from the component's very first render, Blazor draws again only while this returns
		/// true. shouldRender starts false, the end of OnParametersSetAsync, Save, Post, Delete and
		/// EditAttendance set it true, and RecCreated clears it, so any StateHasChanged call made
		/// while it is false draws nothing.
		/// </summary>
		protected override bool ShouldRender()
		{
			return shouldRender;
		}
		/// <summary>
		/// shouldRender is not touched here, so this redraw draws only if the flag is already true,
		/// as it is after OnParametersSetAsync.
		/// </summary>
		public void OnValueChange(Syncfusion.Blazor.DropDowns.SelectEventArgs<CostCenterView> args)
		{
			costwaschosen = true;
			StateHasChanged();
		}

		/// <summary>
		/// AttendanceDetails calls this through RecoredCreated. Setting Id makes IsOld true.
		/// Clearing shouldRender stops the automatic redraw after an EventCallback, so the page
		/// does not switch to the existing-record layout before AttendanceView loads. Save sets the
		/// flag true again afterwards.
		/// </summary>
		private void RecCreated(int value)
		{
			Id = value;
			shouldRender = false;
		}

		public async void OnInput(InputEventArgs args)
		{
			await AttenadanceGrid.SearchAsync(args.Value);
		}

		/// <summary>
		/// The StatusId parameter shadows the property, so the header gets the argument: 2 from
		/// Post, or the property's value from the Save button. The header carries only cost centre,
		/// month, year, notes and status; the employee rows stay with the child, whose
		/// UpdateExternally and CloseEditExternally run before SaveAttendanceDetails.
		/// </summary>
		public async Task Save(byte? StatusId)
		{
			if (attendanceDetails?.AttendanceList != null)
			{
				await attendanceDetails.UpdateExternally();

				var Attendance = new AttendanceHeaderView()
				{
					CostCentreId = CostCentreId,
					Month = Month,
					Year = Year,
					Notes = Notes,
					StatusId = StatusId,


				};

				await attendanceDetails.CloseEditExternally();
				await attendanceDetails.SaveAttendanceDetails(Attendance);
				try
				{
					// Id becomes nonzero when RecCreated receives the saved id. The stored record
					// is then reloaded, the route moves to the record's address, and rendering is
					// re-enabled before the redraw.
					if (Id != 0)
					{
						AttendanceView = await _attendanceHeaderService.Get(Id);
                        // Navigates within the app without a forced reload and adds a history
                        // entry rather than replacing the current one.
                        navManager?.NavigateTo($"ACC/AttendanceRecords/{Id}", false, false);
						shouldRender = true;
                        await InvokeAsync(() =>
						{
							StateHasChanged();
						});
					}
					else
					{
						// Without a new id the page stays in new-record mode. This redraw is
						// requested before shouldRender is set, so it draws only if the flag was
						// already true.
						await InvokeAsync(() =>
						{
							StateHasChanged();
						});
						shouldRender = true;

					}
				}
				catch (Exception ex)
				{
					// Only the reload, navigation and redraw are inside this try; exceptions from
					// the child's save calls reach Save's caller.
					await Error.ProcessError(ex, _languageHelper.IsRTL);
				}


			}
			else
			{
				toastService.ShowInfo(ADictionary["Can not create Attendance Record with Empty employees records"]);
			}
		}



		/// <summary>
		/// A new record is saved with status 2 in one step; an existing one has its status set to 2
		/// by the service and is reloaded. StatusId 2 then hides Edit, Delete and Post through
		/// canChangeStatus.
		/// </summary>
		public async Task Post()
		{
			if (IsOld == false)
			{
				await Save(2);
				// Only a record that was saved is shown posted, as an existing one is below.
				if (IsOld)
				{
					// Here Message takes StatusName as returned, without the ADictionary lookup
					// that OnParametersSetAsync applies.
					Message = AttendanceView.StatusName;
					ChangeSubmtion = true;
					StatusId = 2;
					await InvokeAsync(StateHasChanged);
				}
			}
			else
			{
				// send data to bcakend then display a message 
				await _attendanceHeaderService.ChangeAtendanceStatus(2, Id);
				// Reloaded so that Message shows the status name stored after the change.
				AttendanceView = await _attendanceHeaderService.Get(Id);
				Message = AttendanceView.StatusName;
				ChangeSubmtion = true;
				StatusId = 2;
				shouldRender = true;
				await InvokeAsync(StateHasChanged);

			}
		}

		public async Task Delete()
		{
			// Deletion goes through ChangeAtendanceStatus with status 0, and the record is then
			// reloaded. Status 0 makes canChangeStatus false, so only the edit-mode Save can still
			// appear.
			await _attendanceHeaderService.ChangeAtendanceStatus(0, Id);
			AttendanceView = await _attendanceHeaderService.Get(Id);
			Message = AttendanceView.StatusName;
			ChangeSubmtion = true;
			StatusId = 0;
			// refresh data

			shouldRender = true;
			await InvokeAsync(StateHasChanged);

		}

		/// <summary>
		/// The redraw enables the notes box, grid editing and the absent-hours inputs, and swaps
		/// Edit and Delete for the edit-mode Save.
		/// </summary>
		public async Task EditAttendance()
		{
			IsEdit = true;
			shouldRender = true;
			await InvokeAsync(StateHasChanged);


		}

		/// <summary>
		/// For each changed grid row, the row with the same Id in AttendanceView.AttendanceDetails
		/// takes its WorkingDays and AbsentByHours, so SaveOldAtt sends the edited values.
		/// </summary>
		public async Task BatchSaveHandler(BeforeBatchSaveArgs<AttendanceDtailsView>  Args)
		{

			List<AttendanceDtailsView> updates = Args.BatchChanges.ChangedRecords;
			await AttenadanceGrid.GetBatchChangesAsync();


			foreach (var att in updates)
			{

				var record = AttendanceView.AttendanceDetails.Where(data => data.Id == att.Id).FirstOrDefault();

				record.WorkingDays = att.WorkingDays;
				record.AbsentByHours = att.AbsentByHours;



			}
		}
		/// <summary>
		/// AttenadanceGrid is captured only when the existing-record grid renders, so this needs an
		/// existing record.
		/// </summary>
		public async Task EndEditOnAttDetails()
		{
			await AttenadanceGrid.EndEditAsync();
		}
		/// <summary>
		/// The grid edit is ended before AttendanceView, with its notes and rows, goes to the
		/// service. IsEdit returns to false only on success; a failure shows the exception message
		/// and leaves edit mode on.
		/// </summary>
		public async Task SaveOldAtt()
		{
			try
			{
				await EndEditOnAttDetails();
				await _attendanceHeaderService.Edit(Id, AttendanceView);
				IsEdit = false;
				toastService.ShowSuccess(ADictionary["Changes were saved Successfully"]);
				await InvokeAsync(StateHasChanged);
			}
			catch (Exception ex)
			{

				toastService.ShowError(ex.Message);

			}
		}

		/// <summary>
		/// Assumes a 30-day month with an allowance of DayWorkHours × 30 hours. With 8-hour days
		/// the allowance is 240: 16 absent hours give 16 / 8 = 2 off days and WorkingDays 28, 240
		/// or more give 0, and zero or empty gives 30.
		/// </summary>
		public void CalculateWorkingDays(AttendanceDtailsView attendance)

		{
			if (attendance != null)
			{
				var workinghours = attendance.DayWorkHours * 30;
				var noOfHoursAllowable = Math.Abs(workinghours.Value);
				// A negative entry such as -16 is stored back as 16 before the checks, so it
				// counts as absence.
				attendance.AbsentByHours = Math.Abs(attendance.AbsentByHours.GetValueOrDefault());


				if (attendance.AbsentByHours > 0 && attendance.AbsentByHours < noOfHoursAllowable)
				{

					var OffDays = Math.Round((double)(attendance.AbsentByHours / attendance.DayWorkHours).Value);

					attendance.WorkingDays = Convert.ToByte(30 - OffDays);
					StateHasChanged();
				}
				else if (attendance.AbsentByHours > 0 && attendance.AbsentByHours >= noOfHoursAllowable)
				{
					attendance.WorkingDays = 0;
					StateHasChanged();
				}

				else
				{
					attendance.WorkingDays = 30;
					StateHasChanged();
				}

			}
			AttenadanceGrid.PreventRender(false);
		}
		/// <summary>
		/// Reverses CalculateWorkingDays on a 30-day month. With 8-hour days and 28 working days:
		/// 240 − 224 = 16 absent hours, cast to short?.
		/// </summary>
		public void CalculateAbsentHours(AttendanceDtailsView Wdays)
		{
			if (Wdays != null)
			{
				var noofdaxaWorkHours = 30 * Wdays.DayWorkHours;
				var workedDays = Wdays.WorkingDays * Wdays.DayWorkHours;
				var absenthours = noofdaxaWorkHours - workedDays;
				Wdays.AbsentByHours = (short?)absenthours;

			}

		}
		/// <summary>
		/// Keeps only the picked year and month, matching the yyyy-MM format; day and time are
		/// dropped.
		/// </summary>
		public void datechanged(Syncfusion.Blazor.Calendars.ChangedEventArgs<DateTime> args)
		{
			DateValue = args.Value;
			Year = (short)DateValue.Date.Year;
			Month = (byte)DateValue.Date.Month;

		}

		public void RecordDoubleClickHandler(Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<AttendanceDtailsView> args)
		{
			RowIndex = args.RowIndex;
		}


	}
}
