/*
 * Shows divisions in an outer Syncfusion grid and, under each division row, a grid of that
 * division's cost centres, with add and edit done in dialogs and saved through the cost centre
 * service. OnInitializedAsync loads the dictionary, all cost centres and all divisions, then sets
 * Cdic so the page body can render. The render tree is built by hand: HasScreen and Perm wrap the
 * page, and Perm passes a permissions dictionary down to every grid builder. Every detail grid
 * binds to the same costCentreDtos list and filters it by division. Saves are caught in
 * ActionBeginHandler, sent to the service, and followed by a full reload of that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using System.Net.Http.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Services.Contracts;
using Blazored.Toast.Services;
using ISO3166;
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Utilities;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{

	/// <summary>
	/// Requires an authenticated user, renders inside AccountsLayout and is reached at /CostCentre.
	/// </summary>
	[Authorize]
	[Layout(typeof(AccountsLayout))]
	[Route("/CostCentre")]
	public class CostCentre : ComponentBase
	{
		/// <summary>
		/// Set only by the reference capture of division 1's detail grid, so it is null until that
		/// detail row has rendered; Cancel, Save and the toolbar handler all call into it.
		/// </summary>
		public SfGrid<EldeLin.Blazor.Shared.ViewModels.Accounting.CostCenterView> CostCentreGrid { get; set; }
		/// <summary>
		/// Holds cost centres for every division; each detail grid receives the whole list and
		/// narrows it with a Query instead of getting its own list.
		/// </summary>
		public List<CostCenterView> costCentreDtos { get; set; } = new List<CostCenterView>();
		public SfGrid<DivisionView> DivisionGrid { get; set; }
		public List<DivisionView> divisions { get; set; } = new List<DivisionView>();
		//Toolbar
		public List<string> CostCenterToolbar { get; set; } =  new List<string>();
			
		//  dictionary
		public Dictionary<string, string> CDictionary { get; set; }
		public Dictionary<string, string> Perms { get; set; }
		//Services
		[Inject] private HttpClient Http { get; set; }

		[Inject]
		public CostCenterSevice costCenterSevice { get; set; }
	
		[Inject]
		public IDictionaryService DictionaryService { get; set; }

		[Inject]
		public IAuthService authService { get; set; }

		[Inject]
		public LanguageHelper _languageHelper { get; set; }
		[Inject]
		public IToastService ToastService { get; set; }
		//Components
		[CascadingParameter] public Error Error { get; set; } = new Error();
		/// <summary>
		/// Stays false until every load in OnInitializedAsync succeeds; RenderPage draws nothing
		/// while it is false, so CDictionary is never indexed before it is loaded.
		/// </summary>
		public bool Cdic { get; set; }
		/// <summary>
		/// Passed to HasScreen; the Perm component gets "ACCR" as a separate literal, so changing
		/// this value does not change the permission lookup.
		/// </summary>
		public string screencode { get; set; } = "ACCR";
		/// <summary>
		/// Passed to ScreenExplantionComp, while OnInitializedAsync requests dictionary 73 with its
		/// own literal.
		/// </summary>
		public int screenid { get; set; } = 73;

		/// <summary>
		/// Checked once in OnInitializedAsync to decide whether the Add label goes into
		/// CostCenterToolbar.
		/// </summary>
		public byte? DivisionId { get; set; } = 1;

		/// <summary>
		/// Emitted as raw markup after the Perm component, so these rules render after the page
		/// body.
		/// </summary>
		private const string PageStyle =
			"<style>\n" +
			"\t.e-dialog .e-btn.e-flat, .e-css.e-btn.e-flat {\n\t\tbackground-color: transparent;\n\t\tborder-color: transparent;\n\t\tcolor: blue;\n\t}\n\n" +
			"\t.e-dlg-overlay {\n\t\tdisplay: flex;\n\t\tflex-direction: row;\n\t\tjustify-content: space-around;\n\t\talign-items: baseline;\n\t\talign-content: space-between;\n\t\tflex-wrap: wrap;\n\t\tgap: 12px;\n\t\tbackground: #FFFFFF 0% 0% no-repeat padding-box;\n\t\tbox-shadow: 0px 3px 6px #00000029;\n\t\tborder: 2px solid #BCE0FD;\n\t\tborder-radius: 11px;\n\t\topacity: 0.6;\n\t}\n\n" +
			"\t.unit-container {\n\t\tbackground: #FFFFFF 0% 0% no-repeat padding-box;\n\t\tbox-shadow: 0px 0px 6px #0000004A;\n\t\tborder-radius: 10px;\n\t\topacity: 1;\n\t\tpadding: 10px;\n\t\tdisplay: flex;\n\t\tflex-direction: column;\n\t}\n\n" +
			"\t.unit-details-container {\n\t\tbackground: #FFFFFF 0% 0% no-repeat padding-box;\n\t\tborder-color: #BCE0FD;\n\t\tborder-style: solid;\n\t\tborder-width: 1px;\n\t\topacity: 1;\n\t\tpadding: 10px;\n\t\tdisplay: flex;\n\t\tflex-direction: row;\n\t}\n\n" +
			"\t.details-container-item {\n\t\tflex-grow: 6;\n\t\tmargin: 5px;\n\t}\n\n" +
			"\t.flex-direction-col {\n\t\tflex-direction: row;\n\t}\n\n" +
			"\t.input-field {\n\t\twidth: 100%;\n\t}\n\n" +
			"\t.e-toolbar .e-toolbar-items {\n\t\tbackground-color: none;\n\t}\n\n" +
			"\t.colorBlue {\n\t\tcolor: #2699FB;\n\t}\n\n" +
			"\t.colorRed {\n\t\tcolor: #DE0F0F;\n\t}\n\n" +
			"\ttr {\n\t\tbackground: #FFFFFF 0% 0% no-repeat padding-box;\n\t\tborder-radius: 7px;\n\t\topacity: 1;\n\t\tpadding: 1px;\n\t\tmargin: 10px;\n\t\tfont: normal normal bold 12px/18px Arial;\n\t}\n\n" +
			"\ttd {\n\t\tcolor: blue;\n\t}\n\n" +
			"\t.e-gridheader {\n\t\theight: 0;\n\t}\n\n" +
			"\t.e-grid .e-rowcell:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-detailrowcollapse:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-detailrowexpand:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-gridcontent .e-rowdragdrop:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-gridheader .e-rowdragdrop:not(.e-editedbatchcell):not(.e-updatedtd), .e-grid .e-emptyrow:not(.e-editedbatchcell):not(.e-updatedtd) {\n\t\tcolor: #2699FB;\n\t}\n" +
			"</style>";

		/// <summary>
		/// Loads in order: dictionary, cost centres, divisions. If any call throws, Cdic stays
		/// false and the page body stays empty.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{	
			 
			try
			{
				
				CDictionary = await DictionaryService.GetDictionary(73);
				costCentreDtos = (await costCenterSevice.GetCostCenters()).ToList();
			   divisions = (await costCenterSevice.GetDivisions()).ToList();
			   // Indexing CDictionary throws KeyNotFoundException if "Add" is missing; the catch
			   // below handles it like a load failure.
			   if (DivisionId == 1) { CostCenterToolbar.Add(CDictionary["Add"]); }
			   Cdic = true;
			}
			catch (Exception ex)
			{
				// Hands the exception to the cascading Error component together with the current
				// RTL direction.
				await this.Error.ProcessError(ex,_languageHelper.IsRTL);
			}
		}

		/// <summary>
		/// Closes the open edit dialog on division 1's grid without saving.
		/// </summary>
		public async Task Cancel()
		{
			await this.CostCentreGrid.CloseEditAsync();
		}
		public async Task Save()
		{
			// Ending the edit raises a Save action, which ActionBeginHandler then persists.
			await this.CostCentreGrid.EndEditAsync();
		}
		/// <summary>
		/// Runs on the division grid's DataBound event and opens every detail row, so each
		/// division's cost centres show without a click.
		/// </summary>
		public async void databoundHandler()
		{
			await this.DivisionGrid.ExpandAllDetailRowAsync();
		}
		/// <summary>
		/// Handles only Save requests, from either the add dialog or the edit dialog; every other
		/// grid action passes through untouched.
		/// </summary>
		public async Task ActionBeginHandler(ActionEventArgs<CostCenterView> Args)
		{
			try
			{
				if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
				{
					// The grid sets Action to "Add" for a new record; any other value is treated
					// as an update of an existing record.
					if (Args.Action == "Add")
					{
						// Cancel is true while the service call and reload run and is cleared only
						// after both succeed, so if either throws, the catch leaves Cancel true
						// and the grid drops its own save.
						Args.Cancel = true;
						// Every saved cost centre is assigned to division 1, whatever division row
						// it was opened from.
						Args.Data.DivisionId = 1;
						await this.costCenterSevice.AddCostCenter(Args.Data);
						// Reloads the full list so ids set by the service appear, then redraws the
						// captured grid.
						costCentreDtos = (await costCenterSevice.GetCostCenters()).ToList();
						await this.CostCentreGrid.Refresh();
						Args.Cancel = false;
						ToastService.ShowSuccess(CDictionary["Cost Centre added successfully"]);
					}
					else
					{
						Args.Cancel = true;
						// Same forced division as the add branch before the update is sent.
						Args.Data.DivisionId = 1;
						await this.costCenterSevice.UpdateCostCentre(Args.Data);
						costCentreDtos = (await costCenterSevice.GetCostCenters()).ToList();
						await this.CostCentreGrid.Refresh();
						Args.Cancel = false;
						ToastService.ShowSuccess(CDictionary["Cost Centre saved successfully"]);
					}
				}

			}
			catch (Exception ex)
			{
				// As in OnInitializedAsync, errors here are passed to Error.ProcessError.
				await this.Error.ProcessError(ex, _languageHelper.IsRTL);
			}
		}
		/// <summary>
		/// A record with Id 0 is treated as new: Id 0 gives "Add New Cost Center", and Id 5 named
		/// "Sales" gives "Edit Sales".
		/// </summary>
		public string GetHeaderText(CostCenterView costCenterView)
		{
			if (costCenterView.Id == 0)
			{
				return "Add New Cost Center";
			}
			else
			{
				return "Edit " + costCenterView.CostCentreName;
			}
		}

		/// <summary>
		/// Every toolbar click adds a record, because the toolbar built below has only the Add
		/// item.
		/// </summary>
		public async Task ToolbarClickHandler(ClickEventArgs args)
		{
			await CostCentreGrid.AddRecordAsync();
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Sequence numbers 0–8 are fixed literals so Blazor's diffing can match frames between
			// renders.
			builder.OpenComponent<HasScreen>(0);
			builder.AddAttribute(1, "RedirectRoute", "");
			builder.AddAttribute(2, "ReqScreenCode", screencode);
			builder.CloseComponent();
			builder.AddMarkupContent(3, "\n\n");
			builder.OpenComponent<Perm>(4);
			builder.AddAttribute(5, "ScreenCode", "ACCR");
			// Perm calls this fragment with its permissions dictionary; the ADD and EDIT keys
			// checked further down come from it.
			builder.AddAttribute(6, "ChildContent", (RenderFragment<Dictionary<string, string>>)(permissions => page => RenderPage(page, permissions)));
			builder.CloseComponent();
			builder.AddMarkupContent(7, "\n\n");
			builder.AddMarkupContent(8, PageStyle);
		}

		private void RenderPage(RenderTreeBuilder builder, Dictionary<string, string> permissions)
		{
			// Returns before any frame is written, leaving the Perm content empty until loading
			// finishes.
			if (!Cdic)
			{
				return;
			}

			builder.AddMarkupContent(0, "<div></div>\n\t\t");
			builder.OpenElement(1, "h3");
			builder.AddAttribute(2, "style", "margin: 2rem;");
			builder.AddContent(3, CDictionary["Cost Centre"]);
			builder.CloseElement();
			builder.OpenComponent<ScreenExplantionComp>(4);
			builder.AddAttribute(5, "Screenid", screenid);
			builder.CloseComponent();
			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "style", "margin: 2rem;");
			// Guards on the cost centre list, although the grid opened here binds to divisions.
			if (costCentreDtos != null)
			{
				builder.OpenComponent<SfGrid<DivisionView>>(8);
				builder.AddAttribute(9, "ID", "Divisions");
				builder.AddAttribute(10, "DataSource", divisions);
				builder.AddAttribute(11, "EnableRtl", _languageHelper.IsRTL);
				builder.AddAttribute(12, "ChildContent", (RenderFragment)(grid => RenderDivisionGridContent(grid, permissions)));
				// Keeps the division grid so databoundHandler can expand its detail rows.
				builder.AddComponentReferenceCapture(13, value => DivisionGrid = (SfGrid<DivisionView>)value);
				builder.CloseComponent();
			}
			builder.CloseElement();
		}

		private void RenderDivisionGridContent(RenderTreeBuilder builder, Dictionary<string, string> permissions)
		{
			builder.OpenComponent<GridEvents<DivisionView>>(0);
			builder.AddAttribute(1, "DataBound", EventCallback.Factory.Create<object>(this, databoundHandler));
			builder.CloseComponent();

			builder.OpenComponent<GridColumns>(2);
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(columns =>
			{
				// Left-to-right layouts show DivisionName and right-to-left layouts show
				// DivisionName2. Each branch has its own sequence numbers, so switching direction
				// replaces the column instead of reusing it.
				if (!_languageHelper.IsRTL)
				{
					columns.OpenComponent<GridColumn>(0);
					columns.AddAttribute(1, "Field", "DivisionName");
					columns.AddAttribute(2, "HeaderText", "Divisions");
					columns.CloseComponent();
				}
				else
				{
					columns.OpenComponent<GridColumn>(3);
					columns.AddAttribute(4, "Field", "DivisionName2");
					columns.AddAttribute(5, "HeaderText", "Divisions");
					columns.CloseComponent();
				}
			}));
			builder.CloseComponent();

			builder.OpenComponent<GridTemplates>(4);
			// The detail context is cast to DivisionView; anything else falls back to an empty
			// DivisionView, so no division match is guaranteed for it.
			builder.AddAttribute(5, "DetailTemplate", (RenderFragment<object>)(context => detail =>
				RenderCostCentreGrid(detail, context as DivisionView ?? new DivisionView(), permissions)));
			builder.CloseComponent();
		}

		private void RenderCostCentreGrid(RenderTreeBuilder builder, DivisionView costcentervar, Dictionary<string, string> permissions)
		{
			builder.OpenComponent<SfGrid<CostCenterView>>(0);
			builder.AddAttribute(1, "ID", "CostCentres");
			builder.AddAttribute(2, "DataSource", costCentreDtos);
			// Filters the shared list to rows whose DivisionId equals this division's Id, case-
			// and accent-sensitive. For example, division 2 shows only cost centres with
			// DivisionId 2.
			builder.AddAttribute(3, "Query", new Query().Where("DivisionId", "equal", costcentervar.Id, false, false));
			builder.AddAttribute(4, "EnableRtl", _languageHelper.IsRTL);
			builder.AddAttribute(5, "ChildContent", (RenderFragment)(grid => RenderCostCentreGridContent(grid, costcentervar, permissions)));
			// Only the division 1 grid, which holds the Add toolbar and edit button, is kept in
			// CostCentreGrid; Cancel, Save and the toolbar act on that one.
			builder.AddComponentReferenceCapture(6, value => { if (costcentervar.Id == 1) CostCentreGrid = (SfGrid<CostCenterView>)value; });
			builder.CloseComponent();
		}

		private void RenderCostCentreGridContent(RenderTreeBuilder builder, DivisionView costcentervar, Dictionary<string, string> permissions)
		{
			builder.OpenComponent<GridEvents<CostCenterView>>(0);
			builder.AddAttribute(1, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<CostCenterView>>(this, ActionBeginHandler));
			builder.CloseComponent();

			builder.OpenComponent<GridEditSettings>(2);
			builder.AddAttribute(3, "Mode", Syncfusion.Blazor.Grids.EditMode.Dialog);
			// Adding and editing are allowed by permission on every division's grid, but only
			// division 1 gets the buttons that start them.
			builder.AddAttribute(4, "AllowAdding", permissions.ContainsKey("ADD"));
			builder.AddAttribute(5, "AllowEditing", permissions.ContainsKey("EDIT"));
			builder.AddAttribute(6, "AllowEditOnDblClick", false);
			builder.CloseComponent();

			builder.OpenComponent<GridTemplates>(7);
			builder.AddAttribute(8, "ToolbarTemplate", (RenderFragment<object>)(DetailContext => toolbar =>
			{
				// The Add toolbar appears only on division 1's grid and only when the user holds
				// ADD.
				if (costcentervar.Id == 1 && permissions.ContainsKey("ADD"))
				{
					toolbar.OpenComponent<SfToolbar>(0);
					toolbar.AddAttribute(1, "ChildContent", (RenderFragment)(toolbarContent =>
					{
						toolbarContent.OpenComponent<ToolbarEvents>(0);
						toolbarContent.AddAttribute(1, "Clicked", EventCallback.Factory.Create<ClickEventArgs>(this, ToolbarClickHandler));
						toolbarContent.CloseComponent();
						toolbarContent.OpenComponent<ToolbarItems>(2);
						toolbarContent.AddAttribute(3, "ChildContent", (RenderFragment)(items =>
						{
							items.OpenComponent<ToolbarItem>(0);
							items.AddAttribute(1, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
							items.AddAttribute(2, "Id", "Add");
							items.AddAttribute(3, "TooltipText", CDictionary["Add"]);
							items.AddAttribute(4, "PrefixIcon", "e-icons e-plus");
							items.AddAttribute(5, "Text", CDictionary["Add"]);
							items.CloseComponent();
						}));
						toolbarContent.CloseComponent();
					}));
					toolbar.CloseComponent();
				}
			}));
			builder.CloseComponent();

			builder.OpenComponent<GridColumns>(9);
			builder.AddAttribute(10, "ChildContent", (RenderFragment)(columns =>
			{
				columns.OpenComponent<GridColumn>(0);
				// The hidden Id column is the primary key the grid uses to find the row being
				// edited.
				columns.AddAttribute(1, "IsPrimaryKey", true);
				columns.AddAttribute(2, "Field", "Id");
				columns.AddAttribute(3, "HeaderText", "ID");
				columns.AddAttribute(4, "Visible", false);
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(5);
				columns.AddAttribute(6, "Field", "CostCentreName");
				columns.AddAttribute(7, "HeaderText", "");
				columns.CloseComponent();

				columns.OpenComponent<GridColumn>(8);
				columns.AddAttribute(9, "ShowInColumnChooser", false);
				columns.AddAttribute(10, "HeaderText", CDictionary["Operations"]);
				columns.AddAttribute(11, "ChildContent", (RenderFragment)(column =>
				{
					column.OpenComponent<GridCommandColumns>(0);
					column.AddAttribute(1, "ChildContent", (RenderFragment)(commands =>
					{
						// The edit command button appears only for division 1 and only with the
						// EDIT permission; other divisions get an empty Operations column.
						if (costcentervar.Id == 1 && permissions.ContainsKey("EDIT"))
						{
							commands.OpenComponent<GridCommandColumn>(0);
							commands.AddAttribute(1, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Edit);
							commands.AddAttribute(2, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-edit", CssClass = "e-flat" });
							commands.CloseComponent();
						}
					}));
					column.CloseComponent();
				}));
				columns.CloseComponent();
			}));
			builder.CloseComponent();
		}
	
	}

}
