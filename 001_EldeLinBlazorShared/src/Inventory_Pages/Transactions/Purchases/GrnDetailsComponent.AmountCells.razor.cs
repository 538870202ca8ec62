/*
 * Supplies the cell templates, key handlers and tab-header builders for a goods-received detail
 * grid, where each row is a GrnDetail. Display cells format one row value with NumberFormatString
 * or UserCurrencyFormat inside a span. Edit cells bind a numeric box or checkbox two ways to a row
 * property, and their change events feed ChangeHappened or the row calculation methods. Several
 * display templates also recompute and write row values while rendering, so what is shown follows
 * the current Header discount settings. Every key handler casts the grid event context to
 * GrnDetail and forwards it to OnKeyDown. GridComp, set through SetGridComp, is what
 * FreeOfCostEditTemplate refreshes after an edit.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using EldeLin.Application.Shared;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

public partial class GrnDetailsComponent
{
    /// <summary>
    /// Shows the row's AvgCostConverted value, formatted with NumberFormatString, as read-only
    /// text.
    /// </summary>
    private RenderFragment AvgExRateTemplate(object context)
    {
        return (__builder9) =>
        {
            // The as cast yields null for a context that is not a GrnDetail, and reading
            // AvgCostConverted then throws NullReferenceException; the other templates in this
            // class behave the same, except Profit_PercentageTemplate.
            var averageCost = (context as GrnDetail).AvgCostConverted;

            // NumberFormatString is used as a composite format, so the value only appears if it
            // contains a {0} placeholder.
            var text = string.Format(NumberFormatString, averageCost);
            __builder9.OpenElement(743, "span");
            __builder9.AddContent(744, text);
            __builder9.CloseElement();
        };
    }

    /// <summary>
    /// Unlike the templates, this uses a hard cast, so a context of another type throws
    /// InvalidCastException instead of yielding null.
    /// </summary>
    private Task OnKeyDownPO(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Despite its name, this cell shows the row's Amount; the discount amount itself is shown by
    /// PercentageAmountTemplate.
    /// </summary>
    private RenderFragment DiscountAmountTemplate(object context)
    {
        return (__builder9) =>
        {
            var B = context as GrnDetail;
            var a = string.Format(NumberFormatString, B.Amount);
            __builder9.OpenElement(754, "span");
            __builder9.AddContent(755, a);
            __builder9.CloseElement();
        };
    }

    /// <summary>
    /// Editable quantity cell: its change and key events recalculate the row with Quantity as the
    /// driving field.
    /// </summary>
    private RenderFragment QuantityTemplate(object context)
    {
        return (__builder9) =>
        {
            var PODetail = context as GrnDetail;

            // Header.QuantityField is reassigned to "Quantity" each time any quantity cell
            // renders, so rendering this column changes header state.
            Header.QuantityField = "Quantity";
            // Sender is never assigned here, so the calculation and key handlers always receive a
            // null sender from this cell.
            dynamic Sender = null;
            __builder9.OpenComponent<MdNumericTextBox<double?>>(855);
            __builder9.AddAttribute(856, "ElementId", PODetail.GetElementId(""));
            // When the value is committed, the row is recalculated with Quantity as the field that
            // changed.
            __builder9.AddAttribute(857, "OnChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () =>
            {
                PODetailCalculationsV2(PODetail, EGrnPurchaseByFields.Quantity, sender: Sender);
            }));
            // With alphanumeric barcodes enabled, the key goes to the barcode handler. Otherwise
            // the recalculation is wrapped in an Action, and MqtCommonKeyDown decides whether and
            // when to run it.
            __builder9.AddAttribute(859, "OnKeyDown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Action>(this, () =>
            {
                if (EnableAlphanumericBarCode)
                    ItemBarCodeKeyDownAlphanumeric(PODetail, EGrnPurchaseByFields.Quantity);
                else
                {
                    var q = new System.Action(() => PODetailCalculationsV2(PODetail, EGrnPurchaseByFields.Quantity, sender: Sender));
                    MqtCommonKeyDown(q, EGrnPurchaseByFields.Quantity, PODetail, Sender);
                }
            }));
            __builder9.AddAttribute(863, "CharacterCasing", Syncfusion.Blazor.Inputs.CharacterCasing.Upper);
            __builder9.AddAttribute(865, "ShowClearButton", true);
            __builder9.AddAttribute(868, "AutoSelect", false);
            __builder9.AddAttribute(869, "FloatLabelType", false);
            // Value and ValueChanged form a two-way binding, so typed input is written straight
            // into PODetail.Quantity on the shared row object.
            __builder9.AddAttribute(871, "Value", PODetail.Quantity);
            __builder9.AddAttribute(872, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Double>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.Quantity = __value, PODetail.Quantity)));
            __builder9.CloseComponent();
        };
    }

    private Task TaxTypeOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Checkbox for the row's BatchTracked flag. It is two-way bound, and a change only marks the
    /// form as changed, with no recalculation.
    /// </summary>
    private RenderFragment BatchTrackedTemplate(object context)
    {
        return (__builder9) =>
        {
            var PODetail = context as GrnDetail;
            __builder9.OpenComponent<SfCheckBox<bool?>>(907);
            // This is read-only when the row is retrieved or when details editing is off.
            // ExactQty2Template uses the same rule on the same two flags.
            __builder9.AddAttribute(908, "readonly", IsRetrieved || !EnableDetailsEdit);
            __builder9.AddAttribute(909, "OnChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () =>
            {
                // Only flags that something changed; the checkbox binding has already updated the
                // row.
                ChangeHappened();
            }));
            __builder9.AddAttribute(910, "Checked", PODetail.BatchTracked);
            __builder9.AddAttribute(911, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.BatchTracked = __value, PODetail.BatchTracked)));
            // ValueExpression tells the checkbox which model property it is bound to, which Blazor
            // form components use to identify the field.
            __builder9.AddAttribute(912, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>)(() => PODetail.BatchTracked));
            __builder9.CloseComponent();
        };
    }

    /// <summary>
    /// Rendering this cell mutates the row: it recomputes DiscountAmount, runs the discount and tax
    /// calculations and then CalculateValues before showing the percentage.
    /// </summary>
    private RenderFragment PercentageTemplate(object context)
    {
        return (__builder9) =>
        {
            var B = context as GrnDetail;
            // A null IsDiscountByInvoice counts as false, so the row keeps its own discount
            // percentage.
            if (Header.IsDiscountByInvoice ?? false)
            {
                    // With invoice-level discount on, the header's percentage overwrites the row's
                    // percentage on every render.
                    B.DiscountPercentage = Header.DiscountPercent;

                    // Example: Amount 200 with DiscountPercentage 10 gives (200 * 10) / 100 = 20,
                    // while a null percentage gives 0. Both branches then run the same two
                    // calculations in the same order.
                    B.DiscountAmount = B.DiscountPercentage.HasValue ? (B.Amount * B.DiscountPercentage) / 100 : 0;

                    CalculateDiscountAmount(B);
                    CalculateTaxAmount(B);
            }
            else
            {
                    // Row-level discount: the row's own percentage drives the amount, using the
                    // same formula as the invoice branch.
                    B.DiscountAmount = B.DiscountPercentage.HasValue ? (B.Amount * B.DiscountPercentage) / 100 : 0;
                CalculateDiscountAmount(B);
                CalculateTaxAmount(B);
            }

            // Runs after the discount and tax steps in both branches, so it works on the amounts
            // just recomputed.
            CalculateValues(B);

            // Under invoice-level discount, this shows the header's percentage that was copied in
            // above.
            var a = string.Format(NumberFormatString, B.DiscountPercentage);
            __builder9.OpenElement(782, "span");
            __builder9.AddContent(783, a);
            __builder9.CloseElement();
        };
    }

    private Task PercentageOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Runs CalculateValues on the row before showing its DiscountAmount, so the cell shows the
    /// freshly recomputed value rather than a stored one.
    /// </summary>
    private RenderFragment PercentageAmountTemplate(object context)
    {
        return (__builder9) =>
        {
            var B = context as GrnDetail;
            // The ! operator only silences the nullable warning; a null row still throws here.
            CalculateValues(B!);
            var a = string.Format(NumberFormatString, B!.DiscountAmount);
            __builder9.OpenElement(794, "span");
            __builder9.AddContent(795, a);
            __builder9.CloseElement();
        };
    }

    /// <summary>
    /// Editable free-of-cost cell. A committed change marks the form changed, recalculates the row
    /// through MqtCommonKeyDown, and then asks the grid to redraw its columns.
    /// </summary>
    private RenderFragment FreeOfCostEditTemplate(object context)
    {
        return (__builder9) =>
        {
            var PODetail = context as GrnDetail;
            __builder9.OpenComponent<MdNumericTextBox<double?>>(879);
            __builder9.AddAttribute(880, "ElementId", PODetail.GetElementId("FreeOfCost"));
            __builder9.AddAttribute(881, "OnChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () =>
            {
                // The change marking and the recalculation are wrapped together, so
                // MqtCommonKeyDown controls whether both run, with FreeOfCost as the field and no
                // sender.
                var q = new System.Action(() =>
                {
                    ChangeHappened();
                    PODetailCalculation(PODetail);
                });

                MqtCommonKeyDown(q, EGrnPurchaseByFields.FreeOfCost, PODetail, null);
                // The refresh is started without awaiting it, and it is skipped when GridComp has
                // no SfDetailsGrid. It lets other columns show the recalculated values.
                _ = GridComp.SfDetailsGrid?.RefreshColumnsAsync();
            }));
            // Read-only only when HasProduct is exactly true; false or null leaves the box
            // editable.
            __builder9.AddAttribute(883, "ReadOnly", PODetail.HasProduct == true);
            __builder9.AddAttribute(885, "Value", PODetail.FreeOfCost);
            __builder9.AddAttribute(886, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Double>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.FreeOfCost = __value, PODetail.FreeOfCost)));
            __builder9.CloseComponent();
        };
    }

    private Task PercentageAmountOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Shows the row's FxNetAfterDiscount value as formatted text.
    /// </summary>
    private RenderFragment AfdTemplate(object context)
    {
        return (__builder9) =>
        {
            var B = context as GrnDetail;

            var a = string.Format(NumberFormatString, B!.FxNetAfterDiscount);
            __builder9.OpenElement(816, "span");
            __builder9.AddContent(817, a);
            __builder9.CloseElement();
        };
    }

    private Task AfdOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Shows the stored TaxPercentage without recomputing it, unlike the discount cells.
    /// </summary>
    private RenderFragment TaxPercentageTemplate(object context)
    {
        return (__builder9) =>
        {
            var B = context as GrnDetail;
            var a = string.Format(NumberFormatString, B!.TaxPercentage);
            __builder9.OpenElement(828, "span");
            __builder9.AddContent(829, a);
            __builder9.CloseElement();
        };
    }

    /// <summary>
    /// Shows the stored TaxAmount; this value is only refreshed by calculations that run elsewhere,
    /// such as in PercentageTemplate.
    /// </summary>
    private RenderFragment TaxAmountTemplate(object context)
    {
        return (__builder9) =>
        {
            var B = context as GrnDetail;
            var a = string.Format(NumberFormatString, B!.TaxAmount);
            __builder9.OpenElement(839, "span");
            __builder9.AddContent(840, a);
            __builder9.CloseElement();
        };
    }

    private Task TaxAmountOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Shows the row's FxNet value with the plain number format.
    /// </summary>
    private RenderFragment FxNetTemplate(object context)
    {
        return (__builder9) =>
        {
            var B = context as GrnDetail;
            var a = string.Format(NumberFormatString, B!.FxNet);
            __builder9.OpenElement(851, "span");
            __builder9.AddContent(852, a);
            __builder9.CloseElement();
        };
    }

    private Task FxNetOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Shows the row's Net value using UserCurrencyFormat rather than NumberFormatString, so its
    /// formatting follows the user's currency setting.
    /// </summary>
    private RenderFragment AmountTemplate(object context)
    {
        return (__builder9) =>
        {
            GrnDetail B = context as GrnDetail;
            var a = string.Format(UserCurrencyFormat, B!.Net);
            __builder9.OpenElement(861, "span");
            __builder9.AddContent(862, a);
            __builder9.CloseElement();
        };
    }

    private Task AmountOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Free-of-cost box that only marks the form changed when edited. Unlike
    /// FreeOfCostEditTemplate, it neither recalculates the row nor refreshes the grid.
    /// </summary>
    private RenderFragment FreeOfCostTemplate(object context)
    {
        return (__builder9) =>
        {
            var PODetail = context as GrnDetail;

            __builder9.OpenComponent<MdNumericTextBox<double?>>(872);
            __builder9.AddAttribute(873, "ElementId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PODetail.GetElementId("FreeOfCost")));
            __builder9.AddAttribute(874, "OnChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action(ChangeHappened))));
            __builder9.AddAttribute(875, "ReadOnly", PODetail.HasProduct);
            __builder9.AddAttribute(876, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Double>>(PODetail.FreeOfCost));
            __builder9.AddAttribute(877, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Double>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Double>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.FreeOfCost = __value, PODetail.FreeOfCost))));
            __builder9.CloseComponent();
        };
    }

    private Task FreeOfCostOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// ExactQty checkbox that is always read-only and has no change handler, so it only shows the
    /// flag.
    /// </summary>
    private RenderFragment ExactQtyTemplate(object context)
    {
        return (__builder9) =>
        {
            var PODetail = context as GrnDetail;
            __builder9.OpenComponent<SfCheckBox<bool?>>(890);
            __builder9.AddAttribute(891, "readonly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder9.AddAttribute(892, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PODetail.ExactQty));
            __builder9.AddAttribute(893, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ExactQty = __value, PODetail.ExactQty))));
            __builder9.AddAttribute(894, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PODetail.ExactQty));
            __builder9.CloseComponent();
        };
    }
    /// <summary>
    /// Editable counterpart of ExactQtyTemplate, locked under the same IsRetrieved and
    /// EnableDetailsEdit rule as BatchTrackedTemplate; a change only marks the form changed.
    /// </summary>
    private RenderFragment ExactQty2Template(object context)
    {
        return (__builder9) =>
        {
            var PODetail = context as GrnDetail;
            __builder9.OpenComponent<SfCheckBox<bool?>>(896);
            __builder9.AddAttribute(897, "readonly", IsRetrieved || !EnableDetailsEdit);
            __builder9.AddAttribute(898, "OnChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action(ChangeHappened))));
            __builder9.AddAttribute(899, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PODetail.ExactQty));
            __builder9.AddAttribute(900, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Boolean>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ExactQty = __value, PODetail.ExactQty))));
            __builder9.AddAttribute(901, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Boolean>>>>(() => PODetail.ExactQty));
            __builder9.CloseComponent();
        };
    }

    private Task ExactQtyOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    private RenderFragment Profit_PercentageTemplate(object context)
    {
        return (__builder9) =>
        {
            // A context that is not a GrnDetail falls back to an empty row, so this cell renders
            // instead of throwing.
            var PODetail = context as GrnDetail ?? new GrnDetail();

            var profitPercentage = GetProfitPercentageV2(PODetail);
            // Example: a profit of 12.5 gives green text on a green box, and -3 gives red on a red
            // box. For 0 or null, both comparisons are false, so the text is black with no box.
            var titleColor = profitPercentage > 0 ? "color : green;" : profitPercentage < 0 ? "color : red;" : "color : black";
            var backColor = profitPercentage > 0 ? "background: #DEF9C8; border: 1px solid #A4D37C; border-radius: 5px; " : profitPercentage < 0 ? "background: #FCBBBB; border: 1px solid #D86C49; border-radius: 5px;" : "";

            __builder9.OpenElement(912, "div");
            __builder9.AddAttribute(913, "style", "display: flex;justify-content: space-evenly; " + backColor);

            // The retail price and the slash separator are left out for delivery notes and sale
            // returns, leaving only the profit percentage.
            if (!IsDeliveryNoteOrSaleReturn())
            {
                var retailPriceValue = GetRetailPrice(PODetail);

                __builder9.OpenElement(914, "span");
                // A null retail price shows the translated N/A in brackets.
                __builder9.AddContent(915, retailPriceValue?.ToString() ?? "(" + TranslateTxt("N/A") + ")");
                __builder9.CloseElement();

                __builder9.AddMarkupContent(916, "<b>/</b>");
            }

            __builder9.OpenElement(917, "span");
            __builder9.OpenElement(918, "b");
            __builder9.AddAttribute(919, "style", titleColor);
            // A null profit shows the bracketed translated N/A. Otherwise the value is printed
            // with default formatting and a percent sign, e.g. "12.5 %", not with
            // NumberFormatString.
            __builder9.AddContent(920, profitPercentage == null ? "(" + TranslateTxt("N/A") + ")" : $"{profitPercentage} %");
            __builder9.CloseElement();
            __builder9.CloseElement();

            __builder9.CloseElement();
        };
    }

    private Task OnKeyDownProfitPercentage(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    /// <summary>
    /// Shows the row's AdditionalCost value using the user's currency format.
    /// </summary>
    private RenderFragment AdditionalCostTemplate(object context)
    {
        return (__builder9) =>
        {
            var B = context as GrnDetail;
            var a = string.Format(UserCurrencyFormat, B!.AdditionalCost);
            __builder9.OpenElement(930, "span");
            __builder9.AddContent(931, a);
            __builder9.CloseElement();
        };
    }

    private Task AdditionalCostOnKeyDown(MdGridColumn.EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (GrnDetail)e.Context);
    private RenderFragment LandingCostTemplate(object context)
    {
        return (__builder9) =>
        {
            GrnDetail B = context as GrnDetail;

            // The computed landing cost is written back into the row during rendering, so
            // LandingCost on the row holds whatever the last render of this cell produced.
            B!.LandingCost = CalculateLandingCost(B);

            var a = string.Format(UserCurrencyFormat, B.LandingCost);
            __builder9.OpenElement(942, "span");
            __builder9.AddContent(943, a);
            __builder9.CloseElement();
        };
    }

    /// <summary>
    /// Receives the grid component reference. The hard cast throws if the value is not a
    /// DetailsGrid of GrnDetail, and FreeOfCostEditTemplate later refreshes through this field.
    /// </summary>
    private void SetGridComp(object value)
    {
        GridComp = (DetailsGrid<GrnDetail>)value;
    }

    #region Html
    /// <summary>
    /// Builds the Additional Cost tab header: a translated title next to a badge showing how many
    /// additional-cost rows the header holds.
    /// </summary>
    private void BuildAdditionalCostTitle(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
    {
        __builder6.OpenElement(948, "div");
        __builder6.AddAttribute(949, "class", "d-flex gap-2");

        __builder6.OpenElement(950, "span");
        __builder6.AddContent(951, TranslateTxt("Additional Cost"));
        __builder6.CloseElement();

        __builder6.AddMarkupContent(952, "\n                                        ");

        __builder6.OpenElement(953, "span");
        __builder6.AddAttribute(954, "title", "Total of rows");
        __builder6.AddAttribute(955, "class", "badge text-white bg-primary");
        __builder6.AddAttribute(956, "style", "padding-left: .6em;padding-left:.6em;border-radius: 10rem;margin: 1px;");
        // The null-conditional chain shows 0 when Header or its AdditionalCosts list is null; for
        // example, three cost rows show a badge of 3.
        __builder6.AddContent(957, Header?.AdditionalCosts?.Count() ?? 0);
        __builder6.CloseElement();
        __builder6.CloseElement();
    }

    /// <summary>
    /// Renders the additional-costs editor for the current header, passing the supplier as default
    /// partner, the edit flag, the cost list and the dictionary, and keeping a reference to the
    /// child.
    /// </summary>
    private void BuildAdditionalCostsContent(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
    {
        __builder6.OpenComponent<AdditionalCostsComponent>(959);
        // A supplier must be selected before this renders: a null SupplierId makes .Value throw
        // InvalidOperationException.
        __builder6.AddAttribute(960, "DefultPartnerId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(Header.SupplierId!.Value));

        __builder6.AddAttribute(961, "EnableDetailsEdit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit));

        // The header's list object itself is handed to the child, so cost rows it edits are the
        // header's own rows.
        __builder6.AddAttribute(962, "AdditionalCosts", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<AdditionalCostView>>(Header.AdditionalCosts));

        __builder6.AddAttribute(963, "PODictionary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.Dictionary<System.String, System.String>>(PODictionary));

        // The child reports changes through this callback with a bool, which
        // ChangesInAdditionalCost handles on this component.
        __builder6.AddAttribute(964, "IsChangesHappend", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, new Action<bool>(ChangesInAdditionalCost))));
        // Stores the rendered child instance in the AdditionalCostsComponent field once it exists,
        // so other methods of this class can call it directly.
        __builder6.AddComponentReferenceCapture(965, __value => {
            this.AdditionalCostsComponent = (AdditionalCostsComponent)__value;
        }
);
        __builder6.CloseComponent();
    }

    /// <summary>
    /// Builds the Services tab header the same way as the additional-cost title, with the badge
    /// counting StockServiceDetails and showing 0 when Header or the list is null.
    /// </summary>
    private void BuildServicesTitle(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6)
    {
        __builder6.OpenElement(932, "div");
        __builder6.AddAttribute(933, "class", "d-flex gap-2");

        __builder6.OpenElement(934, "span");
        __builder6.AddContent(935, TranslateTxt("Services"));
        __builder6.CloseElement();

        __builder6.AddMarkupContent(936, "\n                                        ");

        __builder6.OpenElement(937, "span");
        __builder6.AddAttribute(938, "title", "Total of rows");
        __builder6.AddAttribute(939, "class", "badge text-white bg-primary");
        __builder6.AddAttribute(940, "style", "padding-left: .6em;padding-left:.6em;border-radius: 10rem;margin: 1px;");
        __builder6.AddContent(941, Header?.StockServiceDetails?.Count() ?? 0);
        __builder6.CloseElement();
        __builder6.CloseElement();
    }
    #endregion
}
