/*
 * Builds the column set of an order's detail-line grid by emitting MdGridColumn components into a
 * RenderTreeBuilder, left to right in the order they are added. BuildDetailGridColumns is a member
 * of a partial class, so it reads flags, templates and key-down handlers that live on the rest of
 * the component, such as EnableDetailsEdit, Header and the two currencies. Identity, line number,
 * product, packing, quantity and stock columns are added in every case. The pricing, discount, tax
 * and total columns follow only when the document is neither a quotation nor a delivery order, and
 * some of them change with the document kind, the discount mode and the currency.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using System.Net.Http.Json;

using Microsoft.AspNetCore.Components.Forms;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
	public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
	{
		/// <summary>
		/// Adds every detail column in display order. Each sequence number is a fixed literal,
		/// which lets Blazor's diffing match each column to the same frame on the next render. The
		/// gaps between numbers do no harm, but numbers computed at runtime would break that
		/// matching.
		/// </summary>
		private void BuildDetailGridColumns(RenderTreeBuilder builder)
		{
			// The grid uses TempKey, not Id, as each row's primary key. The column is hidden and
			// kept out of the column chooser, so users can never display it.
			builder.OpenComponent<MdGridColumn>(539);
			builder.AddAttribute(540, "Field", "TempKey");
			builder.AddAttribute(541, "IsPrimaryKey", true);
			builder.AddAttribute(542, "Visible", false);
			builder.AddAttribute(543, "ShowInColumnChooser", false);
			builder.CloseComponent();
			// Emits only whitespace text between column components. It does not change column
			// order or behavior.
			builder.AddMarkupContent(544, "\n\t\t\t\t\t\t\t\t\t\t\t");

			// Id stays on the row as a hidden, non-editable column that is also kept out of the
			// chooser.
			builder.OpenComponent<MdGridColumn>(545);
			builder.AddAttribute(546, "Field", "Id");
			builder.AddAttribute(547, "AllowEditing", false);
			builder.AddAttribute(548, "Visible", false);
			builder.AddAttribute(549, "ShowInColumnChooser", false);
			builder.CloseComponent();
			builder.AddMarkupContent(550, "\n\n\t\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t\t\t");

			// The line-number column is read-only and fixed at 55 pixels. It renders through
			// LineNumberTemplate rather than showing the raw field.
			builder.OpenComponent<MdGridColumn>(551);
			builder.AddAttribute(552, "HeaderText", "#");
			builder.AddAttribute(553, "Field", "LineNumber");
			builder.AddAttribute(554, "TextAlign", TextAlign.Left);
			builder.AddAttribute(555, "AutoFit", true);
			builder.AddAttribute(556, "AllowEditing", false);
			builder.AddAttribute(557, "Width", "55");
			builder.AddAttribute(558, "MinWidth", "55");
			// Key presses in this cell go to LineNumberKeyDown. Because the callback is created
			// with this as its receiver, the component re-renders after the handler finishes.
			builder.AddAttribute(559, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, LineNumberKeyDown));
			// AddAttribute takes the value as object, so the cast is needed to give the method
			// group the RenderFragment<object> delegate type that Template expects.
			builder.AddAttribute(560, "Template", (RenderFragment<object>)LineNumberTemplate);
			builder.CloseComponent();
			builder.AddMarkupContent(567, "\n\n\n\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t\t");

			// This column has no Field and no header text, and it is hidden and kept out of the
			// chooser. Its only content is HeaderTaxTypeTemplate.
			builder.OpenComponent<MdGridColumn>(568);
			builder.AddAttribute(569, "Visible", false);
			builder.AddAttribute(570, "ShowInColumnChooser", false);
			builder.AddAttribute(571, "Template", (RenderFragment<object>)HeaderTaxTypeTemplate);
			builder.CloseComponent();
			builder.AddMarkupContent(572, "\n\n\n\n\n\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t\t");

			// Product code can be edited only while EnableDetailsEdit is true. Sorting and the
			// chooser are both off, so users cannot sort rows by this column or hide it.
			builder.OpenComponent<MdGridColumn>(573);
			builder.AddAttribute(574, "HeaderText", TranslateTxt("Product Code"));
			builder.AddAttribute(575, "Field", "ProductCode");
			builder.AddAttribute(576, "AllowEditing", EnableDetailsEdit);
			builder.AddAttribute(577, "AutoFit", true);
			builder.AddAttribute(578, "MinWidth", "150");
			builder.AddAttribute(579, "AllowSorting", false);
			builder.AddAttribute(580, "ShowInColumnChooser", false);
			builder.AddAttribute(581, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, ProductUnitKeyDown));
			builder.AddAttribute(582, "Template", (RenderFragment<object>)ProductCodeTemplate);
			// ProductCodeColumnTemplate() is invoked here, unlike the cast method groups. A new
			// edit fragment is therefore created each time these columns are built.
			builder.AddAttribute(585, "EditTemplate", ProductCodeColumnTemplate());
			builder.CloseComponent();
			builder.AddMarkupContent(597, "\n\n\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t\t");

			// Product name uses the same EnableDetailsEdit rule and has its own display template,
			// edit template and key handler.
			builder.OpenComponent<MdGridColumn>(598);
			builder.AddAttribute(599, "HeaderText", TranslateTxt("Product Name"));
			builder.AddAttribute(600, "Field", "ProductName");
			builder.AddAttribute(601, "AllowEditing", EnableDetailsEdit);
			builder.AddAttribute(602, "AutoFit", true);
			builder.AddAttribute(603, "MinWidth", "200");
			builder.AddAttribute(604, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, ProductKeyDown));
			builder.AddAttribute(605, "Template", (RenderFragment<object>)ProductNameTemplate);
			builder.AddAttribute(609, "EditTemplate", (RenderFragment<object>)ProductEditTemplate);
			builder.CloseComponent();
			builder.AddMarkupContent(623, "\n\n\t\t\t\t\t\t\t\t\t\t");

			// Category is read-only and hidden by default. Unlike the other columns here that
			// start hidden, it is listed in the chooser, so a user can show it. It shares
			// LineNumberKeyDown with the line-number column.
			builder.OpenComponent<MdGridColumn>(624);
			builder.AddAttribute(625, "HeaderText", TranslateTxt("Category"));
			builder.AddAttribute(626, "Field", "CategoryName");
			builder.AddAttribute(627, "AllowEditing", false);
			builder.AddAttribute(628, "ShowInColumnChooser", true);
			builder.AddAttribute(629, "AutoFit", true);
			builder.AddAttribute(630, "Visible", false);
			builder.AddAttribute(631, "MinWidth", "200");
			builder.AddAttribute(632, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, LineNumberKeyDown));
			builder.AddAttribute(633, "Template", CategoryTemplate);
			builder.CloseComponent();
			builder.AddMarkupContent(636, "\n\n\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t\t");

			// The Packing header shows UnitName at a fixed 150 pixels. When details are editable,
			// it is edited through UnitNameEditTemplate.
			builder.OpenComponent<MdGridColumn>(637);
			builder.AddAttribute(638, "HeaderText", TranslateTxt("Packing"));
			builder.AddAttribute(639, "Field", "UnitName");
			builder.AddAttribute(640, "AutoFit", true);
			builder.AddAttribute(641, "AllowSorting", false);
			builder.AddAttribute(642, "AllowEditing", EnableDetailsEdit);
			builder.AddAttribute(643, "ShowInColumnChooser", false);
			builder.AddAttribute(644, "MinWidth", "150");
			builder.AddAttribute(645, "Width", "150");
			builder.AddAttribute(646, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, UnitNameKeyDown));
			builder.AddAttribute(647, "Template", (RenderFragment<object>)UnitNameTemplate);
			builder.AddAttribute(657, "EditTemplate", (RenderFragment<object>)UnitNameEditTemplate);
			builder.CloseComponent();
			builder.AddMarkupContent(667, "\n\n\n\n\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t\t");

			// The quantity column is 90 pixels wide and editable under EnableDetailsEdit. Its
			// editor comes from QtyColumnTemplate(), which is called at build time.
			builder.OpenComponent<MdGridColumn>(668);
			builder.AddAttribute(669, "HeaderText", TranslateTxt("Qty"));
			builder.AddAttribute(670, "Field", "Qty");
			builder.AddAttribute(671, "AllowEditing", EnableDetailsEdit);
			builder.AddAttribute(672, "MinWidth", "90");
			builder.AddAttribute(673, "Width", "90");
			builder.AddAttribute(674, "ShowInColumnChooser", false);
			builder.AddAttribute(675, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, QtyKeyDown));
			builder.AddAttribute(676, "Template", (RenderFragment<object>)QtyTemplate);
			builder.AddAttribute(680, "EditTemplate", QtyColumnTemplate());
			builder.CloseComponent();
			builder.AddMarkupContent(691, "\n\n\n\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\t\t\t");

			// Stock Qty shows PrevStockConverted through PrevStockTemplate. It is read-only and
			// hidden at the start.
			builder.OpenComponent<MdGridColumn>(692);
			builder.AddAttribute(693, "HeaderText", TranslateTxt("Stock Qty"));
			builder.AddAttribute(694, "Field", "PrevStockConverted");
			builder.AddAttribute(695, "AllowEditing", false);
			builder.AddAttribute(696, "Visible", false);
			builder.AddAttribute(697, "MinWidth", "91");
			builder.AddAttribute(698, "Width", "91");
			builder.AddAttribute(699, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, PrevStockKeyDown));
			builder.AddAttribute(700, "Template", (RenderFragment<object>)PrevStockTemplate);
			builder.CloseComponent();

			// The cost, price, discount, tax and total columns are added only for documents that
			// are neither quotations nor delivery orders. For those two kinds the grid ends at
			// Stock Qty. Example: IsDeliveryOrder true with IsQoutation false makes this test
			// false, so nothing below is added.
			if (!IsQoutation && !IsDeliveryOrder)
			{
				// The Price column binds a different field by document kind. Sale quotations and
				// sale orders bind Price and may have a read-only Cost column before it. All other
				// kinds bind UnitCost under the same Price header.
				if (IsSaleQuotationOrSaleOrder())
				{
					// When AllowViewAvgCost() is false, the Cost column is not added at all. It is
					// not merely hidden, so it cannot be revealed from the chooser either.
					if (AllowViewAvgCost())
					{
						builder.OpenComponent<MdGridColumn>(712);
						builder.AddAttribute(713, "HeaderText", TranslateTxt("Cost"));
						builder.AddAttribute(714, "Field", "UnitCost");
						builder.AddAttribute(715, "AllowEditing", false);
						builder.AddAttribute(716, "Visible", !IsQoutation);
						builder.AddAttribute(717, "MinWidth", "90");
						builder.AddAttribute(718, "Width", "90");
						builder.AddAttribute(719, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, AvgCostKeyDown));
						builder.AddAttribute(720, "Template", (RenderFragment<object>)AvgCostTemplate);
						builder.CloseComponent();
					}

					// For sale documents, Price is editable under EnableDetailsEdit, and its
					// editor comes from InternalColumnTemplate().
					builder.OpenComponent<MdGridColumn>(723);
					builder.AddAttribute(724, "HeaderText", TranslateTxt("Price"));
					builder.AddAttribute(725, "Field", "Price");
					builder.AddAttribute(726, "AllowEditing", EnableDetailsEdit);
					builder.AddAttribute(727, "Visible", !IsQoutation);
					builder.AddAttribute(728, "MinWidth", "90");
					builder.AddAttribute(729, "Width", "90");
					builder.AddAttribute(730, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, PriceKeyDown));
					builder.AddAttribute(731, "Template", (RenderFragment<object>)PriceTemplate);
					builder.AddAttribute(734, "EditTemplate", InternalColumnTemplate());
					builder.CloseComponent();
				}
				else
				{
					// Outside sale documents, UnitCost acts as the editable price. It is kept out
					// of the chooser so it cannot be hidden.
					builder.OpenComponent<MdGridColumn>(744);
					builder.AddAttribute(745, "HeaderText", TranslateTxt("Price"));
					builder.AddAttribute(746, "Field", "UnitCost");
					builder.AddAttribute(747, "AllowEditing", EnableDetailsEdit);
					builder.AddAttribute(748, "Visible", !IsQoutation);
					builder.AddAttribute(749, "MinWidth", "90");
					builder.AddAttribute(750, "Width", "90");
					builder.AddAttribute(751, "ShowInColumnChooser", false);
					builder.AddAttribute(752, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, UnitCostKeyDown));
					builder.AddAttribute(753, "EditTemplate", UnitCostColumnTemplate());
					builder.AddAttribute(763, "Template", (RenderFragment<object>)UnitCostTemplate);
					builder.CloseComponent();
				}

				// Prev Price is read-only and hidden at the start, and it is shown through
				// PrevPriceTemplate.
				builder.OpenComponent<MdGridColumn>(767);
				builder.AddAttribute(768, "HeaderText", TranslateTxt("Prev Price"));
				builder.AddAttribute(769, "Field", "PrevPrice");
				builder.AddAttribute(770, "AllowEditing", false);
				builder.AddAttribute(771, "Visible", false);
				builder.AddAttribute(772, "MinWidth", "92");
				builder.AddAttribute(773, "Width", "92");
				builder.AddAttribute(774, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, PrevPriceKeyDown));
				builder.AddAttribute(775, "Template", (RenderFragment<object>)PrevPriceTemplate);
				builder.CloseComponent();

				// Amount is never editable, and its display comes from AmountTemplate.
				builder.OpenComponent<MdGridColumn>(778);
				builder.AddAttribute(779, "Field", "Amount");
				builder.AddAttribute(780, "AllowEditing", false);
				builder.AddAttribute(781, "HeaderText", TranslateTxt("Amount"));
				builder.AddAttribute(782, "MinWidth", "100");
				builder.AddAttribute(783, "Width", "100");
				builder.AddAttribute(784, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, AmountKeyDown));
				builder.AddAttribute(785, "Template", (RenderFragment<object>)AmountTemplate);
				builder.CloseComponent();

				// Both discount columns depend on Header.IsDiscountByInvoice. When it is false,
				// they are visible and are editable only if EnableDetailsEdit is also true. When
				// it is true, they are hidden and read-only. Example: false with EnableDetailsEdit
				// false gives visible but read-only columns.
				builder.OpenComponent<MdGridColumn>(788);
				// The translated word is joined to a literal " %", so the percent sign is never
				// passed to TranslateTxt.
				builder.AddAttribute(789, "HeaderText", TranslateTxt("Discount") + " %");
				builder.AddAttribute(790, "Field", "DiscountPercentage");
				builder.AddAttribute(791, "HeaderTextAlign", TextAlign.Center);
				builder.AddAttribute(792, "AllowEditing", Header.IsDiscountByInvoice == false && EnableDetailsEdit);
				builder.AddAttribute(793, "Visible", Header.IsDiscountByInvoice == false);
				builder.AddAttribute(794, "MinWidth", "110");
				builder.AddAttribute(795, "Width", "110");
				builder.AddAttribute(796, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, DiscountKeyDown));
				builder.AddAttribute(797, "EditTemplate", DiscountPercentageColumnTemplate());
				builder.AddAttribute(806, "Template", (RenderFragment<object>)DiscountTemplate);
				builder.CloseComponent();
				builder.AddMarkupContent(809, "\n\t\t\t\t\t\t\t\t\t\t\t");

				// The discount amount column displays through BeginningBalanceRF and edits through
				// DiscountAmountTemplate. DiscountAmountTemplate is passed without a cast.
				builder.OpenComponent<MdGridColumn>(810);
				builder.AddAttribute(811, "HeaderText", TranslateTxt("Discount"));
				builder.AddAttribute(812, "Field", "DiscountAmount");
				builder.AddAttribute(813, "AllowEditing", Header.IsDiscountByInvoice == false && EnableDetailsEdit);
				builder.AddAttribute(814, "Visible", Header.IsDiscountByInvoice == false);
				builder.AddAttribute(815, "MinWidth", "151");
				builder.AddAttribute(816, "Width", "151");
				builder.AddAttribute(817, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, DiscountAmountKeyDown));
				builder.AddAttribute(818, "Template", (RenderFragment<object>)BeginningBalanceRF);
				builder.AddAttribute(821, "EditTemplate", DiscountAmountTemplate);
				builder.CloseComponent();

				// Sub Net follows the same IsDiscountByInvoice visibility rule as the discount
				// columns, but it is never editable.
				builder.OpenComponent<MdGridColumn>(830);
				builder.AddAttribute(831, "Field", "FxNetAfterDiscount");
				builder.AddAttribute(832, "AllowEditing", false);
				builder.AddAttribute(833, "HeaderText", TranslateTxt("Sub Net"));
				builder.AddAttribute(834, "Visible", Header.IsDiscountByInvoice == false);
				builder.AddAttribute(835, "MinWidth", "100");
				builder.AddAttribute(836, "Width", "100");
				builder.AddAttribute(837, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnKeyDownBeginningBalance));
				builder.AddAttribute(838, "Template", (RenderFragment<object>)BeginningbalanceEditTemplate);
				builder.CloseComponent();

				// Tax % and Tax are both read-only and hidden at the start. Tax % still supplies
				// TaxPercentageTemplate as its edit template.
				builder.OpenComponent<MdGridColumn>(841);
				builder.AddAttribute(842, "HeaderText", TranslateTxt("Tax") + " %");
				builder.AddAttribute(843, "Field", "TaxPercentage");
				builder.AddAttribute(844, "Visible", false);
				builder.AddAttribute(845, "AllowEditing", false);
				builder.AddAttribute(846, "MinWidth", "90");
				builder.AddAttribute(847, "Width", "90");
				builder.AddAttribute(848, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnKeyDownTaxAmount));
				builder.AddAttribute(849, "EditTemplate", TaxPercentageTemplate);
				builder.AddAttribute(856, "Template", (RenderFragment<object>)TaxAmountEditTemplate1);
				builder.CloseComponent();
				builder.AddMarkupContent(859, "\n\t\t\t\t\t\t\t\t\t\t\t");

				builder.OpenComponent<MdGridColumn>(860);
				builder.AddAttribute(861, "HeaderText", TranslateTxt("Tax"));
				builder.AddAttribute(862, "Field", "TaxAmount");
				builder.AddAttribute(863, "AllowEditing", false);
				builder.AddAttribute(864, "Visible", false);
				builder.AddAttribute(865, "MinWidth", "115");
				builder.AddAttribute(866, "Width", "115");
				builder.AddAttribute(867, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnKeyDownTaxAmount1));
				builder.AddAttribute(868, "Template", (RenderFragment<object>)TaxAmountTemplate);
				builder.CloseComponent();

				// FxNet is shown, and listed in the chooser, only when the chosen currency's Id
				// differs from the user currency's Id. Example: Ids 3 and 1 give true, so FxNet
				// appears beside Net. Equal Ids hide the column and keep it out of the chooser.
				bool isForeignCurrency = !(ChoosenCurrency.Id == UserCurrency.Id);
				builder.OpenComponent<MdGridColumn>(871);
				builder.AddAttribute(872, "HeaderText", TranslateTxt("FxNet"));
				builder.AddAttribute(873, "Field", "FxNet");
				builder.AddAttribute(874, "AllowEditing", false);
				builder.AddAttribute(875, "MinWidth", "90");
				builder.AddAttribute(876, "Width", "90");
				builder.AddAttribute(877, "Visible", isForeignCurrency);
				builder.AddAttribute(878, "ShowInColumnChooser", isForeignCurrency);
				builder.AddAttribute(879, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnKeyDownTotal));
				builder.AddAttribute(880, "Template", (RenderFragment<object>)TotalEditTemplate1);
				builder.CloseComponent();

				// Net is added whenever this branch runs, and it is read-only.
				builder.OpenComponent<MdGridColumn>(883);
				builder.AddAttribute(884, "HeaderText", TranslateTxt("Net"));
				builder.AddAttribute(885, "Field", "Net");
				builder.AddAttribute(886, "AllowEditing", false);
				builder.AddAttribute(887, "MinWidth", "94");
				builder.AddAttribute(888, "Width", "94");
				builder.AddAttribute(889, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnKeyDownNet));
				builder.AddAttribute(890, "Template", (RenderFragment<object>)NetTemplate);
				builder.CloseComponent();

				// FOC binds FreeOfCost. It is editable under EnableDetailsEdit but hidden at the
				// start, and it sets only an edit template.
				builder.OpenComponent<MdGridColumn>(893);
				builder.AddAttribute(894, "HeaderText", TranslateTxt("FOC"));
				builder.AddAttribute(895, "Field", "FreeOfCost");
				builder.AddAttribute(896, "AllowEditing", EnableDetailsEdit);
				builder.AddAttribute(897, "Visible", false);
				builder.AddAttribute(898, "MinWidth", "90");
				builder.AddAttribute(899, "Width", "90");
				builder.AddAttribute(900, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnKeyDownReturnedGoods));
				builder.AddAttribute(901, "EditTemplate", (RenderFragment<object>)ReturnedGoodsEditTemplate);
				builder.CloseComponent();

				// Exact Qty has no Field, so its checkbox display and editor come entirely from
				// ApprovedTemplate and ApprovedEditTemplate. Its visibility is taken from
				// ShowExactQtyColumn() when the columns are built, and its key handler is
				// OnKeyDownDiscount.
				builder.OpenComponent<MdGridColumn>(908);
				builder.AddAttribute(909, "AllowEditing", EnableDetailsEdit);
				builder.AddAttribute(910, "HeaderText", TranslateTxt("Exact Qty?"));
				builder.AddAttribute(911, "DisplayAsCheckBox", true);
				builder.AddAttribute(912, "TextAlign", TextAlign.Center);
				builder.AddAttribute(913, "AllowSorting", true);
				builder.AddAttribute(914, "Visible", ShowExactQtyColumn());
				builder.AddAttribute(915, "MinWidth", "121");
				builder.AddAttribute(916, "Width", "121");
				builder.AddAttribute(917, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnKeyDownDiscount));
				builder.AddAttribute(918, "Template", (RenderFragment<object>)ApprovedTemplate);
				builder.AddAttribute(925, "EditTemplate", (RenderFragment<object>)ApprovedEditTemplate);
				builder.CloseComponent();

				// The last column is the read-only Retail field, shown through RetailPrice and
				// hidden at the start. It is 187 pixels wide, which fits its combined header.
				builder.OpenComponent<MdGridColumn>(932);
				builder.AddAttribute(933, "HeaderText", TranslateTxt("Retail Price / Profit %"));
				builder.AddAttribute(934, "HeaderTextAlign", TextAlign.Center);
				builder.AddAttribute(935, "AllowEditing", false);
				builder.AddAttribute(936, "Field", "Retail");
				builder.AddAttribute(937, "Visible", false);
				builder.AddAttribute(938, "MinWidth", "187");
				builder.AddAttribute(939, "Width", "187");
				builder.AddAttribute(940, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnKeyDownRetailPrice));
				builder.AddAttribute(941, "Template", (RenderFragment<object>)RetailPrice);
				builder.CloseComponent();
			}
		}
	}
}
