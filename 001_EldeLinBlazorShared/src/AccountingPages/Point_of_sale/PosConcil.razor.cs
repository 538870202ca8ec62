/*
 * Renders a page for creating, viewing, editing, posting and unposting a POS reconciliation header
 * with its payment detail rows, all bound to the single posConcil object. OnInitializedAsync loads
 * the payment types once, and OnParametersSetAsync either starts a blank draft or loads the record
 * for the route Id, then sets Render. Edit takes a snapshot that Discard restores. Save first
 * commits the grid's batch edits, then validates and either updates or creates the record. Post
 * saves first when editing and then posts, while UnPost unposts the voucher. The markup is
 * produced by hand in BuildRenderTree.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.CommonUI;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.Services.AccountingServices;

namespace EldeLin.Blazor.Shared.AccountingPages.Point_of_sale;
[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/PosConcil/new")]
[Route("/PosConcil/{Id:int}")]
public class PosConcil : ComponentBase
{

	/// <summary>
	/// The record that every input, the detail grid and the service calls read from and write to;
	/// it is replaced whenever a record is loaded or a draft is started.
	/// </summary>
	public PosConcilHeader posConcil { get; set; } = new();
	/// <summary>
	/// Snapshot taken by Clone when editing starts, so Discard can put the pre-edit values back.
	/// </summary>
	public PosConcilHeader tempPosConcil { get; set; } = new();

	[Inject] public IToastService toastService { get; set; }
	[Inject] public NavigationManager navigationManager { get; set; }
	/// <summary>
	/// Receives unexpected exceptions from Save, Post and UnPost through ProcessError.
	/// </summary>
	[CascadingParameter] public Error Error { get; set; }

	[Inject] public PosPaymentSetupService PosPaymentSetupService { get; set; }
	[Inject] public PosConcileService posConcileService { get; set; }
	[Inject] public JournalVoucherService journalVoucherService { get; set; }

	[Parameter] public int Id { get; set; }
	/// <summary>
	/// Id stays at the int default of 0 on the /PosConcil/new route, so 0 means an unsaved draft; a
	/// route value of /PosConcil/0 is treated the same way.
	/// </summary>
	public bool IsEditPage { get => Id != 0; }
	public bool IsEditing { get; set; }
	/// <summary>
	/// Stays false until OnParametersSetAsync has chosen or loaded posConcil, and BuildRenderTree
	/// outputs nothing while it is false.
	/// </summary>
	public bool Render { get; set; }
	/// <summary>
	/// Tab captions passed to VoucherCard; "Voucher Details" is appended once the record is posted.
	/// </summary>
	public List<string> Tabs { get; set; } = new() { "Items" };
	/// <summary>
	/// Every caption is looked up here by its English key through
	/// DictionaryExtension.GetValueOrDefault.
	/// </summary>
	public Dictionary<string, string> langDictionry { get; set; } = new();
	/// <summary>
	/// Captured through AddComponentReferenceCapture in BuildRenderTree; RefreshGrid,
	/// CellSelectHandler and the payment type select handler use it.
	/// </summary>
	public SfGrid<PosConcilDetail> PosConcilGrid { get; set; }

	public List<PaymentType> paymentTypes { get; set; } = new List<PaymentType>();



	/// <summary>
	/// Captured from the payment type edit template, so it refers to the combo box of the row
	/// currently being edited; OnFiltering filters through it.
	/// </summary>
	public SfComboBox<short?, PaymentType> ComboObj { get; set; }
	protected override async Task OnInitializedAsync()
	{
		// Loaded once for the component's lifetime, not on each parameter change. The list feeds
		// both the grid's combo box and OnFiltering.
		paymentTypes = await PosPaymentSetupService.GetPaymentTypes();
	}
	protected override async Task OnParametersSetAsync()
	{
	
		// New route: start from an empty record that is already in edit mode, with only the Items
		// tab.
		if (!IsEditPage)
		{
			posConcil = new();
			IsEditing = true;
			Tabs = new() { "Items" };
			Render = true;
			return;

		}
		// Edit route: the record is reloaded on every parameter change, including the navigation
		// Save performs after a create.
		posConcil = await posConcileService.GetPosConcil(Id);
		if (posConcil.IsPosted)
		{


			Tabs.Add("Voucher Details");
		}
		Render = true;
	}
	/// <summary>
	/// Ends and then closes the grid's batch edit, so pending cell changes are written into
	/// posConcil.Details before Save sends them. Any exception is ignored, including one thrown
	/// when no grid reference has been captured yet, so saving still goes ahead.
	/// </summary>
	public async Task RefreshGrid()
	{
		try
		{
			await PosConcilGrid.EndEditAsync();
			await PosConcilGrid.CloseEditAsync();
		}
		catch (Exception)
		{

		}


	}

	public void Clone()
	{
		// The copy comes from PosConcilHeader.Clone, so how deep it goes depends on that method.
		tempPosConcil = posConcil.Clone();
	}
	public void Discard()
	{
		// Restores from a fresh Clone of the snapshot rather than from the snapshot object itself,
		// so the snapshot is not handed to the bindings.
		posConcil = tempPosConcil.Clone();
		IsEditing = false;
	}
	public void EditClickedHandler()
	{
		// The snapshot is taken before editing is switched on, so Discard returns to the values
		// shown before Edit was clicked.
		Clone();
		IsEditing = true;
	}

	/// <summary>
	/// IsPosting decides who handles errors. When it is true, every exception is rethrown so Post
	/// can stop before posting. When it is false, HttpRequestException is ignored,
	/// ApplicationException (validation) becomes a warning toast, and anything else goes to Error.
	/// IsEditing is cleared only on success, so a failed save leaves the form editable.
	/// </summary>
	public async Task Save(bool IsPosting)
	{
		try
		{

			// The grid must be flushed first; otherwise uncommitted batch edits would be missing
			// from the data that is validated and sent.
			await RefreshGrid();
			ValidateData();

			if (IsEditPage)
			{
				await posConcileService.UpdatePosConcil(posConcil);
			}
			else
			{
				// The create call returns the stored record. Its Id is copied back so that Post
				// can use it, because IsEditPage stays false until the navigation changes the
				// route Id.
				var PosConcil = await posConcileService.CreatePosConcil(posConcil);

				posConcil.Id = PosConcil.Id;
				// Navigating to the new record's route sets Id, and OnParametersSetAsync then
				// reloads the record from the service.
				navigationManager.NavigateTo($"PosConcil/{PosConcil.Id}");
			}
			IsEditing = false;
		}
		catch (HttpRequestException)
		{
			if (IsPosting)
				throw;

		}
		catch (ApplicationException e)
		{
			if (IsPosting)
				throw;
			toastService.ShowWarning(e.Message);

		}
		catch (Exception e)
		{
			if (IsPosting)
				throw;
			else
				await Error.ProcessError(e);
		}

	}
	/// <summary>
	/// The only check is that a POS invoice reference was picked in the Reference combo box.
	/// ApplicationException is the type that Save turns into a toast.
	/// </summary>
	public void ValidateData()
	{
		if (posConcil.DocumentId == null)
			throw new ApplicationException("Please select a Pos invoice");
		

	}
	public async Task Post()
	{
		try
		{
			// When the form is being edited, the record is saved first with IsPosting true. A
			// failed save therefore throws into the catches below, and the post call is never
			// made.
			if (IsEditing)
			{
				await Save(true);
			}
			// On an edit page the route Id is used; on a new page it is the Id that Save copied
			// from the create response. For example, a draft saved as Id 15 is posted as 15.
			PosConcilHeader response = await posConcileService.PostPosConcil(IsEditPage ? Id : posConcil.Id);
			// Only the voucher lines are taken from the response. The status is set locally to 2 /
			// "Posted" instead of reloading the record.
			posConcil.VoucherDetails = response.VoucherDetails;

			Tabs.Add("Voucher Details");
			posConcil.StatusId = 2;
			posConcil.StatusName = "Posted";
		}
		catch (HttpRequestException)
		{
		}
		catch (ApplicationException e)
		{
			toastService.ShowWarning(e.Message);
		}
		catch (Exception e)
		{
			await Error.ProcessError(e);

		}
	}

	/// <summary>
	/// Sends the route Id to the journal voucher service. On success the tabs drop back to Items
	/// only and StatusId is set locally to 1.
	/// </summary>
	public async Task UnPost()
	{

		try
		{
			

			await journalVoucherService.UnPostVoucher(Id);
			Tabs = new() { "Items" };
			posConcil.StatusId = 1;

		}
		catch (Exception e)
		{
			await Error.ProcessError(e);
		}

	}



	/// <summary>
	/// DocumentId is already set by the combo box's ValueChanged binding. This handler copies the
	/// chosen invoice's Amount and Reference into the header, and those are then shown read-only.
	/// </summary>
	public void RefChosenHandler(SelectEventArgs<PosInvoiceRef> args)
	{
		var selectedRef = args.ItemData;
		posConcil.Amount = selectedRef.Amount;
		posConcil.ExternalCode = selectedRef.Reference;

		}
	/// <summary>
	/// Replaces the combo box's built-in filtering. It runs a case-insensitive "contains" on
	/// PaymentTypeName over the preloaded paymentTypes and passes the result through ComboObj.
	/// Empty text uses an empty Query, which shows the full list.
	/// </summary>
	private async Task OnFiltering(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
	{
		args.PreventDefaultAction = true;

		Query query = new Query();
		query = (new Query().Where(new WhereFilter { Field = "PaymentTypeName", Operator = "contains", value = args.Text, IgnoreCase = true }));

		query = !string.IsNullOrEmpty(args.Text) ? query : new Query();
		await this.ComboObj.FilterAsync(paymentTypes, query);
	}


	/// <summary>
	/// Puts the first selected cell straight into edit mode, so one click starts editing without a
	/// double-click. It assumes at least one selected cell. Example: a selection at row 2, cell 1
	/// leads to EditCell(2, columnNames[1]).
	/// </summary>
	public async Task CellSelectHandler(CellSelectEventArgs<PosConcilDetail> args)
	{
		var GridInstance = PosConcilGrid;
		List<(int RowIndex, int CellIndex)> indexes = await GridInstance.GetSelectedRowCellIndexes();

		// Get the row and cell indexes from the result
		int CurrentEditRowIndex = indexes[0].RowIndex;
		int CurrentEditCellIndex = indexes[0].CellIndex;

		// Obtain the column names based on the index
		List<string> columnNames = await GridInstance.GetColumnFieldNames();
		await GridInstance.EditCell(CurrentEditRowIndex, columnNames[CurrentEditCellIndex]);
	}

	/// <summary>
	/// Sequence numbers are fixed per source position and must not change between renders, because
	/// Blazor's diffing matches output by them.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (!Render)
			return;

		builder.OpenComponent<PageTemplate>(0);
		builder.AddAttribute(1, "BodyPadding", "10px");
		builder.AddAttribute(2, "BottomLeft", (RenderFragment)(left =>
		{
			// In edit mode the left side shows Discard and Save; otherwise it shows only Edit.
			if (IsEditing)
			{
				left.OpenComponent<MdButton>(3);
				left.AddAttribute(4, "OnClick", EventCallback.Factory.Create(this, Discard));
				left.AddAttribute(5, "IconClass", "fa-solid fa-times");
				left.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(7, DictionaryExtension.GetValueOrDefault(langDictionry, "Discard"))));
				left.CloseComponent();

				left.OpenComponent<MdButton>(8);
				left.AddAttribute(9, "Color", MdButton.Colors.White);
				left.AddAttribute(10, "IconClass", "fa-solid fa-save");
				// Called with false, so Save reports its own errors here instead of rethrowing.
				left.AddAttribute(11, "OnClick", EventCallback.Factory.Create(this, () => Save(false)));
				left.AddAttribute(12, "ChildContent", (RenderFragment)(content => content.AddContent(13, DictionaryExtension.GetValueOrDefault(langDictionry, "Save"))));
				left.CloseComponent();
				return;
			}

			left.OpenComponent<MdButton>(14);
			left.AddAttribute(15, "OnClick", EventCallback.Factory.Create(this, EditClickedHandler));
			left.AddAttribute(16, "IconClass", "fa-solid fa-pencil");
			left.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(18, DictionaryExtension.GetValueOrDefault(langDictionry, "Edit"))));
			left.CloseComponent();
		}));
		builder.AddAttribute(19, "BottomRight", (RenderFragment)(right =>
		{
			// Post is offered until the record is posted and UnPost after that, whether or not the
			// form is in edit mode.
			if (!posConcil.IsPosted)
			{
				right.OpenComponent<MdButton>(20);
				right.AddAttribute(21, "OnClick", EventCallback.Factory.Create(this, Post));
				right.AddAttribute(22, "IconClass", "fa-solid fa-clipboard");
				right.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddContent(24, DictionaryExtension.GetValueOrDefault(langDictionry, "Post"))));
				right.CloseComponent();
				return;
			}

			right.OpenComponent<MdButton>(25);
			right.AddAttribute(26, "OnClick", EventCallback.Factory.Create(this, UnPost));
			right.AddAttribute(27, "IconClass", "fa-solid fa-arrow-rotate-left");
			right.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddContent(29, DictionaryExtension.GetValueOrDefault(langDictionry, "UnPost"))));
			right.CloseComponent();
		}));
		builder.AddAttribute(30, "ChildContent", (RenderFragment)(body =>
		{
			body.OpenComponent<VoucherCard>(31);
			body.AddAttribute(32, "Tabs", Tabs);
			body.AddAttribute(33, "SubmissionStatusMessage", posConcil.StatusName);
			body.AddAttribute(34, "Submitted", posConcil.IsPosted);
			body.AddAttribute(35, "Header", (RenderFragment)(header =>
			{
				header.OpenComponent<Title>(36);
				header.AddAttribute(37, "ChildContent", (RenderFragment)(title =>
				{
					// A record that is not yet saved is titled with the "Draft" caption; a saved
					// one shows its VoucherCode.
					if (!IsEditPage)
					{
						title.AddContent(38, DictionaryExtension.GetValueOrDefault(langDictionry, "Draft"));
						return;
					}
					title.AddContent(39, posConcil.VoucherCode);
				}));
				header.CloseComponent();
			}));
			body.AddAttribute(40, "FirstTable", (RenderFragment)(table =>
			{
				table.OpenComponent<TableItem>(41);
				table.AddAttribute(42, "Label", DictionaryExtension.GetValueOrDefault(langDictionry, "Reference"));
				table.AddAttribute(43, "ChildContent", (RenderFragment)(cell =>
				{
					// The reference can be changed only while editing an unposted record;
					// otherwise ExternalCode, filled by RefChosenHandler, is shown as text.
					if (IsEditing && !posConcil.IsPosted)
					{
						cell.OpenComponent<SfComboBox<int?, PosInvoiceRef>>(44);
						cell.AddAttribute(45, "Enabled", IsEditing);
						cell.AddAttribute(46, "Autofill", true);
						cell.AddAttribute(47, "AllowFiltering", true);
						cell.AddAttribute(48, "EnableVirtualization", true);
						cell.AddAttribute(49, "ShowClearButton", false);
						cell.AddAttribute(50, "Query", new Query());
						cell.AddAttribute(51, "Value", posConcil.DocumentId);
						cell.AddAttribute(52, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => posConcil.DocumentId = value));
						cell.AddAttribute(53, "ValueExpression", (Expression<Func<int?>>)(() => posConcil.DocumentId));
						cell.AddAttribute(54, "ChildContent", (RenderFragment)(combo =>
						{
							combo.OpenComponent<SfDataManager>(55);
							// Items come from api/PosConcil/Ref through the custom adaptor with
							// virtualization. The selected item's Id goes to DocumentId and its
							// Reference is the displayed text.
							combo.AddAttribute(56, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
							combo.AddAttribute(57, "ChildContent", (RenderFragment)(manager =>
							{
								manager.OpenComponent<CustomAdaptor<PosInvoiceRef>>(58);
								manager.AddAttribute(59, "Url", "api/PosConcil/Ref");
								manager.CloseComponent();
							}));
							combo.CloseComponent();

							combo.OpenComponent<ComboBoxFieldSettings>(60);
							combo.AddAttribute(61, "Text", "Reference");
							combo.AddAttribute(62, "Value", "Id");
							combo.CloseComponent();

							combo.OpenComponent<ComboBoxEvents<int?, PosInvoiceRef>>(63);
							combo.AddAttribute(64, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<PosInvoiceRef>>(this, RefChosenHandler));
							combo.CloseComponent();
						}));
						cell.CloseComponent();
						return;
					}

					cell.OpenElement(65, "div");
					cell.AddContent(66, posConcil.ExternalCode);
					cell.CloseElement();
				}));
				table.CloseComponent();

				table.OpenComponent<TableItem>(67);
				table.AddAttribute(68, "Label", DictionaryExtension.GetValueOrDefault(langDictionry, "Amount"));
				table.AddAttribute(69, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenElement(70, "div");
					// Amount has no input; it changes only through RefChosenHandler.
					cell.AddContent(71, posConcil.Amount);
					cell.CloseElement();
				}));
				table.CloseComponent();
			}));
			body.AddAttribute(72, "SecondTable", (RenderFragment)(table =>
			{
				table.OpenComponent<TableItem>(73);
				table.AddAttribute(74, "Label", DictionaryExtension.GetValueOrDefault(langDictionry, "Comments"));
				table.AddAttribute(75, "ChildContent", (RenderFragment)(cell =>
				{
					// Unlike Reference and Date, Comments and Description stay editable in edit
					// mode even after posting.
					if (!IsEditing)
					{
						cell.OpenElement(76, "div");
						cell.AddContent(77, posConcil.Comments);
						cell.CloseElement();
						return;
					}

					cell.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(78);
					cell.AddAttribute(79, "Value", posConcil.Comments);
					cell.AddAttribute(80, "ValueChanged", EventCallback.Factory.Create<string>(this, value => posConcil.Comments = value));
					cell.AddAttribute(81, "ValueExpression", (Expression<Func<string>>)(() => posConcil.Comments));
					cell.CloseComponent();
				}));
				table.CloseComponent();

				table.OpenComponent<TableItem>(82);
				table.AddAttribute(83, "Label", DictionaryExtension.GetValueOrDefault(langDictionry, "Description"));
				table.AddAttribute(84, "ChildContent", (RenderFragment)(cell =>
				{
					if (!IsEditing)
					{
						cell.OpenElement(85, "div");
						cell.AddContent(86, posConcil.Description);
						cell.CloseElement();
						return;
					}

					cell.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(87);
					cell.AddAttribute(88, "Value", posConcil.Description);
					cell.AddAttribute(89, "ValueChanged", EventCallback.Factory.Create<string>(this, value => posConcil.Description = value));
					cell.AddAttribute(90, "ValueExpression", (Expression<Func<string>>)(() => posConcil.Description));
					cell.CloseComponent();
				}));
				table.CloseComponent();
			}));
			body.AddAttribute(91, "ThirdTable", (RenderFragment)(table =>
			{
				table.OpenComponent<TableItem>(92);
				table.AddAttribute(93, "Label", DictionaryExtension.GetValueOrDefault(langDictionry, "Date"));
				table.AddAttribute(94, "ChildContent", (RenderFragment)(cell =>
				{
					// Date follows the same rule as Reference: editable only while editing an
					// unposted record.
					if (IsEditing && !posConcil.IsPosted)
					{
						cell.OpenComponent<MdDatePicker>(95);
						cell.AddAttribute(96, "Value", posConcil.Date);
						cell.AddAttribute(97, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => posConcil.Date = value));
						cell.CloseComponent();
						return;
					}

					cell.OpenElement(98, "div");
					cell.AddContent(99, posConcil.Date.ToShortDateString());
					cell.CloseElement();
				}));
				table.CloseComponent();
			}));
			body.AddAttribute(100, "Grid", (RenderFragment)(grid =>
			{
				grid.OpenComponent<VoucherTab>(101);
				grid.AddAttribute(102, "Tab", DictionaryExtension.GetValueOrDefault(langDictionry, "Items"));
				grid.AddAttribute(103, "ChildContent", (RenderFragment)(tab =>
				{
					// The grid edits posConcil.Details in batch mode. Adding, deleting and editing
					// are allowed only while editing an unposted record, and changes stay pending
					// until RefreshGrid ends the edit.
					tab.OpenComponent<SfGrid<PosConcilDetail>>(104);
					tab.AddAttribute(105, "AllowSelection", true);
					tab.AddAttribute(106, "DataSource", posConcil.Details);
					tab.AddAttribute(107, "Height", "auto");
					tab.AddAttribute(108, "Width", "100%");
					tab.AddAttribute(109, "Toolbar", new List<string> { "Add" });
					tab.AddAttribute(110, "ChildContent", (RenderFragment)(settings =>
					{
						settings.OpenComponent<GridSelectionSettings>(111);
						settings.AddAttribute(112, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Both);
						settings.CloseComponent();

						settings.OpenComponent<GridEvents<PosConcilDetail>>(113);
						settings.AddAttribute(114, "CellSelected", EventCallback.Factory.Create<CellSelectEventArgs<PosConcilDetail>>(this, CellSelectHandler));
						settings.CloseComponent();

						settings.OpenComponent<GridEditSettings>(115);
						settings.AddAttribute(116, "AllowNextRowEdit", true);
						settings.AddAttribute(117, "ShowConfirmDialog", false);
						settings.AddAttribute(118, "NewRowPosition", NewRowPosition.Bottom);
						settings.AddAttribute(119, "AllowAdding", IsEditing && !posConcil.IsPosted);
						settings.AddAttribute(120, "AllowDeleting", IsEditing && !posConcil.IsPosted);
						settings.AddAttribute(121, "AllowEditing", IsEditing && !posConcil.IsPosted);
						settings.AddAttribute(122, "Mode", EditMode.Batch);
						settings.CloseComponent();

						settings.OpenComponent<GridColumns>(123);
						settings.AddAttribute(124, "ChildContent", (RenderFragment)(columns =>
						{
							// The hidden TempKey column is the grid's primary key; the payment
							// type select handler uses it to find the row to update.
							columns.OpenComponent<GridColumn>(125);
							columns.AddAttribute(126, "Visible", false);
							columns.AddAttribute(127, "Field", "TempKey");
							columns.AddAttribute(128, "IsPrimaryKey", true);
							columns.CloseComponent();

							columns.OpenComponent<GridColumn>(129);
							columns.AddAttribute(130, "Field", "PaymentTypeName");
							columns.AddAttribute(131, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionry, "Payment Type"));
							columns.AddAttribute(132, "EditTemplate", (RenderFragment<object>)(context => template =>
							{
								// The edit context is the row being edited, and the combo box
								// binds straight to that row's PaymentTypeId.
								var item = context as PosConcilDetail;
								template.OpenComponent<SfComboBox<short?, PaymentType>>(133);
								template.AddAttribute(134, "AllowCustom", true);
								template.AddAttribute(135, "AllowFiltering", true);
								template.AddAttribute(136, "DataSource", paymentTypes);
								template.AddAttribute(137, "Value", item.PaymentTypeId);
								template.AddAttribute(138, "ValueChanged", EventCallback.Factory.Create<short?>(this, value => item.PaymentTypeId = value));
								template.AddAttribute(139, "ValueExpression", (Expression<Func<short?>>)(() => item.PaymentTypeId));
								template.AddAttribute(140, "ChildContent", (RenderFragment)(combo =>
								{
									combo.OpenComponent<ComboBoxFieldSettings>(141);
									combo.AddAttribute(142, "Text", "PaymentTypeName");
									combo.AddAttribute(143, "Value", "Id");
									combo.CloseComponent();

									combo.OpenComponent<ComboBoxEvents<short?, PaymentType>>(144);
									combo.AddAttribute(145, "Filtering", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.FilteringEventArgs>(this, OnFiltering));
									// Sets both the Id and the display name on the row, writes the
									// row back to the grid by TempKey, and ends the edit so the
									// PaymentTypeName column shows the new choice.
									combo.AddAttribute(146, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<PaymentType>>(this, async args =>
									{
										item.PaymentTypeId = args.ItemData.Id;
										item.PaymentTypeName = args.ItemData.PaymentTypeName;
										await PosConcilGrid.SetRowDataAsync(item.TempKey, item);
										await PosConcilGrid.EndEditAsync();
									}));
									combo.CloseComponent();
								}));
								template.AddComponentReferenceCapture(147, reference => ComboObj = (SfComboBox<short?, PaymentType>)reference);
								template.CloseComponent();
							}));
							columns.CloseComponent();

							columns.OpenComponent<GridColumn>(148);
							columns.AddAttribute(149, "Field", "Amount");
							columns.AddAttribute(150, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionry, "Amount"));
							columns.CloseComponent();

							// The delete command column is added only while editing.
							if (IsEditing)
							{
								columns.OpenComponent<GridColumn>(151);
								columns.AddAttribute(152, "Width", "50");
								columns.AddAttribute(153, "ChildContent", (RenderFragment)(column =>
								{
									column.OpenComponent<GridCommandColumns>(154);
									column.AddAttribute(155, "ChildContent", (RenderFragment)(commands =>
									{
										commands.OpenComponent<GridCommandColumn>(156);
										commands.AddAttribute(157, "Type", CommandButtonType.Delete);
										commands.AddAttribute(158, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
										commands.CloseComponent();
									}));
									column.CloseComponent();
								}));
								columns.CloseComponent();
							}
						}));
						settings.CloseComponent();
					}));
					tab.AddComponentReferenceCapture(159, reference => PosConcilGrid = (SfGrid<PosConcilDetail>)reference);
					tab.CloseComponent();
				}));
				grid.CloseComponent();

				grid.OpenComponent<VoucherTab>(160);
				grid.AddAttribute(161, "Tab", DictionaryExtension.GetValueOrDefault(langDictionry, "Voucher Details"));
				grid.AddAttribute(162, "ChildContent", (RenderFragment)(tab =>
				{
					tab.OpenComponent<VoucherDetailsGrid>(163);
					// Shows the voucher lines from the record, or the ones Post copied in from its
					// response.
					tab.AddAttribute(164, "VoucherDetails", posConcil.VoucherDetails);
					tab.AddAttribute(165, "LDictionary", langDictionry);
					tab.CloseComponent();
				}));
				grid.CloseComponent();
			}));
			body.CloseComponent();
		}));
		builder.CloseComponent();
	}


}
