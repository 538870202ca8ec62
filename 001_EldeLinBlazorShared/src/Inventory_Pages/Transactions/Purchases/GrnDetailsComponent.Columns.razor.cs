/*
 * Declares the columns of a document's line-item grid by writing MdGridColumn components straight
 * into a RenderTreeBuilder, one OpenComponent/CloseComponent pair per column. RenderDetailColumns
 * emits them in a fixed order. Most data columns route key presses to OnKeyDownPO through
 * ColumnKeyDownCallback, and each shown column draws its cells with a template method of the
 * component, plus an edit template where the column can be edited. Visibility, editability and
 * even whether a column exists are decided at render time from shared component state. That state
 * covers Header (reference number, discount mode, document type), EnableDetailsEdit, IsRetrieved,
 * the chosen and user currencies, and checks such as IsDeliveryNoteOrSaleReturn, EnablePriceEdit
 * and AllowViewAvgCost.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class GrnDetailsComponent : GrnDetailsBase
    {
        /// <summary>
        /// Wraps an async handler in an EventCallback whose receiver is this component, so Blazor
        /// re-renders this component once the handler's task completes. A new callback instance is
        /// built on every call, so each column gets its own.
        /// </summary>
        private EventCallback<MdGridColumn.EventColumn> ColumnKeyDownCallback(Func<MdGridColumn.EventColumn, Task> handler)
        {
            return EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, handler);
        }

        /// <summary>
        /// Sequence numbers are literal and strictly increasing through the method, and gaps
        /// between them are harmless. Blazor's diff matches each column across renders by these
        /// numbers. The conditional blocks use their own number ranges, so when a condition flips,
        /// the column is added or removed rather than patched into a neighbour. A new column needs
        /// numbers not used elsewhere here, placed in order.
        /// </summary>
        private void RenderDetailColumns(RenderTreeBuilder builder)
        {
            // Rows are keyed by TempKey, not by Id. This column is hidden and kept out of the
            // column chooser, so it exists only to mark the primary key.
            builder.OpenComponent<MdGridColumn>(484);
            builder.AddAttribute(485, "ShowInColumnChooser", false);
            builder.AddAttribute(486, "Field", "TempKey");
            builder.AddAttribute(487, "IsPrimaryKey", true);
            builder.AddAttribute(488, "Visible", false);
            builder.CloseComponent();

            // Id travels with the row but is hidden, read-only and absent from the column chooser,
            // so the user can neither see nor change it.
            builder.OpenComponent<MdGridColumn>(490);
            builder.AddAttribute(491, "ShowInColumnChooser", false);
            builder.AddAttribute(492, "Field", "Id");
            builder.AddAttribute(493, "AllowEditing", false);
            builder.AddAttribute(494, "Visible", false);
            builder.CloseComponent();

            // The line-number column has a fixed 55-pixel width and minimum, and is pinned at
            // Index 1. RenderSNoTemplate draws its cells, and it has no edit template because
            // editing is off.
            builder.OpenComponent<MdGridColumn>(496);
            builder.AddAttribute(497, "HeaderText", "#");
            builder.AddAttribute(498, "Field", "LineNumber");
            builder.AddAttribute(499, "TextAlign", TextAlign.Left);
            builder.AddAttribute(500, "AutoFit", true);
            builder.AddAttribute(501, "AllowEditing", false);
            builder.AddAttribute(502, "Index", 1);
            builder.AddAttribute(503, "Width", "55");
            builder.AddAttribute(504, "MinWidth", "55");
            builder.AddAttribute(505, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            // RenderFragment<object> is built from a method group, so RenderSNoTemplate must take
            // the row as object and return a RenderFragment; the other templates below follow the
            // same shape.
            builder.AddAttribute(506, "Template", new RenderFragment<object>(RenderSNoTemplate));
            builder.CloseComponent();

            // This column has no Field and is hidden from both the grid and the chooser. Its only
            // content is HiddenRowTemplate.
            builder.OpenComponent<MdGridColumn>(514);
            builder.AddAttribute(515, "Visible", false);
            builder.AddAttribute(516, "ShowInColumnChooser", false);
            builder.AddAttribute(517, "Template", new RenderFragment<object>(HiddenRowTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(519);
            // Editability comes from EnableDetailsEdit as it stands when this method runs. A later
            // change to that flag reaches the grid only on the next render.
            builder.AddAttribute(520, "HeaderText", TranslateTxt("Product Code"));
            builder.AddAttribute(521, "Field", "ProductCode");
            builder.AddAttribute(522, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(523, "Index", 2);
            builder.AddAttribute(524, "ShowInColumnChooser", false);
            builder.AddAttribute(525, "Visible", true);
            builder.AddAttribute(526, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(527, "MinWidth", ColumnWidth);
            builder.AddAttribute(528, "Width", ColumnWidth);
            builder.AddAttribute(529, "Template", new RenderFragment<object>(RenderProductCodeTemplate));
            // Template draws the cell while viewing, and EditTemplate (ProductCodeHtml) replaces
            // it while the row is in edit mode.
            builder.AddAttribute(538, "EditTemplate", new RenderFragment<object>(ProductCodeHtml));
            builder.CloseComponent();

            // Product name has no Index and no fixed width. It auto-fits with a 200-pixel floor.
            builder.OpenComponent<MdGridColumn>(557);
            builder.AddAttribute(558, "HeaderText", TranslateTxt("Product Name"));
            builder.AddAttribute(559, "Field", "ProductName");
            builder.AddAttribute(560, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(561, "ShowInColumnChooser", false);
            builder.AddAttribute(562, "AutoFit", true);
            builder.AddAttribute(563, "Visible", true);
            builder.AddAttribute(564, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(565, "MinWidth", "200");
            builder.AddAttribute(566, "Template", new RenderFragment<object>(ProductNamePart));
            builder.AddAttribute(570, "EditTemplate", new RenderFragment<object>(RenderProductCodeTemplateEditor));
            builder.CloseComponent();

            // Category is never editable and starts hidden, but ShowInColumnChooser is true, so it
            // is the one hidden column here the user can switch on from the chooser.
            builder.OpenComponent<MdGridColumn>(585);
            builder.AddAttribute(586, "HeaderText", TranslateTxt("Category"));
            builder.AddAttribute(587, "Field", "CategoryName");
            builder.AddAttribute(588, "AllowEditing", false);
            builder.AddAttribute(589, "ShowInColumnChooser", true);
            builder.AddAttribute(590, "AutoFit", true);
            builder.AddAttribute(591, "Visible", false);
            builder.AddAttribute(592, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(593, "MinWidth", "200");
            builder.AddAttribute(594, "Template", new RenderFragment<object>(CategoryPart));
            builder.CloseComponent();

            // Packing binds to UnitName and has sorting turned off. Its display and edit cells
            // come from two different editor methods.
            builder.OpenComponent<MdGridColumn>(598);
            builder.AddAttribute(599, "HeaderText", TranslateTxt("Packing"));
            builder.AddAttribute(600, "Field", "UnitName");
            builder.AddAttribute(601, "AutoFit", true);
            builder.AddAttribute(602, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(603, "Index", 4);
            builder.AddAttribute(604, "ShowInColumnChooser", false);
            builder.AddAttribute(605, "Visible", true);
            builder.AddAttribute(606, "AllowSorting", false);
            builder.AddAttribute(607, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(608, "MinWidth", ColumnWidth);
            builder.AddAttribute(609, "Width", ColumnWidth);
            builder.AddAttribute(610, "Template", new RenderFragment<object>(RenderUOMIdTemplateEditor));
            builder.AddAttribute(624, "EditTemplate", new RenderFragment<object>(RenderUOMIdTemplateEditor1));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(639);
            // The header text is whatever GetQtyColumnTitle returns, passed through TranslateTxt,
            // so the title can vary by state while still being translated.
            builder.AddAttribute(640, "HeaderText", TranslateTxt(GetQtyColumnTitle()));
            builder.AddAttribute(641, "Field", "Qty");
            builder.AddAttribute(642, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(643, "Index", 5);
            builder.AddAttribute(644, "ShowInColumnChooser", false);
            builder.AddAttribute(645, "Visible", true);
            builder.AddAttribute(646, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(647, "MinWidth", ColumnWidth);
            builder.AddAttribute(648, "Width", ColumnWidth);
            builder.AddAttribute(649, "EditTemplate", new RenderFragment<object>(RenderQtyTemplateEditor));
            builder.AddAttribute(659, "Template", new RenderFragment<object>(RenderQtyTemplate));
            builder.CloseComponent();

            // Book Qty binds to StockQuantityConverted and is read-only. It sets no Visible or
            // ShowInColumnChooser value, so the MdGridColumn defaults apply.
            builder.OpenComponent<MdGridColumn>(664);
            builder.AddAttribute(665, "HeaderText", TranslateTxt("Book Qty"));
            builder.AddAttribute(666, "Field", "StockQuantityConverted");
            builder.AddAttribute(667, "AllowEditing", false);
            builder.AddAttribute(668, "Index", 6);
            builder.AddAttribute(669, "HeaderToolTip", TranslateTxt("Stock Qty in chosen unit"));
            builder.AddAttribute(670, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(671, "MinWidth", ColumnWidth);
            builder.AddAttribute(672, "Width", ColumnWidth);
            builder.AddAttribute(673, "Template", new RenderFragment<object>(RenderDiscount2Template));
            builder.CloseComponent();

            // Computed once and used for both Visible and ShowInColumnChooser. A null or empty
            // DocumentRefNumber makes it false, so Ordered Qty is neither shown nor offered in the
            // chooser. Any non-empty reference number makes it true and shows the column.
            bool hasReferenceDocument = !string.IsNullOrEmpty(Header.DocumentRefNumber);
            builder.OpenComponent<MdGridColumn>(676);
            builder.AddAttribute(677, "HeaderText", TranslateTxt("Ordered Qty"));
            builder.AddAttribute(678, "Field", "OrderedQty");
            builder.AddAttribute(679, "AllowEditing", false);
            builder.AddAttribute(680, "Index", 7);
            builder.AddAttribute(681, "Visible", hasReferenceDocument);
            builder.AddAttribute(682, "ShowInColumnChooser", hasReferenceDocument);
            builder.AddAttribute(683, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(684, "MinWidth", ColumnWidth);
            builder.AddAttribute(685, "Width", ColumnWidth);
            builder.AddAttribute(686, "Template", new RenderFragment<object>(RequiredPart));
            builder.CloseComponent();

            // The price column binds to different fields by document kind. Delivery notes and sale
            // returns bind Price at Index 8, other documents bind UnitCost at Index 9, and both
            // are headed "Price". The two branches use separate sequence ranges, so switching kind
            // swaps the column instead of retargeting it.
            if (IsDeliveryNoteOrSaleReturn())
            {
                builder.OpenComponent<MdGridColumn>(689);
                builder.AddAttribute(690, "HeaderText", TranslateTxt("Price"));
                builder.AddAttribute(691, "Field", "Price");
                // EnablePriceEdit() is called again for each column that uses it (here and for
                // Amount). Each call re-evaluates, and both columns follow the same rule only
                // while its result is stable during one render.
                builder.AddAttribute(692, "AllowEditing", EnablePriceEdit());
                builder.AddAttribute(693, "Index", 8);
                builder.AddAttribute(694, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
                builder.AddAttribute(695, "MinWidth", ColumnWidth);
                builder.AddAttribute(696, "Width", ColumnWidth);
                builder.AddAttribute(697, "Template", new RenderFragment<object>(RenderPriceTemplate));
                builder.AddAttribute(701, "EditTemplate", new RenderFragment<object>(PriceHtml));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MdGridColumn>(711);
                builder.AddAttribute(712, "HeaderText", TranslateTxt("Price"));
                builder.AddAttribute(713, "Field", "UnitCost");
                builder.AddAttribute(714, "AllowEditing", EnablePriceEdit());
                builder.AddAttribute(715, "Index", 9);
                builder.AddAttribute(716, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
                builder.AddAttribute(717, "MinWidth", ColumnWidth);
                builder.AddAttribute(718, "Width", ColumnWidth);
                builder.AddAttribute(719, "Template", new RenderFragment<object>(RenderUnitCostTemplate1));
                builder.AddAttribute(723, "EditTemplate", new RenderFragment<object>(RenderUnitCostTemplateEditor));
                builder.CloseComponent();
            }

            // When AllowViewAvgCost() is false, the Avg Cost column is never emitted at all, so it
            // cannot be turned on from the chooser either.
            if (AllowViewAvgCost())
            {
                builder.OpenComponent<MdGridColumn>(733);
                builder.AddAttribute(734, "HeaderText", TranslateTxt("Avg Cost"));
                builder.AddAttribute(735, "Field", "AvgCostConverted");
                builder.AddAttribute(736, "AllowEditing", false);
                builder.AddAttribute(737, "Index", 10);
                builder.AddAttribute(738, "HeaderToolTip", TranslateTxt("In chosen unit"));
                builder.AddAttribute(739, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
                builder.AddAttribute(740, "MinWidth", ColumnWidth);
                builder.AddAttribute(741, "Width", ColumnWidth);
                builder.AddAttribute(742, "Template", new RenderFragment<object>(AvgExRateTemplate));
                builder.CloseComponent();
            }

            // Amount shares the price columns' editability rule through EnablePriceEdit(). It sets
            // no Visible value, so it shows by default.
            builder.OpenComponent<MdGridColumn>(745);
            builder.AddAttribute(746, "HeaderText", TranslateTxt("Amount"));
            builder.AddAttribute(747, "Field", "Amount");
            builder.AddAttribute(748, "AllowEditing", EnablePriceEdit());
            builder.AddAttribute(749, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(750, "MinWidth", ColumnWidth);
            builder.AddAttribute(751, "Width", ColumnWidth);
            builder.AddAttribute(752, "HeaderToolTip", TranslateTxt("Amount (before) calculating discounts and taxes"));
            builder.AddAttribute(753, "Template", new RenderFragment<object>(DiscountAmountTemplate));
            builder.AddAttribute(756, "EditTemplate", new RenderFragment<object>(AmountHtml));
            builder.CloseComponent();

            // Line discounts depend on Header.IsDiscountByInvoice. When it is not false, both
            // discount columns and Sub Net are hidden and the discount columns are locked. When it
            // is false, they show, but they are editable only if EnableDetailsEdit is also true.
            // For example, IsDiscountByInvoice false with EnableDetailsEdit false gives visible,
            // read-only discount columns.
            builder.OpenComponent<MdGridColumn>(764);
            // Only the word is translated; the " %" suffix is appended after translation and stays
            // as is in every language.
            builder.AddAttribute(765, "HeaderText", TranslateTxt("Discount") + " %");
            builder.AddAttribute(766, "Field", "DiscountPercentage");
            builder.AddAttribute(767, "AllowEditing", Header.IsDiscountByInvoice == false && EnableDetailsEdit);
            builder.AddAttribute(768, "Visible", Header.IsDiscountByInvoice == false);
            builder.AddAttribute(769, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(770, "MinWidth", ColumnWidth);
            builder.AddAttribute(771, "Width", ColumnWidth);
            builder.AddAttribute(772, "EditTemplate", new RenderFragment<object>(DiscountPercentageHtml));
            builder.AddAttribute(781, "Template", new RenderFragment<object>(PercentageTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(785);
            builder.AddAttribute(786, "HeaderText", TranslateTxt("Discount"));
            builder.AddAttribute(787, "Field", "DiscountAmount");
            builder.AddAttribute(788, "AllowEditing", Header.IsDiscountByInvoice == false && EnableDetailsEdit);
            builder.AddAttribute(789, "Visible", Header.IsDiscountByInvoice == false);
            builder.AddAttribute(790, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(791, "MinWidth", ColumnWidth);
            builder.AddAttribute(792, "Width", ColumnWidth);
            builder.AddAttribute(793, "Template", new RenderFragment<object>(PercentageAmountTemplate));
            builder.AddAttribute(796, "EditTemplate", new RenderFragment<object>(DiscountAmountHtml));
            builder.CloseComponent();

            // Sub Net binds to FxNetAfterDiscount and is never editable. It follows the same
            // per-invoice rule as the discount columns, so it disappears together with them.
            builder.OpenComponent<MdGridColumn>(806);
            builder.AddAttribute(807, "Field", "FxNetAfterDiscount");
            builder.AddAttribute(808, "AllowEditing", false);
            builder.AddAttribute(809, "HeaderText", TranslateTxt("Sub Net"));
            builder.AddAttribute(810, "HeaderToolTip", TranslateTxt("Amount after calculating discount (before tax)"));
            builder.AddAttribute(811, "Visible", Header.IsDiscountByInvoice == false);
            builder.AddAttribute(812, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(813, "MinWidth", ColumnWidth);
            builder.AddAttribute(814, "Width", ColumnWidth);
            builder.AddAttribute(815, "Template", new RenderFragment<object>(AfdTemplate));
            builder.CloseComponent();

            // Tax % and Tax start hidden and read-only. With no ShowInColumnChooser value set,
            // whether the user can reveal them is left to the MdGridColumn default.
            builder.OpenComponent<MdGridColumn>(819);
            builder.AddAttribute(820, "HeaderText", TranslateTxt("Tax") + " %");
            builder.AddAttribute(821, "Field", "TaxPercentage");
            builder.AddAttribute(822, "AllowEditing", false);
            builder.AddAttribute(823, "Visible", false);
            builder.AddAttribute(824, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(825, "MinWidth", ColumnWidth);
            builder.AddAttribute(826, "Width", ColumnWidth);
            builder.AddAttribute(827, "Template", new RenderFragment<object>(TaxPercentageTemplate));
            builder.CloseComponent();

            // Unlike its neighbours, the Tax column gets no Onkeydown callback, so OnKeyDownPO
            // does not receive key presses from it.
            builder.OpenComponent<MdGridColumn>(831);
            builder.AddAttribute(832, "HeaderText", TranslateTxt("Tax"));
            builder.AddAttribute(833, "Field", "TaxAmount");
            builder.AddAttribute(834, "AllowEditing", false);
            builder.AddAttribute(835, "Visible", false);
            builder.AddAttribute(836, "MinWidth", ColumnWidth);
            builder.AddAttribute(837, "Width", ColumnWidth);
            builder.AddAttribute(838, "Template", new RenderFragment<object>(TaxAmountTemplate));
            builder.CloseComponent();

            // FxNet shows, and is offered in the chooser, only when the chosen currency's Id
            // differs from the user's currency Id. For example, both Ids equal hides it entirely.
            // Both currency objects are dereferenced here, so they must be set before this render.
            builder.OpenComponent<MdGridColumn>(841);
            builder.AddAttribute(842, "HeaderText", TranslateTxt("FxNet"));
            builder.AddAttribute(843, "Field", "FxNet");
            builder.AddAttribute(844, "AllowEditing", false);
            builder.AddAttribute(845, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(846, "MinWidth", ColumnWidth);
            builder.AddAttribute(847, "Width", ColumnWidth);
            builder.AddAttribute(848, "Visible", ChoosenCurrency.Id != UserCurrency.Id);
            builder.AddAttribute(849, "ShowInColumnChooser", ChoosenCurrency.Id != UserCurrency.Id);
            builder.AddAttribute(850, "Template", new RenderFragment<object>(FxNetTemplate));
            builder.CloseComponent();

            // Net has no visibility condition, so it shows whatever the document type or currency.
            // It is read-only and drawn by AmountTemplate.
            builder.OpenComponent<MdGridColumn>(853);
            builder.AddAttribute(854, "HeaderText", TranslateTxt("Net"));
            builder.AddAttribute(855, "Field", "Net");
            builder.AddAttribute(856, "AllowEditing", false);
            builder.AddAttribute(857, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(858, "MinWidth", ColumnWidth);
            builder.AddAttribute(859, "Width", ColumnWidth);
            builder.AddAttribute(860, "Template", new RenderFragment<object>(AmountTemplate));
            builder.CloseComponent();

            // FOC is hidden and has an edit template but no display template. It is editable only
            // when details editing is on and IsRetrieved is false, so retrieved rows keep their
            // free-of-cost value locked.
            builder.OpenComponent<MdGridColumn>(863);
            builder.AddAttribute(864, "HeaderText", TranslateTxt("FOC"));
            builder.AddAttribute(865, "Field", "FreeOfCost");
            builder.AddAttribute(866, "AllowEditing", EnableDetailsEdit && !IsRetrieved);
            builder.AddAttribute(867, "Visible", false);
            builder.AddAttribute(868, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(869, "MinWidth", ColumnWidth);
            builder.AddAttribute(870, "Width", ColumnWidth);
            builder.AddAttribute(871, "EditTemplate", new RenderFragment<object>(FreeOfCostTemplate));
            builder.CloseComponent();

            // Exact Qty exists only for goods-received notes and delivery notes; a new two-item
            // list is built for the check on each render. Even then, ShowExactQtyColumn() decides
            // whether it is visible, and its cells render as checkboxes.
            if (DocumentTypes.CheckDocumentTypeMultiple(Header.DocumentTypeId, new List<DocTypes> { DocTypes.GoodsReceivedNote, DocTypes.DeliveryNote }))
            {
                builder.OpenComponent<MdGridColumn>(878);
                builder.AddAttribute(879, "AllowEditing", EnableDetailsEdit);
                builder.AddAttribute(880, "HeaderText", TranslateTxt("Exact Qty?"));
                builder.AddAttribute(881, "DisplayAsCheckBox", true);
                builder.AddAttribute(882, "TextAlign", TextAlign.Center);
                builder.AddAttribute(883, "AllowSorting", false);
                builder.AddAttribute(884, "Visible", ShowExactQtyColumn());
                builder.AddAttribute(885, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
                builder.AddAttribute(886, "MinWidth", ColumnWidth);
                builder.AddAttribute(887, "Width", ColumnWidth);
                builder.AddAttribute(888, "Field", "ExactQty");
                builder.AddAttribute(889, "Template", new RenderFragment<object>(ExactQtyTemplate));
                builder.AddAttribute(895, "EditTemplate", new RenderFragment<object>(ExactQty2Template));
                builder.CloseComponent();
            }

            // Delivery notes and sale returns get the shorter "Profit %" header, and other
            // documents get "Retail Price / Profit %". IsDeliveryNoteOrSaleReturn() is evaluated
            // three times in this method, so it is assumed stable within one render.
            string retailHeader = IsDeliveryNoteOrSaleReturn() ? TranslateTxt("Profit %") : TranslateTxt("Retail Price / Profit %");
            builder.OpenComponent<MdGridColumn>(902);
            builder.AddAttribute(903, "HeaderText", retailHeader);
            builder.AddAttribute(904, "HeaderTextAlign", TextAlign.Center);
            builder.AddAttribute(905, "AllowEditing", false);
            builder.AddAttribute(906, "Field", "Retail");
            builder.AddAttribute(907, "Visible", false);
            builder.AddAttribute(908, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
            builder.AddAttribute(909, "MinWidth", ColumnWidth);
            builder.AddAttribute(910, "Width", ColumnWidth);
            builder.AddAttribute(911, "Template", new RenderFragment<object>(Profit_PercentageTemplate));
            builder.CloseComponent();

            // Additional Cost and Landing Cost are emitted only in the branch that binds the price
            // column to UnitCost. Both are hidden and read-only, with no chooser setting of their
            // own.
            if (!IsDeliveryNoteOrSaleReturn())
            {
                builder.OpenComponent<MdGridColumn>(921);
                builder.AddAttribute(922, "AllowEditing", false);
                builder.AddAttribute(923, "MinWidth", ColumnWidth);
                builder.AddAttribute(924, "Width", ColumnWidth);
                builder.AddAttribute(925, "Field", "AdditionalCost");
                builder.AddAttribute(926, "HeaderText", TranslateTxt("Additional Cost"));
                builder.AddAttribute(927, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
                builder.AddAttribute(928, "Visible", false);
                builder.AddAttribute(929, "Template", new RenderFragment<object>(AdditionalCostTemplate));
                builder.CloseComponent();

                builder.OpenComponent<MdGridColumn>(932);
                builder.AddAttribute(933, "AllowEditing", false);
                builder.AddAttribute(934, "MinWidth", ColumnWidth);
                builder.AddAttribute(935, "Width", ColumnWidth);
                builder.AddAttribute(936, "Field", "LandingCost");
                builder.AddAttribute(937, "HeaderText", TranslateTxt("Landing Cost"));
                // The tooltip marks Landing Cost as shown in the base unit, while Book Qty and Avg
                // Cost are labelled as in the chosen unit.
                builder.AddAttribute(938, "HeaderToolTip", TranslateTxt("In base unit"));
                builder.AddAttribute(939, "Onkeydown", ColumnKeyDownCallback(OnKeyDownPO));
                builder.AddAttribute(940, "Visible", false);
                builder.AddAttribute(941, "Template", new RenderFragment<object>(LandingCostTemplate));
                builder.CloseComponent();
            }
        }
    }
}
