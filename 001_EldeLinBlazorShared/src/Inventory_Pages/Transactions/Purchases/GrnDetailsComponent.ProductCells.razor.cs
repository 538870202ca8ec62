/*
 * Builds the cell templates and key handlers for the goods-received detail grid, one per column.
 * Read-only templates show a row's line number, product code, quantity, converted stock quantity,
 * price and unit cost. Editor templates bind a product combo box, a unit chooser and numeric boxes
 * two-way to fields of the row object. Each template receives the grid row as an untyped context
 * and casts it to the detail view model, so edits write straight back into that object. Every
 * key-down handler passes the keyboard event and row to the shared OnKeyDown overload, and some
 * templates also set row fields while rendering.
 */
using EldeLin.Application.Shared;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using static EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class GrnDetailsComponent : GrnDetailsBase
    {
        /// <summary>
        /// Forwards the grid's keyboard event and row to the shared OnKeyDown(KeyboardEventArgs,
        /// GrnDetail) overload. The cast is direct, so a context that is not a GrnDetail throws
        /// InvalidCastException instead of passing null.
        /// </summary>
        async Task OnKeyDown(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Serial-number cell. Besides drawing the row number, it stores values on the row each
        /// time it renders: the landing cost into Cost and the paged row counter into LineNumber.
        /// </summary>
        RenderFragment RenderSNoTemplate(object context) => builder =>
        {
            // A context that is not a GrnDetail falls back to a blank detail, so the cell still
            // renders; the values written below then go to that throwaway object.
            var TransactionDetail = context as ViewModels.InventoryQuavoto.GrnDetail ?? new();
            // The counter is looked up by the row's TempKey, and its Result is read at once during
            // rendering.
            var rowCounter = GetRowCounterPaging(TransactionDetail.TempKey);
            // Cost is recalculated on every render of this cell, so it follows the current
            // quantity and price fields whenever the grid redraws.
            TransactionDetail.Cost = CalculateLandingCost(TransactionDetail);
            TransactionDetail.LineNumber = rowCounter.Result;
            // A row with no Products object is treated as active, so the inactive-product warning
            // stays hidden.
            var disabled = TransactionDetail.Products?.Disabled ?? false;
            // Builder sequence numbers identify each frame when Blazor diffs renders; they must
            // stay fixed per position and unique within this fragment.
            builder.OpenElement(507, "span");
            builder.AddContent(508, TransactionDetail.LineNumber);
            builder.CloseElement();

            // Whitespace between the number and the tooltip.
            builder.AddMarkupContent(509, "\n\n                                                ");
            // The warning icon is always emitted, and its Visible flag decides whether it shows.
            // This keeps the frame structure the same between active and inactive rows.
            builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.WarningToolTip>(510);
            builder.AddAttribute(511, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(disabled));
            builder.AddAttribute(512, "ToolTip", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(TranslateTxt("This product is inactive")));
            builder.CloseComponent();
        };
        /// <summary>
        /// Renders no markup. Its only effect is to copy the header's TaxType onto the row each
        /// time the column renders, so the row sees header tax changes on the next redraw.
        /// </summary>
        RenderFragment RenderHeaderTaxTypeTemplate(object context) => builder =>
        {
            (context as ViewModels.InventoryQuavoto.GrnDetail).HeaderTaxType = Header.TaxType;
        };
        async Task ProductCode_OnKeyDown(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Read-only product-code cell, with an optional warning beside the code.
        /// </summary>
        RenderFragment RenderProductCodeTemplate(object context) => builder =>
        {
            var TransactionDetail = context as ViewModels.InventoryQuavoto.GrnDetail;
            builder.OpenElement(530, "div");
            builder.AddAttribute(531, "class", "disc_div");

            builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.WarningToolTip>(532);
            // The warning shows only for documents that are neither a delivery note nor a sale
            // return, and only when the product is not linked to the supplier. For example, a
            // purchase row with IsSupplierLinked false shows it, and the same row on a sale return
            // does not.
            builder.AddAttribute(533, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>((!IsDeliveryNoteOrSaleReturn() && !TransactionDetail.IsSupplierLinked)));
            builder.AddAttribute(534, "ToolTip", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(TranslateTxt("This product is not added to this supplier")));
            builder.CloseComponent();

            builder.AddMarkupContent(535, "\n                                                        ");
            builder.OpenElement(536, "span");
            builder.AddContent(537, TransactionDetail.ProductCode);
            builder.CloseElement();
            builder.CloseElement();
        };
        async Task ProductName_OnKeyDown(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Edit-mode product cell: a combo box to pick a product, plus a search button that opens
        /// the product search dialog for this row.
        /// </summary>
        RenderFragment RenderProductCodeTemplateEditor(object context) => builder =>
        {
            // Falls back to a blank detail, as in the serial-number cell, so a missing context
            // still renders an editor.
            var PODetail = context as ViewModels.InventoryQuavoto.GrnDetail ?? new();
            builder.OpenElement(571, "div");
            builder.AddAttribute(572, "class", "disc_div");
            builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox>(573);
            // On selection the chosen SKU and Id are handed to NameChosen together with this row.
            builder.AddAttribute(574, "OnProductSelect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox.ProductComboBoxList>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox.ProductComboBoxList>(this, async e =>
            {
                // The null-conditional operators pass null SKU and Id when the combo box raises
                // the event with no item, and NameChosen receives both as null.
                await NameChosen(e?.Sku, e?.Id, PODetail);
            })));
            builder.AddAttribute(575, "ProductId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(PODetail.ProductId));
            // Two-way binding: the combo box reports ProductId changes and the lambda writes them
            // back onto the row, so the grid row and the box stay in step.
            builder.AddAttribute(576, "ProductIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>(this, __value => PODetail.ProductId = __value, PODetail.ProductId))));
            builder.CloseComponent();

            builder.AddMarkupContent(577, "\n\n                                                        ");
            builder.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(578);
            // TabIndex -1 keeps the search button out of keyboard tab order, so tabbing moves from
            // the combo box to the next cell.
            builder.AddAttribute(579, "TabIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(-1));
            builder.AddAttribute(580, "Width", "25px");
            builder.AddAttribute(581, "Height", "25px");
            // The lambda captures this row, so the search dialog fills the row that was being
            // edited.
            builder.AddAttribute(582, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => ShowProductSearchModel(PODetail))));
            builder.AddAttribute(583, "IconClass", "fa-solid fa-magnifying-glass");
            builder.CloseComponent();
            builder.CloseElement();
        };
        /// <summary>
        /// Same forwarding as the other key handlers.
        /// </summary>
        async Task UoMId_OnKeyDown(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Despite its name, this also forwards the keyboard event and row to OnKeyDown.
        /// </summary>
        async Task OnChange(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Unit-of-measure editor that only binds the unit fields, with no unit-chosen callback and
        /// OnlyText set to true.
        /// </summary>
        RenderFragment RenderUOMIdTemplateEditor(object context) => builder =>
        {
            var PODetail = context as ViewModels.InventoryQuavoto.GrnDetail;
            // The chooser is drawn only when the row has a product with a non-zero Id and at least
            // one product unit; otherwise the cell is empty.
            if (PODetail.Products != null && PODetail.Products.Id != 0 && PODetail.Products.ProductUnits.Any())
            {
                builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp>(611);
                builder.AddAttribute(612, "ProductPO", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<ViewModels.InventoryQuavoto.ProductPO>(PODetail.Products));
                builder.AddAttribute(613, "OnlyText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));

                // Five fields are bound two-way: unit name, product-unit Id, UoM Id, package type
                // Id and package ratio. A unit picked in the chooser updates all of them on the
                // row.
                builder.AddAttribute(614, "UnitName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(PODetail.UnitName));
                builder.AddAttribute(615, "UnitNameChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => PODetail.UnitName = __value, PODetail.UnitName))));

                builder.AddAttribute(616, "ProductUnitId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(PODetail.ProductUnitId));
                builder.AddAttribute(617, "ProductUnitIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>(this, __value => PODetail.ProductUnitId = __value, PODetail.ProductUnitId))));

                builder.AddAttribute(618, "UoMId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(PODetail.UnitOfMeasuresId));
                builder.AddAttribute(619, "UoMIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<byte>(this, __value => PODetail.UnitOfMeasuresId = __value, PODetail.UnitOfMeasuresId))));

                builder.AddAttribute(620, "TypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(PODetail.PackageUnitTypeId));
                builder.AddAttribute(621, "TypeIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<byte>(this, __value => PODetail.PackageUnitTypeId = __value, PODetail.PackageUnitTypeId))));

                builder.AddAttribute(622, "Ratio", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<decimal>(PODetail.PackageUnitRatio));
                builder.AddAttribute(623, "RatioChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<decimal>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<decimal>(this, __value => PODetail.PackageUnitRatio = __value, PODetail.PackageUnitRatio))));

                builder.CloseComponent();
            }
        };
        /// <summary>
        /// Same unit chooser and bindings as above, plus an OnChoseUnit callback that recalculates
        /// the price after a unit is picked.
        /// </summary>
        RenderFragment RenderUOMIdTemplateEditor1(object context) => builder =>
        {
            var PODetail = context as ViewModels.InventoryQuavoto.GrnDetail;
            if (PODetail.Products != null && PODetail.Products.Id != 0 && PODetail.Products.ProductUnits.Any())
            {
                builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp>(625);
                builder.AddAttribute(626, "ProductPO", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<ViewModels.InventoryQuavoto.ProductPO>(PODetail.Products));
                // The callback ignores the chosen ProductUnitPO argument and works from the row
                // itself, whose unit fields the bindings below update.
                builder.AddAttribute(627, "OnChoseUnit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<ProductUnitPO>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ProductUnitPO>(this, async () =>
                {
                    // Editing is ended first, then the change is recorded, then the price is
                    // recalculated for the new unit. The awaits keep that order, so recalculation
                    // runs after the grid has left edit mode.
                    await DetailsGrid.EndEditAsync();
                    ChangeHappened();
                    await ChangeUOMCalculatePrice(PODetail);
                })));

                builder.AddAttribute(628, "UnitName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(PODetail.UnitName));
                builder.AddAttribute(629, "UnitNameChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => PODetail.UnitName = __value, PODetail.UnitName))));

                builder.AddAttribute(630, "ProductUnitId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(PODetail.ProductUnitId));
                builder.AddAttribute(631, "ProductUnitIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>(this, __value => PODetail.ProductUnitId = __value, PODetail.ProductUnitId))));

                builder.AddAttribute(632, "UoMId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(PODetail.UnitOfMeasuresId));
                builder.AddAttribute(633, "UoMIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<byte>(this, __value => PODetail.UnitOfMeasuresId = __value, PODetail.UnitOfMeasuresId))));

                builder.AddAttribute(634, "TypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(PODetail.PackageUnitTypeId));
                builder.AddAttribute(635, "TypeIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<byte>(this, __value => PODetail.PackageUnitTypeId = __value, PODetail.PackageUnitTypeId))));

                builder.AddAttribute(636, "Ratio", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<decimal>(PODetail.PackageUnitRatio));
                builder.AddAttribute(637, "RatioChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<decimal>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<decimal>(this, __value => PODetail.PackageUnitRatio = __value, PODetail.PackageUnitRatio))));

                builder.CloseComponent();
            }
        };

        async Task Qty_OnKeyDown(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Quantity editor. It casts to the parent view type, not GrnDetail, and uses a blank
        /// instance if the cast fails.
        /// </summary>
        RenderFragment RenderQtyTemplateEditor(object context) => builder =>
        {
            var PODetail = context as ViewModels.InventoryQuavoto.TransactionDetailParentView ?? new();
            // The element id comes from the row plus the property name, giving each row's quantity
            // box its own id.
            var key = PODetail.GetElementId(nameof(PODetail.Qty));
            builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InvalidDataIndicator>(650);
            // Flags the cell when a product code is set but quantity is zero or negative. For
            // example, code "A1" with Qty 0 is flagged, while a row with an empty code is never
            // flagged, whatever its quantity.
            builder.AddAttribute(651, "Invalid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>((!PODetail.ProductCode.IsNullOrEmpty() && PODetail.Qty <= 0)));
            builder.AddAttribute(652, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdNumericTextBox<double>>(653);
                __builder2.AddAttribute(654, "ID", key);
                // Editable only when the row has a product and ExactQty is not true; a null
                // ExactQty counts as false.
                __builder2.AddAttribute(655, "Enabled", PODetail.HasProduct && !PODetail.ExactQty.GetValueOrDefault());
                // Any change marks the document as changed through ChangeHappened, separately from
                // the Value binding.
                __builder2.AddAttribute(656, "OnChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new global::System.Action(ChangeHappened)));
                __builder2.AddAttribute(657, "Value", PODetail.Qty);
                __builder2.AddAttribute(658, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<double>(this, __value => PODetail.Qty = __value, PODetail.Qty)));
                __builder2.CloseComponent();
            }));
            builder.CloseComponent();
        };
        /// <summary>
        /// Read-only quantity whose CSS class comes from comparing received Qty with OrderedQty in
        /// ValidateRetrievedQty.
        /// </summary>
        RenderFragment RenderQtyTemplate(object context) => builder =>
        {
            var TransactionDetail = context as ViewModels.InventoryQuavoto.GrnDetail;
            builder.OpenElement(660, "span");
            builder.AddAttribute(661, "class", ValidateRetrievedQty(TransactionDetail.Qty, TransactionDetail.OrderedQty));
            builder.AddContent(662, TransactionDetail.Qty);
            builder.CloseElement();
        };
        async Task Discount_2_OnKeyDown(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Shows StockQuantityConverted in this column, formatted with NumberFormatString.
        /// </summary>
        RenderFragment RenderDiscount2Template(object context) => builder =>
        {
            var TransactionDetail = context as ViewModels.InventoryQuavoto.GrnDetail;
            // A null converted quantity is shown as 0 rather than left blank.
            var tmp = string.Format(NumberFormatString, TransactionDetail.StockQuantityConverted ?? 0);
            builder.OpenElement(674, "span");
            builder.AddContent(675, tmp);
            builder.CloseElement();
        };
        async Task Discount_1_OnKeyDown(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);


        async Task UnitCost_OnKeyDown(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Read-only price cell, with a CSS class from ValidateClass.
        /// </summary>
        RenderFragment RenderPriceTemplate(object context) => builder =>
        {
            var price = (context as ViewModels.InventoryQuavoto.GrnDetail).Price;
            // string.Format writes a null argument as an empty string. A null Price therefore
            // displays as blank text, while the class on the next lines is computed from 0.
            var tmp = string.Format(NumberFormatString, price);
            builder.OpenElement(698, "span");
            builder.AddAttribute(699, "class", ValidateClass(price ?? 0));
            builder.AddContent(700, tmp);
            builder.CloseElement();
        };
        /// <summary>
        /// Read-only unit cost. UnitCost is passed to ValidateClass directly with no null fallback,
        /// unlike Price above.
        /// </summary>
        RenderFragment RenderUnitCostTemplate1(object context) => builder =>
        {
            var price = (context as ViewModels.InventoryQuavoto.GrnDetail).UnitCost;
            var tmp = string.Format(NumberFormatString, price);
            builder.OpenElement(720, "span");
            builder.AddAttribute(721, "class", ValidateClass(price));
            builder.AddContent(722, tmp);
            builder.CloseElement();
        };
        async Task UnitCost_OnKeyDown1(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
        /// <summary>
        /// Unit-cost editor. It flags a cost of zero or below on any row that has a product code.
        /// </summary>
        RenderFragment RenderUnitCostTemplateEditor(object context) => builder =>
        {
            var PODetail = context as ViewModels.InventoryQuavoto.GrnDetail;
            var key = PODetail.GetElementId(nameof(PODetail.UnitCost));
            // A row with an ordered quantity above zero is taken to come from a reference
            // document, and its cost box is locked. For example, OrderedQty 5 disables editing,
            // while OrderedQty 0 leaves it editable when a product is set.
            var hasReference = PODetail.OrderedQty > 0;
            builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InvalidDataIndicator>(724);
            // Same rule as the quantity editor: code "A1" with UnitCost 0 is flagged, and a row
            // with no code never is.
            builder.AddAttribute(725, "Invalid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>((!PODetail.ProductCode.IsNullOrEmpty() && PODetail.UnitCost <= 0)));
            builder.AddAttribute(726, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdNumericTextBox<double>>(727);
                __builder2.AddAttribute(728, "ID", key);
                __builder2.AddAttribute(729, "Enabled", PODetail.HasProduct && !hasReference);
                __builder2.AddAttribute(730, "OnChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new global::System.Action(ChangeHappened)));
                __builder2.AddAttribute(731, "Value", PODetail.UnitCost);
                __builder2.AddAttribute(732, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<double>(this, __value => PODetail.UnitCost = __value, PODetail.UnitCost)));
                __builder2.CloseComponent();
            }));
            builder.CloseComponent();
        };
        /// <summary>
        /// Another forwarding key handler with the same behaviour as UnitCost_OnKeyDown, so the
        /// grid column definitions can refer to either name.
        /// </summary>
        async Task UnitCost_OnKeyDown2(EventColumn e) => await OnKeyDown(e.KeyboardEventArgs, (ViewModels.InventoryQuavoto.GrnDetail)e.Context);
    }
}
