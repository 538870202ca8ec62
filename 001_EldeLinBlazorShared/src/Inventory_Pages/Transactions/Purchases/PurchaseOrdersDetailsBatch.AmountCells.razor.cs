/*
 * Builds the grid cell fragments for a purchase order detail row: read-only spans that show
 * formatted amounts, editors bound to the row's FreeOfCost and ExactQty fields, a retail price and
 * profit badge, and the title and body of the services section. Several display cells call
 * CalculateValues on the row before reading a field, so those figures are recomputed on every
 * render of the cell. The editors set IsChangesHappend when the user changes a value and write the
 * new value straight back onto the row object passed in as context. Each OnKeyDown handler unwraps
 * the keyboard arguments and row from the event column and passes them to the shared OnKeyDown.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Header = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader;
using EventColumn = EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
	public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
	{
		#region --RenderFragment--

		RenderFragment BeginningBalanceRF(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail rec = context as PurchaseOrderDetail;
				// CalculateValues is called before DiscountAmount is read, so whatever it updates
				// on the row is in place when the value is formatted.
				CalculateValues(rec);

				string guidId = string.Format(NumberFormatString, rec.DiscountAmount);
				__builder8.OpenElement(0, "span");
				__builder8.AddContent(1, guidId);
				__builder8.CloseElement();
			};
		}

		#endregion

		Task OnKeyDownDiscount(EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (PurchaseOrderDetail)e.Context);

		RenderFragment BeginningbalanceEditTemplate(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail rec = context as PurchaseOrderDetail;
				// Despite being an edit template, this cell renders FxNetAfterDiscount as plain
				// text, so the user cannot type into it.
				string guidId = string.Format(NumberFormatString, rec.FxNetAfterDiscount);
				__builder8.OpenElement(0, "span");
				__builder8.AddContent(1, guidId);
				__builder8.CloseElement();
			};
		}
		Task OnKeyDownBeginningBalance(EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (PurchaseOrderDetail)e.Context);

		RenderFragment TaxAmountEditTemplate1(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail rec = context as PurchaseOrderDetail;
				// TaxPercentage is formatted before CalculateValues runs, so this cell shows the
				// value the row held before that call in the same render.
				string guidId = string.Format(NumberFormatString, rec.TaxPercentage);
				CalculateValues(rec);
				__builder8.OpenElement(0, "span");
				__builder8.AddContent(1, guidId);
				__builder8.CloseElement();
			};
		}

		Task OnKeyDownTaxAmount(EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (PurchaseOrderDetail)e.Context);

		RenderFragment TaxAmountTemplate(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail record = context as PurchaseOrderDetail;
				CalculateValues(record);
				// Unlike the percentage cell, the tax amount is read after CalculateValues, so it
				// shows the value produced by that call.
				string guidId = string.Format(NumberFormatString, record.TaxAmount);
				__builder8.OpenElement(0, "span");
				__builder8.AddContent(1, guidId);
				__builder8.CloseElement();
			};
		}

		Task OnKeyDownTaxAmount1(EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (PurchaseOrderDetail)e.Context);

		RenderFragment TotalEditTemplate1(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail rec = context as PurchaseOrderDetail;
				string guidId = string.Format(NumberFormatString, rec.FxNet);
				__builder8.OpenElement(0, "span");
				__builder8.AddContent(1, guidId);
				__builder8.CloseElement();
			};
		}

		Task OnKeyDownTotal(EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (PurchaseOrderDetail)e.Context);

		RenderFragment NetTemplate(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail rec = context as PurchaseOrderDetail;
				// Net is formatted with UserCurrencyFormat, while the other amount cells use
				// NumberFormatString.
				string guidId = string.Format(UserCurrencyFormat, rec.Net);
				__builder8.OpenElement(0, "span");
				__builder8.AddContent(1, guidId);
				__builder8.CloseElement();
			};
		}

		Task OnKeyDownNet(EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (PurchaseOrderDetail)e.Context);


		RenderFragment ReturnedGoodsEditTemplate(object context)
		{
			return (__builder8) =>
			{
				// When the context is not a detail row, a new empty row is used, so the editor
				// still renders but its edits land on an object that nothing else holds.
				PurchaseOrderDetail PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
				// The component key is taken from GetElementId for this row and the FreeOfCost
				// field name.
				string ret = PODetail.GetElementId(nameof(PODetail.FreeOfCost));
				__builder8.OpenComponent<MdNumericTextBox<double?>>(0);
				__builder8.AddAttribute(1, "Key", ret);
				// Read-only only when HasProduct is exactly true; a null or false HasProduct
				// leaves the box editable.
				__builder8.AddAttribute(2, "ReadOnly", PODetail.HasProduct == true);
				// OnValueChange only raises the unsaved-changes flag; the value itself is written
				// by the ValueChanged callback below.
				__builder8.AddAttribute(3, "OnValueChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => { IsChangesHappend = true; }));
				__builder8.AddAttribute(4, "Value", PODetail.FreeOfCost);
				// Writes the edited value directly onto the row object, which is how the grid row
				// receives the edit.
				__builder8.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<double?>(this, (double? __value) => { PODetail.FreeOfCost = __value; }));
				__builder8.CloseComponent();
			};
		}

		Task OnKeyDownReturnedGoods(EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (PurchaseOrderDetail)e.Context);

		RenderFragment ApprovedEditTemplate(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail PODetail = context as PurchaseOrderDetail;
				__builder8.OpenComponent<SfCheckBox<bool?>>(0);
				// Once IsApproved is true the checkbox is disabled, so ExactQty can no longer be
				// changed.
				__builder8.AddAttribute(1, "Disabled", IsApproved);
				__builder8.AddAttribute(2, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => { IsChangesHappend = true; }));
				__builder8.AddAttribute(3, "Checked", PODetail.ExactQty);
				__builder8.AddAttribute(4, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, (bool? __value) => { PODetail.ExactQty = __value; }));
				// The expression identifies the bound property, which Blazor form components use
				// for validation and field identification.
				__builder8.AddAttribute(5, "CheckedExpression", (Expression<Func<bool?>>)(() => PODetail.ExactQty));
				__builder8.CloseComponent();
			};
		}

		/// <summary>
		/// Renders exactly the same checkbox as ApprovedEditTemplate, so display and edit modes
		/// look and behave alike.
		/// </summary>
		RenderFragment ApprovedTemplate(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail PODetail = context as PurchaseOrderDetail;
				__builder8.OpenComponent<SfCheckBox<bool?>>(0);
				__builder8.AddAttribute(1, "Disabled", IsApproved);
				__builder8.AddAttribute(2, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => { IsChangesHappend = true; }));
				__builder8.AddAttribute(3, "Checked", PODetail.ExactQty);
				__builder8.AddAttribute(4, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, (bool? __value) => { PODetail.ExactQty = __value; }));
				__builder8.AddAttribute(5, "CheckedExpression", (Expression<Func<bool?>>)(() => PODetail.ExactQty));
				__builder8.CloseComponent();
			};
		}

		Task OnKeyDownRetailPrice(EventColumn e) => OnKeyDown(e.KeyboardEventArgs, (PurchaseOrderDetail)e.Context);

		RenderFragment RetailPrice(object context)
		{
			return (__builder8) =>
			{
				PurchaseOrderDetail PODetail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
				double? retailprice = GetRetailPrice(PODetail);
				double profit = GetProfitPercentage(PODetail);

				// The sign of the profit chooses the colours: 12.5 gives green text on a light
				// green box, -3 gives red text on a pink box, and 0 gives black text with no
				// background.
				string profitStyle = profit > 0 ? "color : green;" : (profit < 0 ? "color : red;" : "color : black");
				string backgroundStyle = profit > 0 ? "background: #DEF9C8; border: 1px solid #A4D37C; border-radius: 5px; " : (profit < 0 ? "background: #FCBBBB; border: 1px solid #D86C49; border-radius: 5px;" : "");
				__builder8.OpenElement(0, "div");
				__builder8.AddAttribute(1, "style", "display: flex;justify-content: space-evenly; " + backgroundStyle);
				__builder8.OpenElement(2, "span");
				// A null retail price is shown as the translated "N/A" in parentheses instead of a
				// number.
				__builder8.AddContent(3, retailprice.HasValue ? retailprice.GetValueOrDefault().ToString() : "(" + TranslateTxt("N/A") + ")");
				__builder8.CloseElement();
				__builder8.AddMarkupContent(4, "<b>/</b>");
				__builder8.OpenElement(5, "span");
				__builder8.OpenElement(6, "b");
				__builder8.AddAttribute(7, "style", profitStyle);
				// The profit is added as a raw double with no format string, unlike the amount
				// cells.
				__builder8.AddContent(8, profit);
				__builder8.AddContent(9, " %");
				__builder8.CloseElement();
				__builder8.CloseElement();
				__builder8.CloseElement();
			};
		}
		private RenderFragment ServicesTitle()
		{
			return (__builder6) =>
			{
				__builder6.OpenElement(0, "div");
				__builder6.AddAttribute(1, "class", "d-flex gap-2");
				__builder6.OpenElement(2, "span");
				__builder6.AddContent(3, TranslateTxt("Services"));
				__builder6.CloseElement();
				__builder6.OpenElement(4, "span");
				__builder6.AddAttribute(5, "title", "Total of rows");
				__builder6.AddAttribute(6, "class", "badge text-white bg-primary");
				__builder6.AddAttribute(7, "style", "padding-left: .6em;padding-left:.6em;border-radius: 10rem;margin: 1px;");
				// The badge shows how many service detail rows the header currently holds.
				__builder6.AddContent(8, Header.DocumentServiceDetails.Count());
				__builder6.CloseElement();
				__builder6.CloseElement();
			};
		}
		private RenderFragment ServicesContentRenderF()
		{
			return (__builder6) =>
			{
				__builder6.OpenComponent<DocumentServiceDetailsComponent>(0);
				__builder6.AddAttribute(1, "Header", Header);
				__builder6.AddAttribute(2, "NumberFormatString", NumberFormatString);
				// When the header has no TaxType, 3 is passed to the child component.
				__builder6.AddAttribute(3, "TaxType", Header.TaxType ?? 3);
				__builder6.AddAttribute(4, "IsPurchase", false);
				// Service details stay editable only until the document is approved.
				__builder6.AddAttribute(5, "EnableDetailsEdit", !IsApproved);
				__builder6.AddAttribute(6, "DocumentServiceDetails", Header.DocumentServiceDetails);
				__builder6.AddAttribute(7, "PODictionary", PODictionary);
				// Changes made inside the services component are reported back through
				// ChangesInServices.
				__builder6.AddAttribute(8, "IsChangesHappend", EventCallback.Factory.Create<bool>(this, ChangesInServices));
				// Stores the rendered child in serviceDetailsComponent; the field stays unset
				// until this fragment has rendered at least once.
				__builder6.AddComponentReferenceCapture(9, (object __value) => { serviceDetailsComponent = (DocumentServiceDetailsComponent)__value; });
				__builder6.CloseComponent();
			};
		}
	}
}
