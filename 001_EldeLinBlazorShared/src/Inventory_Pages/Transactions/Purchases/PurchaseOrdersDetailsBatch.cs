/*
 * Supplies the cell renderers and key handlers for the purchase order details grid, as one part of
 * the batch page class. Each column pairs a KeyDown handler with a display template, an edit
 * template or both. Every handler forwards the keystroke and the row's PurchaseOrderDetail to the
 * shared OnKeyDown. Several display templates also write back into the row while drawing it: line
 * number, landing cost, header tax type, converted previous stock, and the discount and tax
 * figures, so simply showing a row recomputes those values. The quantity and discount editors
 * choose their input by the user's convert-units preference. The unit editor commits the grid edit
 * before recalculating price.
 */
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using static EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using ISO3166;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;
using System.Net.Sockets;
using EldeLin.Blazor.Shared.Components.inputs;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{ 
    public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
	{
		/// <summary>
		/// Every KeyDown handler here has this shape: the grid context is cast to
		/// PurchaseOrderDetail with as, giving null for any other type, and the raw keyboard args
		/// go to OnKeyDown, so key navigation for all columns is decided in one method.
		/// </summary>
		private Task LineNumberKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Shows the row's line number followed by a warning tooltip that is visible only for inactive
    /// products.
    /// </summary>
    private RenderFragment LineNumberTemplate(object context) => __builder9 =>
    {
        // A null or foreign context falls back to a fresh detail, so the cell still renders
        // instead of throwing.
        var PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
        // The row counter is looked up by the row's TempKey and read through Result, because this
        // fragment is not async; it is stored on the row, so LineNumber is refreshed each time the
        // cell is drawn.
        var task = GetRowCounterPaging(PODetail.TempKey);
        PODetail.LineNumber = task.Result;
        // Cost is recomputed whenever this cell renders, so anything reading Cost afterwards sees
        // the landing cost as of the last line-number render.
        PODetail.Cost = CalculateLandingCost(PODetail);
        // A row with no Products counts as active, so the tooltip stays hidden for rows that have
        // no product chosen yet.
        bool isInActive = PODetail.Products?.Disabled ?? false;
        __builder9.OpenElement(561, "span");
        __builder9.AddContent(562, PODetail.LineNumber);
        __builder9.CloseElement();
        __builder9.AddMarkupContent(563, "\n\n\t\t\t\t\t\t\t\t\t\t\t\t");
        __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.WarningToolTip>(564);
        __builder9.AddAttribute(565, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isInActive));
        // The tooltip text goes through TranslateTxt, so it follows the page's language.
        __builder9.AddAttribute(566, "ToolTip", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("This product is inactive")));
        __builder9.CloseComponent();
    }
    ;
    /// <summary>
    /// Renders no markup. It only copies the header's TaxType onto the row, so per-line tax uses
    /// the current header setting. The cast is not null-checked, so the context must be a
    /// PurchaseOrderDetail.
    /// </summary>
    private RenderFragment HeaderTaxTypeTemplate(object context) => __builder9 =>
    {
        (context as PurchaseOrderDetail).HeaderTaxType = Header.TaxType;
    }
    ;
    private Task ProductUnitKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Draws the unit as read-only text only for saved rows (Id neither 0 nor null) when
    /// AllowProductUnitChange is false. For new rows, or when unit changes are allowed, the cell
    /// renders nothing.
    /// </summary>
    private RenderFragment ProductUnitTemplate(object context) => async __builder9 =>
    {
        var SalesOrderDetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
        // Both the 0 and the null Id checks are needed: either value means the row has not been
        // saved.
        if (!AllowProductUnitChange && SalesOrderDetail.Id != 0 && SalesOrderDetail.Id != null)
        {
            __builder9.AddMarkupContent(567, "\r\n            #\r\n\t\t\t\t\t\t\t\t\t\t\t\t ");
            __builder9.AddComponentReferenceCapture(571, __value => {
                SalesOrderDetail.ProductUnitId = (System.Int32?)__value;
            }
            );
            __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp>(568);
            __builder9.AddAttribute(569, "ProductPO", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductPO>(SalesOrderDetail.Products));
            __builder9.AddAttribute(570, "OnlyText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder9.CloseComponent();
        }
    }
    ;
    private Task ProductKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Edit cell for the product column: a product combo box and a magnifier search button, wrapped
    /// in a disc_div element.
    /// </summary>
    private RenderFragment ProductEditTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
        __builder9.OpenElement(610, "div");
        __builder9.AddAttribute(611, "class", "disc_div");
        __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox>(612);
        // On selection, the chosen item's Sku and Id go to NameChosen together with this row. The
        // ?. operators pass nulls when the selection itself is null.
        __builder9.AddAttribute(613, "OnProductSelect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox.ProductComboBoxList>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox.ProductComboBoxList>(this, async (EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox.ProductComboBoxList e) => await NameChosen(e?.Sku, e?.Id, PODetail))));
        __builder9.AddAttribute(614, "ProductId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(PODetail.ProductId));
        // Two-way binding: the combo box receives the row's ProductId, and its changes are written
        // straight back to PODetail.ProductId.
        __builder9.AddAttribute(615, "ProductIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ProductId = __value, PODetail.ProductId))));
        __builder9.CloseComponent();
        __builder9.AddMarkupContent(616, "\n\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
        __builder9.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(617);
        // A TabIndex of -1 removes the search button from the tab order, so tabbing moves from the
        // combo box to the next grid input.
        __builder9.AddAttribute(618, "TabIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(-1));
        __builder9.AddAttribute(619, "Width", "25px");
        __builder9.AddAttribute(620, "Height", "25px");
        // The click opens the product search for this row, so a product picked there can be
        // applied to this same detail.
        __builder9.AddAttribute(621, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => ShowProductSearchModel(PODetail))));
        __builder9.AddAttribute(622, "IconClass", "fa-solid fa-magnifying-glass");
        __builder9.CloseComponent();
        __builder9.CloseElement();
    }
    ;
    private Task UnitNameKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    private Task UnitNameEditKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Display cell for the unit column. It renders a read-only ProductUnitChooseComp with two-way
    /// bindings for UnitName, ProductUnitId and UnitOfMeasuresId. Rows without Products render
    /// empty.
    /// </summary>
    private RenderFragment UnitNameTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
        if (PODetail.Products != null)
        {
            __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp>(648);
            __builder9.AddAttribute(649, "ProductPO", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductPO>(PODetail.Products));
            __builder9.AddAttribute(650, "OnlyText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            // Each Value/ValueChanged pair below writes the component's change back onto the same
            // row object, so the grid's data source is updated in place.
            __builder9.AddAttribute(651, "UnitName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PODetail.UnitName));
            __builder9.AddAttribute(652, "UnitNameChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.UnitName = __value, PODetail.UnitName))));
            __builder9.AddAttribute(653, "ProductUnitId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(PODetail.ProductUnitId));
            __builder9.AddAttribute(654, "ProductUnitIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ProductUnitId = __value, PODetail.ProductUnitId))));
            __builder9.AddAttribute(655, "UoMId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(PODetail.UnitOfMeasuresId));
            __builder9.AddAttribute(656, "UoMIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.UnitOfMeasuresId = __value, PODetail.UnitOfMeasuresId))));
            __builder9.CloseComponent();
        }
    }
    ;
    /// <summary>
    /// Editable counterpart of UnitNameTemplate. It has the same three two-way bindings, drops
    /// OnlyText, and adds an OnChoseUnit callback.
    /// </summary>
    private RenderFragment UnitNameEditTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
        if (PODetail.Products != null)
        {
            __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp>(658);
            __builder9.AddAttribute(659, "ProductPO", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductPO>(PODetail.Products));
            __builder9.AddAttribute(660, "OnChoseUnit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductUnitPO>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductUnitPO>(this, async () =>
            {
                // The grid edit is ended first, so the row holds the newly bound unit values
                // before they are used.
                await DetailsGrid.EndEditAsync();
                // The page is then flagged as changed, and ChangeUOMCalculatePrice runs on this
                // row with those committed values.
                IsChangesHappend = true;
                await ChangeUOMCalculatePrice(PODetail);
            }
            )));
            __builder9.AddAttribute(661, "UnitName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PODetail.UnitName));
            __builder9.AddAttribute(662, "UnitNameChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.UnitName = __value, PODetail.UnitName))));
            __builder9.AddAttribute(663, "ProductUnitId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(PODetail.ProductUnitId));
            __builder9.AddAttribute(664, "ProductUnitIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ProductUnitId = __value, PODetail.ProductUnitId))));
            __builder9.AddAttribute(665, "UoMId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(PODetail.UnitOfMeasuresId));
            __builder9.AddAttribute(666, "UoMIdChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.UnitOfMeasuresId = __value, PODetail.UnitOfMeasuresId))));
            __builder9.CloseComponent();
        }
    }
    ;
    private Task QtyKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Shows the quantity with a CSS class chosen by ValidateClass from its value. The context is
    /// used without a null check, so it must be a PurchaseOrderDetail.
    /// </summary>
    private RenderFragment QtyTemplate(object context) => __builder9 =>
    {
        var PO = context as PurchaseOrderDetail;
        double qty = PO.Qty;
        __builder9.OpenElement(677, "span");
        __builder9.AddAttribute(678, "class", ValidateClass(qty));
        __builder9.AddContent(679, qty);
        __builder9.CloseElement();
    }
    ;
    private Task PrevStockKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Shows the stock quantity recorded when the PO was created, converted into the row's chosen
    /// unit, inside a tooltip.
    /// </summary>
    private RenderFragment PrevStockTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail;
        // Both Products and its ProductUnits must be present, because the chosen unit and its
        // factor are read from them.
        if (PODetail?.Products != null && PODetail.Products.ProductUnits != null)
        {
            var uom = GetChoosenUnit(PODetail);
            // When GetProductUnit returns null for the chosen unit's Id, nothing is rendered and
            // PrevStockConverted keeps its previous value.
            decimal? UnitF_Base = GetProductUnit(PODetail.Products, uom.Id);
            if (UnitF_Base != null)
            {
                // PrevStock is converted from base quantity into the chosen unit by GrnService,
                // using the unit type and factor. A null result becomes 0. Math.Round on a double
                // rounds half to even to a whole number, so 2.5 gives 2 and 3.5 gives 4. The
                // result is cached on the row.
                PODetail.PrevStockConverted = Math.Round((double)(GrnService.ConvertFromBaseToUnit(PODetail.PrevStock, uom.UnitTypeId, UnitF_Base.Value) ?? 0));
                __builder9.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(701);
                // The tooltip target selector matches the StockQty ID set on the div below.
                __builder9.AddAttribute(702, "Target", "#StockQty");
                __builder9.AddAttribute(703, "Content", "Stock Qty when PO created");
                __builder9.AddAttribute(704, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder10) => {
                    __builder10.OpenElement(705, "div");
                    __builder10.AddAttribute(706, "ID", "StockQty");
                    __builder10.AddAttribute(707, "class", "grid-header");
                    __builder10.AddContent(708, PODetail.PrevStockConverted);
                    __builder10.AddContent(709, " ");
                    __builder10.OpenElement(710, "span");
                    __builder10.AddContent(711, uom.UnitName);
                    __builder10.CloseElement();
                    __builder10.CloseElement();
                }
                ));
                __builder9.CloseComponent();
            }
        }
    }
    ;
    private Task AvgCostKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Shows the converted average cost as plain text with no validation styling.
    /// </summary>
    private RenderFragment AvgCostTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail;
        // NumberFormatString is used as the format argument of string.Format, so it must contain a
        // {0} placeholder for the value to appear.
        string amountTxt = string.Format(NumberFormatString, PODetail.AvgCostConverted);
        __builder9.OpenElement(721, "span");
        __builder9.AddContent(722, amountTxt);
        __builder9.CloseElement();
    }
    ;
    private Task PriceKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Shows the row's Price through the same NumberFormatString format.
    /// </summary>
    private RenderFragment PriceTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail;
        string amountTxt = string.Format(NumberFormatString, PODetail.Price);
        __builder9.OpenElement(732, "span");
        __builder9.AddContent(733, amountTxt);
        __builder9.CloseElement();
    }
    ;
    /// <summary>
    /// Chooses the quantity editor by the convert-units preference, which is awaited inside the
    /// fragment. Both branches store the rendered numeric box in PODetail.QtyCtrl so other code can
    /// reach the control. Only when the preference is true is OnBlur wired to PODetail_OnBlur.
    /// </summary>
    private RenderFragment QtyEditTemplate(object context) => async __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
        // The != true test treats a null preference the same as false, so those users get the
        // editor without blur handling.
        if (await UserPreferences.GetConvertUnits() != true)
        {
            __builder9.AddMarkupContent(713, "\r\n                \r\n                ");
            __builder9.AddComponentReferenceCapture(716, __value => {
                PODetail.QtyCtrl = (Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>)__value;
            }
            );
            __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdNumericTextBox<decimal?>>(714);
            __builder9.AddAttribute(715, "TValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(typeof(decimal?)));
            __builder9.CloseComponent();
        }
        else
        {
            __builder9.AddMarkupContent(717, "\r\n                #\r\n\t\t\t\t\t\t\t\t\t\t\t\t ");
            __builder9.AddComponentReferenceCapture(721, __value => {
                PODetail.QtyCtrl = (Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>)__value;
            }
            );
            __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdNumericTextBox<decimal?>>(718);
            __builder9.AddAttribute(719, "TValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(typeof(decimal?)));
            // On blur, the focus event and this row go to PODetail_OnBlur, so leaving the quantity
            // box can act on the row before the edit is saved.
            __builder9.AddAttribute(720, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, e => PODetail_OnBlur(e, PODetail)));
            __builder9.CloseComponent();
        }
    }
    ;
    private Task UnitCostKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Shows the unit cost, formatted with NumberFormatString. Like the quantity cell, it takes its
    /// CSS class from ValidateClass on the unformatted value.
    /// </summary>
    private RenderFragment UnitCostTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail;
        double number = PODetail.UnitCost;
        string amountTxt = string.Format(NumberFormatString, number);
        __builder9.OpenElement(764, "span");
        __builder9.AddAttribute(765, "class", ValidateClass(number));
        __builder9.AddContent(766, amountTxt);
        __builder9.CloseElement();
    }
    ;
    private Task PrevPriceKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Shows the previous purchase price as plain formatted text.
    /// </summary>
    private RenderFragment PrevPriceTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail;
        string amountTxt = string.Format(NumberFormatString, PODetail.PrevPrice);
        __builder9.OpenElement(776, "span");
        __builder9.AddContent(777, amountTxt);
        __builder9.CloseElement();
    }
    ;
    private Task AmountKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Shows the line Amount as plain formatted text. DiscountTemplate below derives the discount
    /// amount from this same Amount.
    /// </summary>
    private RenderFragment AmountTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail;
        string amountTxt = string.Format(NumberFormatString, PODetail.Amount);
        __builder9.OpenElement(786, "span");
        __builder9.AddContent(787, amountTxt);
        __builder9.CloseElement();
    }
    ;
    private Task DiscountKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
    /// <summary>
    /// Mirrors QtyEditTemplate for the discount percentage. The captured control goes to
    /// DiscountPercentageCtrl, and blur handling is attached only when the convert-units preference
    /// is true; a null preference counts as false.
    /// </summary>
    private RenderFragment DiscountEditTemplate(object context) => async __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
        if (await UserPreferences.GetConvertUnits() != true)
        {
            __builder9.AddMarkupContent(790, "\r\n                \r\n                ");
            __builder9.AddComponentReferenceCapture(793, __value => {
                PODetail.DiscountPercentageCtrl = (Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>)__value;
            }
            );
            __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdNumericTextBox<decimal?>>(791);
            __builder9.AddAttribute(792, "TValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(typeof(decimal?)));
            __builder9.CloseComponent();
        }
        else
        {
            __builder9.AddMarkupContent(794, "\r\n                #\r\n\t\t\t\t\t\t\t\t\t\t\t\t ");
            __builder9.AddComponentReferenceCapture(798, __value => {
                PODetail.DiscountPercentageCtrl = (Syncfusion.Blazor.Inputs.SfNumericTextBox<decimal?>)__value;
            }
            );
            __builder9.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdNumericTextBox<decimal?>>(795);
            __builder9.AddAttribute(796, "TValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(typeof(decimal?)));
            __builder9.AddAttribute(797, "OnBlur", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, e => PODetail_OnBlur(e, PODetail)));
            __builder9.CloseComponent();
        }
    }
    ;
    /// <summary>
    /// Recomputes the row's discount, tax and totals whenever the cell renders, then shows the
    /// discount percentage.
    /// </summary>
    private RenderFragment DiscountTemplate(object context) => __builder9 =>
    {
        var PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
        // When the discount is set per invoice, the header's percentage replaces whatever
        // percentage the line had.
        if (Header.IsDiscountByInvoice==true)
        {
            PODetail.DiscountPercentage = Header.DiscountPercent;
            // The percent is applied to Amount: for Amount 200 and a percentage of 5,
            // DiscountAmount is 200 * 5 / 100 = 10. A null percentage gives 0.
            PODetail.DiscountAmount = PODetail.DiscountPercentage is null ? 0 : (PODetail.Amount * PODetail.DiscountPercentage) / 100;
            CalculateDiscountAmount(PODetail);
            CalculateTaxAmount(PODetail);
        }
        else
        {
            // Same formula, but using the line's own percentage, so each line keeps its individual
            // discount.
            PODetail.DiscountAmount = PODetail.DiscountPercentage is null ? 0 : (PODetail.Amount * PODetail.DiscountPercentage) / 100;
            CalculateDiscountAmount(PODetail);
            CalculateTaxAmount(PODetail);
        }
		
		// CalculateValues runs after the discount and tax helpers, so it sees the discount and tax
		// just computed for this row.
		CalculateValues(PODetail);
        // The cell shows the percentage, not the computed discount amount.
        string amountTxt = string.Format(NumberFormatString, PODetail.DiscountPercentage);
        __builder9.OpenElement(807, "span");
        __builder9.AddContent(808, amountTxt);
        __builder9.CloseElement();
    }
    ;
    /// <summary>
    /// Key handler for the discount amount column. It routes to the same OnKeyDown as every other
    /// column, so it behaves like the rest of the grid.
    /// </summary>
    private Task DiscountAmountKeyDown(MdGridColumn.EventColumn e)
    {
        return OnKeyDown(e.KeyboardEventArgs, e.Context as PurchaseOrderDetail);
    }
}
}
