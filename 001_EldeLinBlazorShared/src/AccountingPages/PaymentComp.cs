/*
 * Renders the read-only view of a single payment voucher, with inline editing of its description
 * and external code, inside an accounts layout. BuildRenderTree wraps everything in a Perm
 * component, which passes a permission dictionary to its child content; the EDIT and DELETE keys
 * in that dictionary decide which action buttons appear. The page body is a PageTemplate whose
 * slots hold a breadcrumb title, record navigation, the action buttons and a VoucherCard. The card
 * lays out header, three field tables, a tab strip and a grid area. All displayed values come from
 * inherited state such as payment, settings, langDictionary, IsEditing and activeTab, and every
 * button and tab click is routed back to inherited handlers.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;

namespace EldeLin.Blazor.Shared.AccountingPages
{
	/// <summary>
	/// When this component is used as a routed page, it is rendered inside AccountsLayout.
	/// </summary>
	[Microsoft.AspNetCore.Components.Layout(typeof(AccountsLayout))]
	public class PaymentComp : PaymentBase
	{
		 
 /// <summary>
 /// Adds one Syncfusion radio button to the builder, using the caller's sequence numbers for the
 /// component and each of its five attributes. TValue is taken from the Checked argument, so the
 /// button's generic type matches the bound field. In this file it is called with a nullable byte,
 /// and Value is passed as a string.
 /// </summary>
 static void CreateSfRadioButton_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Boolean __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, TValue __arg4)
{
__builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TValue>>(seq);
__builder.AddAttribute(__seq0, "Disabled", __arg0);
__builder.AddAttribute(__seq1, "Label", __arg1);
__builder.AddAttribute(__seq2, "Name", __arg2);
__builder.AddAttribute(__seq3, "Value", __arg3);
__builder.AddAttribute(__seq4, "Checked", __arg4);
__builder.CloseComponent();
}

 /// <summary>
 /// Has the same body as CreateSfRadioButton_1. It is kept as a separate helper so that each radio
 /// button in the markup has its own call with its own fixed sequence numbers.
 /// </summary>
 static void CreateSfRadioButton_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Boolean __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, global::System.String __arg3, int __seq4, TValue __arg4)
{
__builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TValue>>(seq);
__builder.AddAttribute(__seq0, "Disabled", __arg0);
__builder.AddAttribute(__seq1, "Label", __arg1);
__builder.AddAttribute(__seq2, "Name", __arg2);
__builder.AddAttribute(__seq3, "Value", __arg3);
__builder.AddAttribute(__seq4, "Checked", __arg4);
__builder.CloseComponent();
}

			/// <summary>
			/// Builds the whole render tree in one pass. The integer given to each Open and Add
			/// call is a fixed sequence number that Blazor's diffing uses to match nodes between
			/// renders. Those numbers must stay stable for each place in the tree, even inside
			/// branches and loops, so inserting markup means adding new numbers instead of
			/// renumbering existing ones.
			/// </summary>
			protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
// Perm takes the ScreenCode and calls the ChildContent fragment with a dictionary named Perms.
// Later checks only test whether that dictionary contains a key, never what value the key holds.
__builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
__builder.AddAttribute(1, "ScreenCode", 
                             ScreenCode
);
__builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Dictionary<string, string>>)((Perms) => __builder2 => {
     // Until Render is true, the Perm wrapper renders nothing inside it. Only the trailing style
     // block is emitted in that case.
     if(Render)
	{
__builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.PageTemplate>(3);
__builder2.AddAttribute(4, "BodyPadding", "1rem");
// The title acts as a breadcrumb: a link back to BaseRoute, labelled with the translated
// VoucherName, then " / " and the current voucher code.
__builder2.AddAttribute(5, "TopLeft", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
__builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(6);
__builder3.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.OpenElement(8, "a");
__builder4.AddAttribute(9, "href", 
             BaseRoute
);
__builder4.AddContent(10, 
                               langDictionary[VoucherName]
);
__builder4.CloseElement();
__builder4.AddContent(11, " / ");
__builder4.AddContent(12, 
                                                               payment.VoucherCode
);
}
));
__builder3.CloseComponent();
}
));
__builder2.AddAttribute(13, "TopRight", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
     // The record navigator is drawn only once paymentCount has been set. It receives the count,
     // the current index and BaseRoute so it can step between payments.
     if(paymentCount!=null)
{
__builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Navigation>(14);
__builder3.AddAttribute(15, "listCount", 
          paymentCount
);
__builder3.AddAttribute(16, "BaseRoute", 
                      BaseRoute
);
__builder3.AddAttribute(17, "index", 
                                  index
);
__builder3.CloseComponent();
}
}
));
__builder2.AddAttribute(18, "BottomLeft", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
      // Edit is offered only when not already editing and the Perms dictionary contains EDIT.
      // While editing, it is replaced by the Save and Discard pair below.
      if(!IsEditing && Perms.ContainsKey("EDIT"))
			{
__builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(19);
__builder3.AddAttribute(20, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                    Edit
));
__builder3.AddAttribute(21, "IconClass", "fa-solid fa-pencil");
__builder3.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.AddContent(23, 
                                                                                                           DictionaryExtension.GetValueOrDefault(langDictionary, "Edit")
);
}
));
__builder3.CloseComponent();
}
     // In edit mode, Save and Discard are shown together; neither checks Perms. Which mode is
     // active depends only on IsEditing, so the inherited Edit, Save and Discard handlers must
     // change it for the buttons to swap.
     if(IsEditing)
			{
__builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(24);
__builder3.AddAttribute(25, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                    Save
));
__builder3.AddAttribute(26, "Color", 
                                   EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.White
);
__builder3.AddAttribute(27, "IconClass", "fa-solid fa-save");
__builder3.AddAttribute(28, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.AddContent(29, 
                                                                                                                                            DictionaryExtension.GetValueOrDefault(langDictionary, "Save")
);
}
));
__builder3.CloseComponent();
// This is literal whitespace between the two buttons, kept as markup so their spacing is the same
// as in the source layout.
__builder3.AddMarkupContent(30, "\n\t\t\t\t\t");
__builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(31);
__builder3.AddAttribute(32, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                    Discard
));
__builder3.AddAttribute(33, "IconClass", "fa-solid fa-times");
__builder3.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.AddContent(35, 
          DictionaryExtension.GetValueOrDefault(langDictionary, "Discard")
);
}
));
__builder3.CloseComponent();
}
}
));
__builder2.AddAttribute(36, "BottomRight", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
    // The Undo button requires the DELETE key in Perms and a payment that is not already marked
    // deleted. Once IsDeleted becomes true, the button disappears on the next render.
    if(!payment.IsDeleted && Perms.ContainsKey("DELETE"))
		{
__builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(37);
__builder3.AddAttribute(38, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                          Undo
));
__builder3.AddAttribute(39, "IconClass", "fa-solid fa-undo");
__builder3.AddAttribute(40, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.AddContent(41, 
                                                                                      DictionaryExtension.GetValueOrDefault(langDictionary, "Undo")
);
}
));
__builder3.CloseComponent();
}
}
));
__builder2.AddAttribute(42, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
// Submitted is always true here, so the card always shows the status message, which is the
// translated payment.StatusName.
__builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Cards.VoucherCard>(43);
__builder3.AddAttribute(44, "Submitted", 
                              true
);
__builder3.AddAttribute(45, "SubmissionStatusMessage", 
                                                                 DictionaryExtension.GetValueOrDefault(langDictionary,payment.StatusName)
);
// The header row shows the voucher code next to a transaction history widget and an attachment
// widget. Both are keyed by the same Id, and the attachments are also scoped by the payment's
// DocumentTypeId and the Accounts module code.
__builder3.AddAttribute(46, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.OpenElement(47, "div");
__builder4.AddAttribute(48, "class", "d-flex align-items-center gap-4");
__builder4.AddContent(49, 
    payment.VoucherCode
);
__builder4.AddContent(50, " ");
__builder4.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.TransactionHistory>(51);
__builder4.AddAttribute(52, "Id", 
          Id
);
__builder4.CloseComponent();
__builder4.AddContent(53, " ");
__builder4.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.AttachmentFile>(54);
__builder4.AddAttribute(55, "Id", 
															Id
);
__builder4.AddAttribute(56, "DocumentTypeId", 
																		  payment.DocumentTypeId
);
__builder4.AddAttribute(57, "ModuleCode", 
																																		 ViewModels.Modules.Accounts
);
__builder4.CloseComponent();
__builder4.CloseElement();
}
));
// The first table lists the partner, the description and, optionally, the cost centre. The partner
// row's label is looked up with the PartnerType value as the translation key, so the label follows
// whatever partner kind that value names.
__builder3.AddAttribute(58, "FirstTable", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.OpenElement(59, "tr");
__builder4.OpenElement(60, "td");
__builder4.AddContent(61, 
            langDictionary[PartnerType]
);
__builder4.CloseElement();
__builder4.AddMarkupContent(62, "\n\t\t\t\t\t\t\t");
__builder4.OpenElement(63, "td");
__builder4.AddContent(64, 
        payment.PartnerName
);
__builder4.CloseElement();
__builder4.CloseElement();
__builder4.AddMarkupContent(65, "\n\t\t\t\t\t\t");
__builder4.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(66);
__builder4.AddAttribute(67, "Label", 
                                    langDictionary["Description"]
);
__builder4.AddAttribute(68, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
        // When editing, the description becomes a text box bound two ways to
        // payment.VoucherDescription; otherwise it is printed as plain text. The same pattern is
        // used for ExternalCode in the third table.
        if(IsEditing)
			{
__builder5.OpenComponent<SfTextBox>(69);
__builder5.AddAttribute(70, "Value", 
                                payment.VoucherDescription
);
// ValueChanged writes each new text back into payment.VoucherDescription, and the callback is
// created against this component so it re-renders after the change. The edit therefore lives on
// the payment object until Save or Discard acts on it.
__builder5.AddAttribute(71, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => payment.VoucherDescription = __value, 
                                                                                payment.VoucherDescription
));
// ValueExpression points the text box at the bound property, so validation and field identity can
// refer to payment.VoucherDescription.
__builder5.AddAttribute(72, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => 
                                                                                                                                    payment.VoucherDescription
));
__builder5.CloseComponent();
}
else
			{
__builder5.AddContent(73, 
   payment.VoucherDescription
);
}
}
));
__builder4.CloseComponent();
      // EnableCostCenteres is nullable, and GetValueOrDefault treats null as false. The cost
      // centre row therefore appears only when the setting is explicitly true.
      if(settings.EnableCostCenteres.GetValueOrDefault())
		{
__builder4.OpenElement(74, "tr");
__builder4.OpenElement(75, "td");
__builder4.AddContent(76, 
            langDictionary["Cost Center"]
);
__builder4.CloseElement();
__builder4.AddMarkupContent(77, "\n\t\t\t\t\t\t\t\t");
__builder4.OpenElement(78, "td");
__builder4.AddContent(79, 
        payment.CostCentreName
);
__builder4.CloseElement();
__builder4.CloseElement();
		}
}
));
// The second table is display only: total amount, currency name and the fund account name. None of
// these switch to inputs in edit mode.
__builder3.AddAttribute(80, "SecondTable", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.OpenElement(81, "tr");
__builder4.OpenElement(82, "td");
__builder4.AddContent(83, 
            langDictionary["Amount"]
);
__builder4.CloseElement();
__builder4.AddMarkupContent(84, "\n\t\t\t\t\t\t\t");
__builder4.OpenElement(85, "td");
__builder4.AddContent(86, 
        payment.Total
);
__builder4.CloseElement();
__builder4.CloseElement();
__builder4.AddMarkupContent(87, "\n\t\t\t\t\t\t");
__builder4.OpenElement(88, "tr");
__builder4.OpenElement(89, "td");
__builder4.AddContent(90, 
            langDictionary["Currency"]
);
__builder4.CloseElement();
__builder4.AddMarkupContent(91, "\n\t\t\t\t\t\t\t");
__builder4.OpenElement(92, "td");
__builder4.AddContent(93, 
        payment.CurrencyName
);
__builder4.CloseElement();
__builder4.CloseElement();
__builder4.AddMarkupContent(94, "\n\t\t\t\t\t\t");
__builder4.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(95);
__builder4.AddAttribute(96, "Label", 
                                    DictionaryExtension.GetValueOrDefault(langDictionary, "Account")
);
__builder4.AddAttribute(97, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
__builder5.AddContent(98, 
             payment.FundAccName
);
}
));
__builder4.CloseComponent();
}
));
// The third table holds the editable external code and, when a payment type is set, the payment
// type choice.
__builder3.AddAttribute(99, "ThirdTable", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
__builder4.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(100);
__builder4.AddAttribute(101, "Label", 
                                    langDictionary["External Code"]
);
__builder4.AddAttribute(102, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
        // This works the same way as the description field: a bound text box while IsEditing is
        // true, plain text otherwise.
        if(IsEditing)
			{
__builder5.OpenComponent<SfTextBox>(103);
__builder5.AddAttribute(104, "Value", 
                                payment.ExternalCode
);
__builder5.AddAttribute(105, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => payment.ExternalCode = __value, 
                                                                                payment.ExternalCode
));
__builder5.AddAttribute(106, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => 
                                                                                                                                    payment.ExternalCode
));
__builder5.CloseComponent();
}
else
			{
__builder5.AddContent(107, 
   payment.ExternalCode
);
}
}
));
__builder4.CloseComponent();
		  // The payment type row appears only when PaymentTypeId has a value. A payment with no
		  // type therefore shows no radio buttons at all, rather than an empty choice.
		  if(payment.PaymentTypeId!=null)
		{
__builder4.OpenElement(108, "tr");
__builder4.OpenElement(109, "td");
__builder4.AddContent(110, 
            langDictionary["Payment Type"]
);
__builder4.CloseElement();
__builder4.AddMarkupContent(111, "\n\t\t\t\t\t\t\t\t");
__builder4.OpenElement(112, "td");
__builder4.OpenElement(113, "div");
__builder4.AddAttribute(114, "class", "d-flex gap-3");
// Both radio buttons are disabled, share the group name "payment" and are bound to the same
// PaymentTypeId. They act as a read-only indicator in which value "1" carries the Cheque label and
// value "2" the Transfer label. The matching button is the one shown as checked.
CreateSfRadioButton_0<System.Nullable<System.Byte>>(__builder4, 115, 116, 
                      true
, 117, 
                            langDictionary["Cheque"]
, 118, "payment", 119, "1", 120, 
                                                                                                                  payment.PaymentTypeId
);
__builder4.AddMarkupContent(121, "\n\t\t\t\t\t\t\t\t\t\t\t");
CreateSfRadioButton_1<System.Nullable<System.Byte>>(__builder4, 122, 123, 
                      true
, 124, 
                               langDictionary["Transfer"]
, 125, "payment", 126, "2", 127, 
                                                                                                                       payment.PaymentTypeId
);
__builder4.CloseElement();
__builder4.CloseElement();
__builder4.CloseElement();
		}
}
));
// Builds the tab strip: one entry for each name in tabs, then a fixed linked-vouchers tab. The
// entry whose name equals activeTab gets the active class.
__builder3.AddAttribute(128, "MenuItems", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
     foreach(var tab in tabs)
			{
__builder4.OpenElement(129, "div");
__builder4.AddAttribute(130, "class", 
                activeTab == tab ? "active" : ""
);
// Each foreach iteration has its own tab variable, so each click handler passes its own tab name
// to SetActiveTab, not the last one in the list.
__builder4.AddAttribute(131, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                          () => SetActiveTab(tab)
));
__builder4.AddContent(132, 
                     langDictionary[tab]
);
__builder4.CloseElement();
			}
// The linked-vouchers tab is added after the loop, so it is always the last entry, whatever tabs
// contains. Its label is looked up with GetValueOrDefault.
__builder4.OpenElement(133, "div");
__builder4.AddAttribute(134, "class", 
            activeTab == LinkedVouchersName ? "active" : ""
);
__builder4.AddAttribute(135, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                      () => SetActiveTab(LinkedVouchersName)
));
__builder4.AddContent(136, 
                 DictionaryExtension.GetValueOrDefault(langDictionary, LinkedVouchersName)
);
__builder4.CloseElement();
}
));
__builder3.AddAttribute(137, "Grid", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
     // The grid area depends on activeTab. The literal "Voucher Details" shows the voucher's
     // detail lines without cost centre columns; LinkedVouchersName shows linked bills; any other
     // tab name leaves the area empty.
     if(activeTab=="Voucher Details")
		{
__builder4.OpenComponent<EldeLin.Blazor.Shared.Components.VoucherDetailsGrid>(138);
__builder4.AddAttribute(139, "VoucherDetails", 
                                payment.VoucherDetails
);
__builder4.AddAttribute(140, "ShowCostCenters", 
																	 false
);
__builder4.AddAttribute(141, "LDictionary", 
																						langDictionary
);
__builder4.CloseComponent();
		}
		else if(activeTab==LinkedVouchersName)
		{
// AsyncOperation is given GetLinkedBills as its operation and is rendered each time this tab is
// drawn. The linked bills grid below waits for vouchers to be set.
__builder4.OpenComponent<EldeLin.Blazor.Shared.Components.AsyncOperation>(142);
__builder4.AddAttribute(143, "AsyncOpertaion", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                       GetLinkedBills
));
__builder4.CloseComponent();
			// While vouchers is still null, only the AsyncOperation is shown. Once it is assigned,
			// even an empty list, the grid appears.
			if(vouchers!=null)
			{
// Each row of this grid is one linked Voucher. Its columns show code, date, tax split, totals,
// amount paid, balance, foreign amount and status, each with a translated header.
__builder4.OpenComponent<SfGrid<Voucher>>(144);
__builder4.AddAttribute(145, "AllowResizing", true);
__builder4.AddAttribute(146, "DataSource", 
                                    vouchers
);
__builder4.AddAttribute(147, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
__builder5.OpenComponent<GridColumns>(148);
__builder5.AddAttribute(149, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
__builder6.OpenComponent<GridColumn>(150);
__builder6.AddAttribute(151, "Field", "VoucherCode");
__builder6.AddAttribute(152, "HeaderText", 
                                                    langDictionary["Bill No"]+"."
);
__builder6.CloseComponent();
__builder6.AddMarkupContent(153, "\n\t\t\t\t\t\t\t\t\t\t\t");
__builder6.OpenComponent<GridColumn>(154);
__builder6.AddAttribute(155, "Field", "VoucherDate");
__builder6.AddAttribute(156, "HeaderText", 
                                     langDictionary["Date"]
);
// The grid passes each row to the template as an object, so it is cast back to Voucher before its
// fields are read. The date is shown in short date form.
__builder6.AddAttribute(157, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder7) => {
                                                      var voucher = context as Voucher;
__builder7.OpenElement(158, "span");
__builder7.AddContent(159, 
                                                                                voucher.VoucherDate.ToShortDateString()
);
__builder7.CloseElement();
}
));
__builder6.CloseComponent();
__builder6.AddMarkupContent(160, "\n\t\t\t\t\t\t\t\t\t\t");
__builder6.OpenComponent<GridColumn>(161);
__builder6.AddAttribute(162, "Field", "TaxExcluded");
__builder6.AddAttribute(163, "HeaderText", 
                                       langDictionary["Tax Excluded"]
);
__builder6.AddAttribute(164, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder7) => {
                                                       var voucher = context as Voucher;
__builder7.OpenElement(165, "span");
__builder7.AddContent(166, 
                                                                            Math.Round(voucher.TaxExcluded, settings.DecimalPlaces)
);
__builder7.AddContent(167, " ");
__builder7.AddContent(168, 
                                                                                                                                                  settings.CurrencyName
);
__builder7.CloseElement();
}
));
__builder6.CloseComponent();
__builder6.AddMarkupContent(169, "\n\t\t\t\t\t\t\t\t\t\t");
__builder6.OpenComponent<GridColumn>(170);
__builder6.AddAttribute(171, "Field", "Tax");
__builder6.AddAttribute(172, "HeaderText", 
                               langDictionary["Tax"]
);
__builder6.AddAttribute(173, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder7) => {
                                                  var voucher = context as Voucher;
__builder7.OpenElement(174, "span");
__builder7.AddContent(175, 
                                                                           Math.Round(voucher.Tax, settings.DecimalPlaces)
);
__builder7.AddContent(176, " ");
__builder7.AddContent(177, 
                                                                                                                                      settings.CurrencyName
);
__builder7.CloseElement();
}
));
__builder6.CloseComponent();
__builder6.AddMarkupContent(178, "\n\t\t\t\t\t\t\t\t\t\t");
__builder6.OpenComponent<GridColumn>(179);
__builder6.AddAttribute(180, "Field", "Total");
__builder6.AddAttribute(181, "HeaderText", 
                                 langDictionary["Total"]
);
__builder6.AddAttribute(182, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder7) => {
                                                    var voucher = context as Voucher;
__builder7.OpenElement(183, "span");
__builder7.AddContent(184, 
                                                                             Math.Round(voucher.Total, settings.DecimalPlaces)
);
__builder7.AddContent(185, " ");
__builder7.AddContent(186, 
                                                                                                                                     settings.CurrencyName
);
__builder7.CloseElement();
}
));
__builder6.CloseComponent();
__builder6.AddMarkupContent(187, "\n\t\t\t\t\t\t\t\t\t\t");
__builder6.OpenComponent<GridColumn>(188);
__builder6.AddAttribute(189, "Field", "AmountPaid");
__builder6.AddAttribute(190, "HeaderText", 
                                     langDictionary["Paid"]
);
// Unlike the other money columns, AmountPaid and DecimalPlaces are cast explicitly to decimal and
// int before rounding.
__builder6.AddAttribute(191, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder7) => {
                                                       var voucher = context as Voucher;
__builder7.OpenElement(192, "span");
__builder7.AddContent(193, 
                                                                                  Math.Round((decimal)voucher.AmountPaid,(int)settings.DecimalPlaces)
);
__builder7.AddContent(194, " ");
__builder7.AddContent(195, 
                                                                                                                                                  settings.CurrencyName
);
__builder7.CloseElement();
}
));
__builder6.CloseComponent();
__builder6.AddMarkupContent(196, "\n\n\t\t\t\t\t\t\t\t\t\t");
__builder6.OpenComponent<GridColumn>(197);
__builder6.AddAttribute(198, "Field", "Balance");
__builder6.AddAttribute(199, "HeaderText", 
                               langDictionary["Balance"]
);
__builder6.AddAttribute(200, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder7) => {
                                                     var voucher = context as Voucher;
__builder7.OpenElement(201, "span");
__builder7.AddContent(202, 
                                                                              Math.Round(voucher.Balance,settings.DecimalPlaces)
);
__builder7.AddContent(203, " ");
__builder7.AddContent(204, 
                                                                                                                                    settings.CurrencyName
);
__builder7.CloseElement();
}
));
__builder6.CloseComponent();
__builder6.AddMarkupContent(205, "\n\t\t\t\t\t\t\t\t\t\t");
__builder6.OpenComponent<GridColumn>(206);
// The foreign amount column is shown only when the payment's currency differs from the main
// currency in settings. When the two are equal, the column is hidden.
__builder6.AddAttribute(207, "Visible", 
                                        (!(settings.MainCurrencyId == payment.CurrencyId))
);
__builder6.AddAttribute(208, "Field", "FxAmount");
__builder6.AddAttribute(209, "HeaderText", 
                                                                                              DictionaryExtension.GetValueOrDefault(langDictionary,"FxAmount")
);
__builder6.AddAttribute(210, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder7) => {
                                                              var voucher = context as Voucher;
__builder7.OpenElement(211, "span");
// This column uses the voucher's own DecimalPlaces and CurrencyName instead of the settings
// values. The foreign amount is therefore shown in the voucher's currency and precision.
__builder7.AddContent(212, 
                                                                                         Math.Round(voucher.FxAmount,voucher.DecimalPlaces)
);
__builder7.AddContent(213, " ");
__builder7.AddContent(214, 
                                                                                                                                           voucher.CurrencyName
);
__builder7.CloseElement();
}
));
__builder6.CloseComponent();
__builder6.AddMarkupContent(215, "\n\t\t\t\t\t\t\t\t\t\t");
__builder6.OpenComponent<GridColumn>(216);
__builder6.AddAttribute(217, "Field", "StatusName");
__builder6.AddAttribute(218, "HeaderText", 
                                    langDictionary["Status"]
);
// The status cell is a tag with a coloured background chosen by StatusId. Status 3 and status 4
// each have their own colour, and every other id shares a third colour. The text is the translated
// StatusName in each case.
__builder6.AddAttribute(219, "Template", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder7) => {
                                                         var voucher = context as Voucher;
      if(voucher.StatusId == 3)
			{
__builder7.OpenElement(220, "span");
__builder7.AddAttribute(221, "class", "tag");
__builder7.AddAttribute(222, "style", "background: #FFE18A; border-radius: 5px;");
__builder7.AddContent(223, 
                                                                                                        langDictionary[voucher.StatusName]
);
__builder7.CloseElement();
        }
				else if(voucher.StatusId == 4)
			{
__builder7.OpenElement(224, "span");
__builder7.AddAttribute(225, "class", "tag");
__builder7.AddAttribute(226, "style", "background-color:#67C8AB; border-radius: 5px;");
__builder7.AddContent(227, 
                                                                                                              langDictionary[voucher.StatusName]
);
__builder7.CloseElement();
        }
				else
			{
// This is the fallback for any status id other than 3 or 4, including new ids added later.
__builder7.OpenElement(228, "span");
__builder7.AddAttribute(229, "class", "tag");
__builder7.AddAttribute(230, "style", "background-color:#FB8792; border-radius:5px;");
__builder7.AddContent(231, 
                                                                                          langDictionary[voucher.StatusName]
);
__builder7.CloseElement();
		}
}
));
__builder6.CloseComponent();
}
));
__builder5.CloseComponent();
}
));
__builder4.CloseComponent();
			}
		}
}
));
__builder3.CloseComponent();
}
));
__builder2.CloseComponent();
	}
}
));
__builder.CloseComponent();
// Emitted after the Perm component closes, so the whitespace and the style block below render even
// when Render is false.
__builder.AddMarkupContent(232, "\n\n");
// Defines the tag class used by the status cells. It centres the text in a box sized to its
// content, with a little vertical and more horizontal padding.
__builder.AddMarkupContent(233, "<style>\n\n\t.tag {\n\t\tdisplay: flex;\n\t\talign-items: center;\n\t\tjustify-content: center;\n\t\twidth: fit-content;\n\t\tpadding: 0.1rem 1rem;\n\t}\n\n</style>");
		}
	}
}
