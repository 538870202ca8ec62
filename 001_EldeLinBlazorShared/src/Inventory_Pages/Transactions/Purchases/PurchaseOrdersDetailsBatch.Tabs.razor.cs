/*
 * Renders the tab strip of a purchase order screen into a RenderTreeBuilder. The first tab holds a
 * row-count badge, an action panel that opens on click, and a batch-edit grid over
 * Header.DocumentDetails. A second, payment schedule tab is added only when
 * IsSaleQuotationOrSaleOrder returns true. The markup reads shared state on each render: the
 * header, the selected rows of DetailsGrid, and the isNew, IsApproved and EnableDetailsEdit flags.
 * Grid and tab events are routed back to handlers on this class, and the tooltip and grid
 * instances are captured into members once they are rendered.
 */
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
	public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
	{
		/// <summary>
		/// Builds the whole tab component in one pass. Sequence numbers must stay literal, unique
		/// and increasing within this method so the renderer can match frames between renders; gaps
		/// such as 484 to 536 are allowed.
		/// </summary>
		private void BuildDetailsTabs(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<Syncfusion.Blazor.Navigations.SfTab>(377);
			__builder.AddAttribute(378, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
			{
				__builder2.OpenComponent<Syncfusion.Blazor.Navigations.TabItems>(379);
				__builder2.AddAttribute(380, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
				{
					__builder3.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(381);
					// Hides the Details tab only when ServicesOnly is true and there are no detail
					// rows. For example, ServicesOnly true with 0 rows gives false, and
					// ServicesOnly true with 3 rows gives true. Enumerable.Count throws if
					// DocumentDetails is null, so the header must always carry a collection.
					__builder3.AddAttribute(382, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>((!ServicesOnly || System.Linq.Enumerable.Count(Header.DocumentDetails) > 0)));
					__builder3.AddAttribute(383, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
					{
						__builder4.OpenElement(384, "div");
						__builder4.AddAttribute(385, "class", "d-flex gap-2");

						__builder4.OpenElement(386, "span");
						__builder4.AddContent(387, TranslateTxt("Details"));
						__builder4.CloseElement();

						__builder4.AddMarkupContent(388, "\n                                        ");

						__builder4.OpenElement(389, "span");
						__builder4.AddAttribute(390, "title", "Total of rows");
						__builder4.AddAttribute(391, "class", "badge text-white bg-primary");
						__builder4.AddAttribute(392, "style", "padding-left: .6em;padding-left:.6em;border-radius: 10rem;margin: 1px;");
						// The badge count is recomputed from Header.DocumentDetails on every
						// render, so added or removed rows show up after the next render without
						// extra state.
						__builder4.AddContent(393, System.Linq.Enumerable.Count(Header.DocumentDetails));
						__builder4.CloseElement();
						__builder4.CloseElement();
					}
					));
					__builder3.AddAttribute(394, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
					{
						__builder4.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(395);
						__builder4.AddAttribute(396, "ID", "Tooltip");
						// Target is a CSS id selector built from the translated "Actions" text, so
						// the element the tooltip opens on follows the current translation. The
						// grid below receives the same translated text as its Actions parameter.
						__builder4.AddAttribute(397, "Target", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("#" + TranslateTxt("Actions")));
						__builder4.AddAttribute(398, "OpensOn", "Click");
						__builder4.AddAttribute(399, "Position", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Popups.Position>(Syncfusion.Blazor.Popups.Position.TopLeft));
						__builder4.AddAttribute(400, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
						{
							__builder5.OpenElement(401, "div");
							__builder5.OpenElement(402, "div");
							__builder5.AddAttribute(403, "class", "d-flex flex-row-reverse");
							__builder5.OpenComponent<MdButton>(404);
							__builder5.AddAttribute(405, "CssClass", "e-small actionbtnclose");
							__builder5.AddAttribute(406, "IconClass", "fa-solid fa-times");
							__builder5.AddAttribute(407, "FontSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(1.5D));
							// The close button hands control to CloseActionSplit; the tooltip
							// itself opens on click, per OpensOn above.
							__builder5.AddAttribute(408, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, CloseActionSplit));
							__builder5.AddAttribute(409, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
							{
								__builder6.AddContent(410, TranslateTxt("Close"));
							}
							));
							__builder5.CloseComponent();
							__builder5.CloseElement();
							// Counts the selected grid rows for the label and for the enabled
							// state of the buttons. DetailsGrid is only set after the grid's
							// reference is captured, so on the first render it is null and the
							// count falls back to 0.
							System.Int32 a;
							if (DetailsGrid == null)
							{
								a = 0;
							}
							else
							{
								a = System.Linq.Enumerable.Count(DetailsGrid.SelectedRecords);
							}
							__builder5.OpenElement(411, "h4");
							__builder5.AddAttribute(412, "class", "m-1 p-1");
							__builder5.AddAttribute(413, "style", "color:black");
							__builder5.AddContent(414, TranslateTxt("Selected lines:"));
							__builder5.AddContent(415, " ");
							__builder5.AddContent(416, a);
							__builder5.CloseElement();
							// Excel export is offered only for a saved order (not isNew) with at
							// least one selected row. For example, a new order with 4 selected
							// rows shows no export.
							if (!(isNew) && a != 0)
							{
								__builder5.AddMarkupContent(417, "<br>");

								__builder5.OpenElement(418, "div");
								__builder5.AddAttribute(419, "class", "m-2 row d-flex justify-content-center");
								__builder5.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<PurchaseOrderDetail>>(420);
								__builder5.AddAttribute(421, "IsDisabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>((a <= 0)));
								// The export endpoint is keyed by Header.Id, which is why a new,
								// unsaved order is excluded above.
								__builder5.AddAttribute(422, "URL", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>($"api/PurchaseOrder/HeaderExport/{Header.Id}"));
								__builder5.AddAttribute(423, "FileName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(GetFileExportName()));
								// GetGrid is passed as a delegate rather than a value, so the
								// export component reaches whichever grid GetActiveGrid returns at
								// the moment it calls it, not at render time.
								__builder5.AddAttribute(424, "GetGrid", () => GetActiveGrid());
								__builder5.AddAttribute(425, "ObjectPatameter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(productExcelParameters));
								__builder5.CloseComponent();
								__builder5.CloseElement();
								__builder5.AddMarkupContent(426, "  <br>");
							}

							__builder5.OpenElement(427, "div");
							__builder5.AddAttribute(428, "class", "m-2 row d-flex justify-content-center");
							__builder5.OpenComponent<MdButton>(429);
							__builder5.AddAttribute(430, "IconClass", "fa-solid fa-trash");
							__builder5.AddAttribute(431, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MdButton.Colors>(MdButton.Colors.Red));
							// Delete is disabled when no rows are selected or the document is
							// approved. Confirm asks the user before DeleteSelectedRecords runs,
							// and the grid's own OnDelete below goes to the same handler.
							__builder5.AddAttribute(432, "IsDisabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(a <= 0 || IsApproved));
							__builder5.AddAttribute(433, "FontSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(1.85D));
							__builder5.AddAttribute(434, "CssClass", "cstsize");
							__builder5.AddAttribute(435, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, DeleteSelectedRecords));
							__builder5.AddAttribute(436, "Confirm", true);
							__builder5.AddAttribute(437, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
							{
								__builder6.AddContent(438, TranslateTxt("Delete"));
							}
							));
							__builder5.CloseComponent();
							__builder5.CloseElement();
							// Excel import is shown for a new order or when DocumentStatusId
							// equals 1; any other status hides it entirely rather than disabling
							// it.
							if (isNew || Header.DocumentStatusId == 1)
							{
								__builder5.OpenComponent<ImportPO>(439);
								__builder5.AddAttribute(440, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit));
								__builder5.AddAttribute(441, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(DocumentTypeId));
								// Reads IsDiscountByInvoice.Value, so the header must have this
								// nullable set whenever this branch renders, or an
								// InvalidOperationException is thrown.
								__builder5.AddAttribute(442, "IsDiscountByInvoice", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Header.IsDiscountByInvoice.Value));
								// Imported rows arrive as an IEnumerable of PurchaseOrderDetail
								// through NewExcelDetail and are passed to FillList.
								__builder5.AddAttribute(443, "NewExcelDetail", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IEnumerable<PurchaseOrderDetail>>(this, FillList));
								__builder5.AddAttribute(444, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Import Excel")));
								__builder5.AddAttribute(445, "PDictionary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.Dictionary<System.String, System.String>>(PODictionary));
								__builder5.CloseComponent();
							}
							__builder5.CloseElement();
						}
						));
						// Stores the rendered tooltip in ActionTooltip so other members of the
						// class can reach it. It stays null until after the first render.
						__builder4.AddComponentReferenceCapture(446, (__value) =>
						{
							ActionTooltip = (Syncfusion.Blazor.Popups.SfTooltip)__value;
						}
						);
						__builder4.CloseComponent();

						__builder4.AddMarkupContent(447, "\n\n\t\t\t\t\t\t\t\t");

						__builder4.OpenElement(448, "b");
						__builder4.AddAttribute(449, "class", "d-flex justify-content-end gap-1");
						__builder4.AddMarkupContent(450, "<i class=\"fa-solid fa-mouse-pointer\"></i> ");
						__builder4.AddContent(451, TranslateTxt("Right-Click on a Line for More Actions"));
						__builder4.CloseElement();

						__builder4.AddMarkupContent(452, "\n\n\t\t\t\t\t\t\t\t");

						// The detail grid binds directly to Header.DocumentDetails, so the badge,
						// the Visible check and the grid all read the same collection.
						__builder4.OpenComponent<DetailsGrid<PurchaseOrderDetail>>(453);
						__builder4.AddAttribute(454, "ScreenCode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ScreenCode));
						__builder4.AddAttribute(455, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(DocumentTypeId));
						__builder4.AddAttribute(456, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderDetail>>(Header.DocumentDetails));
						__builder4.AddAttribute(457, "Actions", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Actions")));
						__builder4.AddAttribute(458, "OnAdd", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, AddNewDetail));
						__builder4.AddAttribute(459, "OnDelete", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, DeleteSelectedRecords));
						__builder4.AddAttribute(460, "SelectedRowStockSummary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Application.Shared.StockSummary>(SelectedRowStockSummary));
						// NewCost is taken from PODetailToEdit.Cost on each render, so changes to
						// that object reach the grid only on a re-render.
						__builder4.AddAttribute(461, "NewCost", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Double>>(PODetailToEdit.Cost));
						__builder4.AddAttribute(462, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
						{
							__builder5.OpenComponent<GridEditSettings>(463);
							// All four edit permissions use the same rule, EnableDetailsEdit and
							// not IsApproved, so an approved document is read-only in the grid
							// whatever the edit flag says.
							__builder5.AddAttribute(464, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit && !IsApproved));
							__builder5.AddAttribute(465, "AllowDeleting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit && !IsApproved));
							__builder5.AddAttribute(466, "AllowAdding", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit && !IsApproved));
							__builder5.AddAttribute(467, "AllowEditOnDblClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit && !IsApproved));
							// Batch mode keeps edits client-side until they are committed; new
							// rows appear at the top, no confirm dialog is shown, and editing can
							// move on to the next row.
							__builder5.AddAttribute(468, "NewRowPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.NewRowPosition>(Syncfusion.Blazor.Grids.NewRowPosition.Top));
							__builder5.AddAttribute(469, "ShowConfirmDialog", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
							__builder5.AddAttribute(470, "AllowNextRowEdit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
							__builder5.AddAttribute(471, "Mode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.EditMode>(Syncfusion.Blazor.Grids.EditMode.Batch));
							__builder5.CloseComponent();

							__builder5.AddMarkupContent(472, "\n\n\t\t\t\t\t\t\t\t\t");

							__builder5.OpenComponent<GridEvents<PurchaseOrderDetail>>(473);
							// Batch deletes go to RowDeleted with the before-delete arguments, so
							// that handler runs before the rows leave the batch.
							__builder5.AddAttribute(474, "OnBatchDelete", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.BeforeBatchDeleteArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderDetail>>(this, RowDeleted));
							__builder5.AddAttribute(475, "OnBatchAdd", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.BeforeBatchAddArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderDetail>>(this, () =>
							{
								// Adding a row in the batch clears EnableFullHeaderEdit; nothing
								// here sets it back.
								EnableFullHeaderEdit = false;
							}
							));
							__builder5.AddAttribute(476, "OnToolbarClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
							__builder5.AddAttribute(477, "Created", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Object>(this, GridCreated));
							// Only the selected row's data is forwarded to OnRowSelected; the rest
							// of the event arguments are dropped.
							__builder5.AddAttribute(478, "RowSelected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowSelectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderDetail>>(this, (e) =>
								OnRowSelected(e.Data)
							));
							__builder5.AddAttribute(479, "RowDeselected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowDeselectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderDetail>>(this, () =>
							{
								// Deselection ignores its arguments and calls
								// RefreshAfterRowSelection.
								RefreshAfterRowSelection();
							}
							));
							__builder5.AddAttribute(480, "ContextMenuItemClicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderDetail>>(this, (e) =>
							   GridComp.OnContextMenuClick(e)
							));
							__builder5.AddAttribute(481, "ContextMenuOpen", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ContextMenuOpenEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderDetail>>(this, (e) =>
							{
								// EnableDetailsEdit is passed for both flags of ContextMenuOpen,
								// so the two options it controls are always turned on or off
								// together.
								this.ContextMenuOpen<PurchaseOrderDetail>(e, EnableDetailsEdit, EnableDetailsEdit);
							}
							));
							__builder5.CloseComponent();

							__builder5.AddMarkupContent(482, "\n\n\n\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t");

							__builder5.OpenComponent<GridAggregates>(483);
							// Aggregate rows are rendered by RenderGridAggregates and columns by
							// BuildDetailGridColumns, so column or total changes belong in those
							// methods, not here.
							__builder5.AddAttribute(484, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)RenderGridAggregates);
							__builder5.CloseComponent();

							__builder5.AddMarkupContent(536, "\n\n\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t");

							__builder5.OpenComponent<MdGridColumns>(537);
							__builder5.AddAttribute(538, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)BuildDetailGridColumns);
							__builder5.CloseComponent();
						}
						));
						// Hands the rendered grid instance to CaptureDetailsGridReference; until
						// this runs after a render, the selection count above reads 0.
						__builder4.AddComponentReferenceCapture(953, CaptureDetailsGridReference);
						__builder4.CloseComponent();
					}
					));
					__builder3.CloseComponent();

					// The payment schedule tab is added to the tab list only when
					// IsSaleQuotationOrSaleOrder returns true; otherwise the strip has just the
					// Details tab.
					if (IsSaleQuotationOrSaleOrder())
					{
						__builder3.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(954);
						__builder3.AddAttribute(955, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)BuildPaymentScheduleTabHeader);
						__builder3.AddAttribute(966, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)BuildPaymentScheduleTabContent);
						__builder3.CloseComponent();
					}
					
					__builder3.OpenComponent<TabEvents>(977);
					// Any tab switch calls TabSwitchEvent; the Selecting arguments are ignored, so
					// the switch is not cancelled here.
					__builder3.AddAttribute(978, "Selecting", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, () => TabSwitchEvent()));
					__builder3.CloseComponent();

					__builder3.AddMarkupContent(979, "\n\n\t\t\t\t\t\t");

					__builder3.OpenComponent<TabAnimationSettings>(980);
					__builder3.AddAttribute(981, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
					{
						// An empty TabAnimation keeps the tab component's default animation
						// settings.
						__builder4.OpenComponent<TabAnimation>(982);
						__builder4.CloseComponent();
					}
					));
					__builder3.CloseComponent();
				}
				));
				__builder2.CloseComponent();
			}
			));
			__builder.CloseComponent();
		}
	}
}
