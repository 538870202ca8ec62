/*
 * Draws the details screen for a POS stock transaction by building the render tree by hand on top
 * of PosDetailsBase, which supplies Header, the flags and the handlers used here. BuildRenderTree
 * wraps everything in Utilities.Perm. Perm hands back a permission dictionary, which is stored in
 * Perms before TransactionDetailsLayout is drawn. The same method adds a hidden statements dialog,
 * a TransactionDetailsModal and a style block. The layout is filled through named RenderFragment
 * slots, one private Render method per slot, each using its own block of sequence numbers. Almost
 * every input is disabled, but several grid cell templates write computed discount, tax,
 * line-number and header-tax values back onto the GrnDetail rows while they render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System.Net.Http.Json;
using Microsoft.Extensions.Logging;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor;
using EldeLin.Blazor.Shared.ViewModels;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.Components;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Cards = EldeLin.Blazor.Shared.Components.Cards;
using Utilities = EldeLin.Blazor.Shared.Components.Utilities;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
	/// <summary>
	/// Markup-free component class; all UI comes from BuildRenderTree and the fragment methods
	/// below, and all data and actions come from PosDetailsBase.
	/// </summary>
	public class PosDetails : PosDetailsBase
	{
		/// <summary>
		/// Emits the permission wrapper first, then the dialog, the modal and the styles. Sequence
		/// numbers are compile-time constants that Blazor's diff uses to match frames between
		/// renders, so they must not be computed or reordered.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Utilities.Perm>(0);
			builder.AddAttribute(1, "ScreenCode", ScreenCode);
			// Perm invokes this fragment with its permission dictionary; the outer lambda receives
			// the dictionary and the inner one receives the builder for the child content.
			builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(permissions => content =>
			{
				// Perms is assigned before the layout is built, so it holds the current dictionary
				// whenever the layout fragments render; nothing is drawn inside Perm until
				// RenderPage is true.
				Perms = permissions;
				if (RenderPage)
				{
					RenderLayout(content);
				}
			}));
			builder.CloseComponent();
			// The numbering jumps from 2 to 514 because 3 through 513 are taken by the fragment
			// methods, which keeps every constant in the file distinct.
			builder.AddMarkupContent(514, " ");

			// Dialog for the POS statements table. It starts with Visible false and is reached
			// through the StatementDialog reference captured below; the header's Pos Statements
			// button calls OpenPosStatementDialog.
			builder.OpenComponent<SfDialog>(515);
			builder.AddAttribute(516, "ID", "StatementsDialog");
			builder.AddAttribute(517, "AllowDragging", true);
			builder.AddAttribute(518, "IsModal", true);
			builder.AddAttribute(519, "ShowCloseIcon", true);
			builder.AddAttribute(520, "Visible", false);
			// The width is passed as the string "200", not as a number.
			builder.AddAttribute(521, "Width", "200");
			builder.AddAttribute(522, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenComponent<DialogTemplates>(523);
				content.AddAttribute(524, "Header", (RenderFragment)(inner => inner.AddContent(525, TranslateTxt("Pos Statements"))));
				// RenderStatementsContent reads Header.PosStatements each time the dialog content
				// renders, so the table reflects the header as it is at that moment.
				content.AddAttribute(526, "Content", new RenderFragment(RenderStatementsContent));
				content.CloseComponent();
			}));
			// The captured SfDialog instance is stored in StatementDialog once the component has
			// rendered; before the first render the field is not set by this code.
			builder.AddComponentReferenceCapture(544, value => StatementDialog = (SfDialog)value);
			builder.CloseComponent();
			builder.AddMarkupContent(545, " ");

			// The modal has no parameters here; it is only rendered so that its instance can be
			// captured into TransactionDetailsModal.
			builder.OpenComponent<TransactionDetailsModal>(546);
			builder.AddComponentReferenceCapture(547, value => this.TransactionDetailsModal = (TransactionDetailsModal)value);
			builder.CloseComponent();
			builder.AddMarkupContent(548, " ");

			// The rules style the table built by RenderStatementsContent (class statements-table)
			// and strip the content padding of the dialog whose ID is StatementsDialog. The
			// selectors must stay in step with the ID and class names set above and below.
			builder.AddMarkupContent(549, "<style>\n\t.statements-table {\n\t\tborder-collapse: collapse;\n\t\tborder-spacing: 0;\n\t\twidth: 100%;\n\t}\n\n\t\t.statements-table tr td:first-child {\n\t\t\tbackground-color: rgb(66 140 215 / 15%);\n\t\t\tpadding: 10px;\n\t\t\ttext-align: left;\n\t\t}\n\n\t\t.statements-table tbody td {\n\t\t\tborder: solid 1px #dde6f7;\n\t\t\tpadding: 10px;\n\t\t}\n\n\t#StatementsDialog.e-dialog .e-dlg-content {\n\t\tpadding: 0px;\n\t}\n</style>");
		}

		/// <summary>
		/// Passes the document identity and eight fragment slots to TransactionDetailsLayout. Each
		/// slot's sequence number is the first number of the range its method uses, for example 7
		/// for RenderLeftButtons, which then uses 8 to 17.
		/// </summary>
		private void RenderLayout(RenderTreeBuilder builder)
		{
			builder.OpenComponent<TransactionDetailsLayout>(3);
			builder.AddAttribute(4, "DocumentTypeId", DocumentTypeId);
			builder.AddAttribute(5, "BaseRoute", BaseRoute);
			// Header is dereferenced directly here and in every fragment, so it must be loaded
			// before RenderPage becomes true.
			builder.AddAttribute(6, "RefNo", Header.ReferenceNumber);
			builder.AddAttribute(7, "LeftButtons", new RenderFragment(RenderLeftButtons));
			builder.AddAttribute(18, "RightButtons", new RenderFragment(RenderRightButtons));
			builder.AddAttribute(43, "HeaderLeft", new RenderFragment(RenderHeaderLeft));
			builder.AddAttribute(49, "HeaderRight", new RenderFragment(RenderHeaderRight));
			builder.AddAttribute(57, "HeaderInfo", new RenderFragment(RenderHeaderInfo));
			builder.AddAttribute(160, "GridDiv", new RenderFragment(RenderGridDiv));
			builder.AddAttribute(433, "FooterTableItems", new RenderFragment(RenderFooterTableItems));
			builder.AddAttribute(488, "FooterItems", new RenderFragment(RenderFooterItems));
			builder.CloseComponent();
		}

		/// <summary>
		/// Save and Discard Changes appear only while IsChangesHappend is true; when nothing is
		/// pending this slot renders empty.
		/// </summary>
		private void RenderLeftButtons(RenderTreeBuilder builder)
		{
			if (IsChangesHappend)
			{
				builder.OpenComponent<MdButton>(8);
				// Save goes through a lambda around SaveBatchHandler, while Discard is bound as a
				// method group.
				builder.AddAttribute(9, "OnClick", EventCallback.Factory.Create(this, () => SaveBatchHandler()));
				builder.AddAttribute(10, "IconClass", "fas fa-save");
				builder.AddAttribute(11, "ChildContent", (RenderFragment)(content => content.AddContent(12, TranslateTxt("Save"))));
				builder.CloseComponent();

				builder.OpenComponent<MdButton>(13);
				builder.AddAttribute(14, "OnClick", EventCallback.Factory.Create(this, Discard));
				builder.AddAttribute(15, "IconClass", "fa-solid fa-arrow-rotate-left");
				builder.AddAttribute(16, "ChildContent", (RenderFragment)(content => content.AddContent(17, TranslateTxt("Discard Changes"))));
				builder.CloseComponent();
			}
		}

		/// <summary>
		/// Right-hand actions. UnPost and Create POS Adjustment depend only on their own checks,
		/// while Post, Create Voucher and Print sit behind the CallerId and AllowInventoryPosting
		/// test below.
		/// </summary>
		private void RenderRightButtons(RenderTreeBuilder builder)
		{
			// CheckShowUnPost in the base class decides visibility. FullScreen loading keeps the
			// page blocked while UnPost runs.
			if (CheckShowUnPost())
			{
				builder.OpenComponent<MdButton>(19);
				builder.AddAttribute(20, "LoadingType", MdButton.LoadingTypes.FullScreen);
				builder.AddAttribute(21, "OnClick", EventCallback.Factory.Create(this, UnPost));
				builder.AddAttribute(22, "IconClass", "fa-solid fa-arrow-rotate-left");
				builder.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddContent(24, TranslateTxt("UnPost"))));
				builder.CloseComponent();
			}

			// Create POS Adjustment shows only for an approved document that has no adjustment
			// yet. Once POSAdjustment is set, this button disappears and RenderFooterItems shows
			// the adjustment instead.
			if (IsApproved && POSAdjustment == null)
			{
				builder.OpenComponent<MdButton>(25);
				builder.AddAttribute(26, "LoadingType", MdButton.LoadingTypes.FullScreen);
				builder.AddAttribute(27, "OnClick", EventCallback.Factory.Create(this, CreatePOSAdjustment));
				builder.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddContent(29, TranslateTxt("Create POS Adjustment"))));
				builder.CloseComponent();
			}

			// Posting actions show for CallerId 1 when inventory posting is allowed, or for
			// CallerId 2 when it is not. Any other combination, such as CallerId 1 with posting
			// disallowed or any other CallerId, hides Post, Create Voucher and Print together.
			if ((AllowInventoryPosting && CallerId == 1) || (!AllowInventoryPosting && CallerId == 2))
			{
				// Post needs a document that is saved (not new), not yet approved and has no
				// unsaved changes, so pending edits must be saved or discarded before the button
				// appears.
				if (!IsApproved && !isNew && !IsChangesHappend)
				{
					builder.OpenComponent<MdButton>(30);
					builder.AddAttribute(31, "OnClick", EventCallback.Factory.Create(this, Post));
					builder.AddAttribute(32, "IconClass", "fa-solid fa-check");
					builder.AddAttribute(33, "ChildContent", (RenderFragment)(content => content.AddContent(34, TranslateTxt("POST"))));
					builder.CloseComponent();
				}

				// CheckShowCreateVoucher in the base class decides visibility; the button calls
				// CreateBill.
				if (CheckShowCreateVoucher())
				{
					builder.OpenComponent<MdButton>(35);
					builder.AddAttribute(36, "OnClick", EventCallback.Factory.Create(this, CreateBill));
					builder.AddAttribute(37, "IconClass", "fa-solid fa-check");
					builder.AddAttribute(38, "ChildContent", (RenderFragment)(content => content.AddContent(39, TranslateTxt("Create Voucher"))));
					builder.CloseComponent();
				}

				// The print report loads the header from a URL built from POId, not from
				// Header.Id, and uses DocumentTypeId as the report id.
				builder.OpenComponent<PrintReport>(40);
				builder.AddAttribute(41, "URL", $"api/Grn/Header/{POId}");
				builder.AddAttribute(42, "ReportId", DocumentTypeId);
				builder.CloseComponent();
			}
		}

		/// <summary>
		/// A saved document shows its reference number and an audit-history control queried by
		/// Header.Id; a new one shows only the translated word Draft.
		/// </summary>
		private void RenderHeaderLeft(RenderTreeBuilder builder)
		{
			if (!isNew)
			{
				builder.AddContent(44, Header.ReferenceNumber);
				builder.OpenComponent<TransactionHistory>(45);
				builder.AddAttribute(46, "Route", $"api/Grn/getStockHeaderAudits?stockHeaderId={Header.Id}");
				builder.CloseComponent();
			}
			else
			{
				builder.OpenElement(47, "span");
				builder.AddContent(48, TranslateTxt("Draft"));
				builder.CloseElement();
			}
		}

		/// <summary>
		/// Floating status badge for the document. A null status name becomes an empty string
		/// before translation, so TranslateTxt never receives null from this line.
		/// </summary>
		private void RenderHeaderRight(RenderTreeBuilder builder)
		{
			builder.OpenElement(50, "div");
			builder.AddAttribute(51, "class", "users-manage");
			builder.AddAttribute(52, "style", "float: right");
			builder.OpenComponent<Utilities.Status>(53);
			builder.AddAttribute(54, "ModuleCode", "INV");
			builder.AddAttribute(55, "StatusId", Header.DocumentStatusId);
			builder.AddAttribute(56, "StatusName", TranslateTxt(Header.DocumnetStatusName ?? ""));
			builder.CloseComponent();
			builder.CloseElement();
		}

		private void RenderHeaderInfo(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Cards.GridItem>(58);
			builder.AddAttribute(59, "Name", TranslateTxt("Target Location"));
			builder.AddAttribute(60, "ChildContent", (RenderFragment)(content =>
			{
				// The location list is bound to Header.TargetLocationId and shows the locations in
				// UserLocations. It is disabled, so the ValueChanged callback cannot be triggered
				// from the page.
				content.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(61);
				content.AddAttribute(62, "Enabled", false);
				content.AddAttribute(63, "DataSource", UserLocations);
				content.AddAttribute(64, "Value", Header.TargetLocationId);
				content.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<short>(this, value => Header.TargetLocationId = value));
				content.AddAttribute(66, "ValueExpression", (Expression<Func<short>>)(() => Header.TargetLocationId));
				content.AddAttribute(67, "ChildContent", (RenderFragment)(inner =>
				{
					// Maps the dropdown onto UserLocationAccessView: LocationName is the text
					// shown and LocationId is the short value matched against TargetLocationId.
					inner.OpenComponent<DropDownListFieldSettings>(68);
					inner.AddAttribute(69, "Text", "LocationName");
					inner.AddAttribute(70, "Value", "LocationId");
					inner.CloseComponent();
				}));
				content.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(71, " ");

			builder.OpenComponent<Cards.GridItem>(72);
			builder.AddAttribute(73, "Name", TranslateTxt("Tax"));
			builder.AddAttribute(74, "ChildContent", (RenderFragment)(content =>
			{
				// The three radios share the group name TaxTypeId and compare their string Value
				// with Header.TaxType. 1 is Inclusive, 2 Exclusive and 3 None; the same mapping
				// appears in the Price header switch and in the services tab default of 3.
				content.OpenComponent<SfRadioButton<byte?>>(75);
				content.AddAttribute(76, "Disabled", true);
				content.AddAttribute(77, "Name", "TaxTypeId");
				content.AddAttribute(78, "Value", "1");
				content.AddAttribute(79, "Label", TranslateTxt("Inclusive"));
				content.AddAttribute(80, "Checked", Header.TaxType);
				content.AddAttribute(81, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => Header.TaxType = value));
				content.AddAttribute(82, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.TaxType));
				content.CloseComponent();
				content.AddMarkupContent(83, " ");

				content.OpenComponent<SfRadioButton<byte?>>(84);
				content.AddAttribute(85, "Disabled", true);
				content.AddAttribute(86, "Name", "TaxTypeId");
				content.AddAttribute(87, "Value", "2");
				content.AddAttribute(88, "Label", TranslateTxt("Exclusive"));
				content.AddAttribute(89, "Checked", Header.TaxType);
				content.AddAttribute(90, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => Header.TaxType = value));
				content.AddAttribute(91, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.TaxType));
				content.CloseComponent();
				content.AddMarkupContent(92, " ");

				content.OpenComponent<SfRadioButton<byte?>>(93);
				content.AddAttribute(94, "Disabled", true);
				content.AddAttribute(95, "Name", "TaxTypeId");
				content.AddAttribute(96, "Value", "3");
				content.AddAttribute(97, "Label", TranslateTxt("None"));
				content.AddAttribute(98, "Checked", Header.TaxType);
				content.AddAttribute(99, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, value => Header.TaxType = value));
				content.AddAttribute(100, "CheckedExpression", (Expression<Func<byte?>>)(() => Header.TaxType));
				content.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(101, " ");

			builder.OpenComponent<Cards.GridItem>(102);
			builder.AddAttribute(103, "Name", TranslateTxt("Discount Type"));
			builder.AddAttribute(104, "ChildContent", (RenderFragment)(content =>
			{
				// The radio with Value "false" marks By Item and the one with "true" marks By
				// Invoice, both compared against the nullable Header.IsDiscountByInvoice.
				content.OpenComponent<SfRadioButton<bool?>>(105);
				content.AddAttribute(106, "Disabled", true);
				content.AddAttribute(107, "Name", "DiscountType");
				content.AddAttribute(108, "Value", "false");
				content.AddAttribute(109, "Label", TranslateTxt("By Item"));
				content.AddAttribute(110, "Checked", Header.IsDiscountByInvoice);
				content.AddAttribute(111, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => Header.IsDiscountByInvoice = value));
				content.AddAttribute(112, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.IsDiscountByInvoice));
				content.CloseComponent();
				content.AddMarkupContent(113, " ");

				content.OpenComponent<SfRadioButton<bool?>>(114);
				content.AddAttribute(115, "Disabled", true);
				content.AddAttribute(116, "Name", "DiscountType");
				content.AddAttribute(117, "Value", "true");
				content.AddAttribute(118, "Label", TranslateTxt("By Invoice"));
				content.AddAttribute(119, "Checked", Header.IsDiscountByInvoice);
				content.AddAttribute(120, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => Header.IsDiscountByInvoice = value));
				content.AddAttribute(121, "CheckedExpression", (Expression<Func<bool?>>)(() => Header.IsDiscountByInvoice));
				content.CloseComponent();

				// The invoice-wide percent box appears only when IsDiscountByInvoice is exactly
				// true; a null value hides it just as false does. It is limited to 0–100 in steps
				// of 5 and is disabled.
				if (Header.IsDiscountByInvoice == true)
				{
					content.OpenComponent<SfNumericTextBox<double?>>(122);
					content.AddAttribute(123, "Enabled", false);
					content.AddAttribute(124, "Min", (double?)0);
					content.AddAttribute(125, "Max", (double?)100);
					content.AddAttribute(126, "Step", (double?)5);
					content.AddAttribute(127, "Width", "60px");
					content.AddAttribute(128, "Value", Header.DiscountPercent);
					content.AddAttribute(129, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Header.DiscountPercent = value));
					content.AddAttribute(130, "ValueExpression", (Expression<Func<double?>>)(() => Header.DiscountPercent));
					content.CloseComponent();
				}
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(131, " ");

			builder.OpenComponent<Cards.GridItem>(132);
			builder.AddAttribute(133, "ChildContent", (RenderFragment)(content =>
			{
				// Opens the statements dialog declared in BuildRenderTree; the table it shows
				// comes from Header.PosStatements.
				content.OpenComponent<MdButton>(134);
				content.AddAttribute(135, "OnClick", EventCallback.Factory.Create(this, OpenPosStatementDialog));
				content.AddAttribute(136, "ChildContent", (RenderFragment)(inner => inner.AddContent(137, TranslateTxt("Pos Statements"))));
				content.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(138, " ");

			builder.OpenComponent<Cards.GridItem>(139);
			builder.AddAttribute(140, "Name", TranslateTxt("Date"));
			builder.AddAttribute(141, "ChildContent", (RenderFragment)(content =>
			{
				// The date picker is disabled and capped at today. It binds through ValueChanged
				// only, without a ValueExpression.
				content.OpenComponent<InvDatePicker<DateTime?>>(142);
				content.AddAttribute(143, "Enabled", false);
				content.AddAttribute(144, "Max", DateTime.Today);
				content.AddAttribute(145, "Value", Header.DocumentDate);
				content.AddAttribute(146, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Header.DocumentDate = value));
				content.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(147, " ");

			builder.OpenComponent<Cards.GridItem>(148);
			builder.AddAttribute(149, "SpanAll", true);
			builder.AddAttribute(150, "Name", TranslateTxt("Description"));
			builder.AddAttribute(151, "ChildContent", (RenderFragment)(content =>
			{
				// Description is the only field still editable, and only while the document is not
				// approved. Besides the two-way binding to Header.Remarks, each change also calls
				// ChangeInPOTerms.
				content.OpenComponent<SfTextBox>(152);
				content.AddAttribute(153, "Multiline", true);
				content.AddAttribute(154, "ID", "Remarks");
				content.AddAttribute(155, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeInPOTerms));
				content.AddAttribute(156, "Enabled", !IsApproved);
				content.AddAttribute(157, "Value", Header.Remarks);
				content.AddAttribute(158, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Header.Remarks = value));
				content.AddAttribute(159, "ValueExpression", (Expression<Func<string>>)(() => Header.Remarks));
				content.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Two tabs, Products and Services, with the switch animations turned off in both
		/// directions.
		/// </summary>
		private void RenderGridDiv(RenderTreeBuilder builder)
		{
			builder.OpenComponent<SfTab>(161);
			builder.AddAttribute(162, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenComponent<TabAnimationSettings>(163);
				content.AddAttribute(164, "ChildContent", (RenderFragment)(inner =>
				{
					inner.OpenComponent<TabAnimationPrevious>(165);
					inner.AddAttribute(166, "Effect", AnimationEffect.None);
					inner.CloseComponent();
					inner.AddMarkupContent(167, " ");
					inner.OpenComponent<TabAnimationNext>(168);
					inner.AddAttribute(169, "Effect", AnimationEffect.None);
					inner.CloseComponent();
				}));
				content.CloseComponent();
				content.AddMarkupContent(170, " ");

				content.OpenComponent<TabItems>(171);
				content.AddAttribute(172, "ChildContent", (RenderFragment)(items =>
				{
					items.OpenComponent<TabItem>(173);
					items.AddAttribute(174, "ChildContent", (RenderFragment)(tab =>
					{
						tab.OpenComponent<TabHeader>(175);
						tab.AddAttribute(176, "Text", TranslateTxt("Products"));
						tab.CloseComponent();
					}));
					// The Products content comes from RenderProductsTab, which uses sequence
					// numbers 178 to 416; that is why the next frame here is 417.
					items.AddAttribute(177, "ContentTemplate", new RenderFragment(RenderProductsTab));
					items.CloseComponent();
					items.AddMarkupContent(417, " ");

					items.OpenComponent<TabItem>(418);
					items.AddAttribute(419, "ChildContent", (RenderFragment)(tab =>
					{
						tab.OpenComponent<TabHeader>(420);
						tab.AddAttribute(421, "Text", TranslateTxt("Services"));
						tab.CloseComponent();
					}));
					items.AddAttribute(422, "ContentTemplate", (RenderFragment)(tab =>
					{
						// The services grid is read-only here: both edit flags are off and
						// IsPurchase is false. A null TaxType is passed as 3 (None), and a null
						// IsDiscountByInvoice is passed as false.
						tab.OpenComponent<StockServiceDetailsComponent>(423);
						tab.AddAttribute(424, "NumberFormatString", NumberFormatString);
						tab.AddAttribute(425, "TaxType", Header.TaxType.GetValueOrDefault(3));
						tab.AddAttribute(426, "IsPurchase", false);
						tab.AddAttribute(427, "EnableDetailsEdit", false);
						tab.AddAttribute(428, "EnableHeaderEdit", false);
						tab.AddAttribute(429, "StockServiceDetails", Header.StockServiceDetails);
						tab.AddAttribute(430, "PODictionary", PODictionary);
						tab.AddAttribute(431, "Header", Header);
						tab.AddAttribute(432, "IsDiscountByInvoice", Header.IsDiscountByInvoice.GetValueOrDefault());
						tab.CloseComponent();
					}));
					items.CloseComponent();
				}));
				content.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Builds the actions tooltip with its Excel export, then the read-only product grid whose
		/// instance is captured into GridComp.
		/// </summary>
		private void RenderProductsTab(RenderTreeBuilder builder)
		{
			builder.OpenComponent<SfTooltip>(178);
			builder.AddAttribute(179, "ID", "Tooltip");
			// The tooltip's selector is "#" plus TranslateTxt("Actions"), the same translated
			// string passed to the grid as Actions below, so the two always match within a
			// language.
			builder.AddAttribute(180, "Target", "#" + TranslateTxt("Actions"));
			builder.AddAttribute(181, "OpensOn", "Click");
			builder.AddAttribute(182, "Position", Syncfusion.Blazor.Popups.Position.TopLeft);
			builder.AddAttribute(183, "ContentTemplate", (RenderFragment)(content =>
			{
				content.OpenElement(184, "div");
				content.OpenElement(185, "div");
				content.AddAttribute(186, "class", "d-flex flex-row-reverse");
				content.OpenComponent<MdButton>(187);
				content.AddAttribute(188, "CssClass", "e-small actionbtnclose");
				content.AddAttribute(189, "IconClass", "fa-solid fa-times");
				content.AddAttribute(190, "FontSize", 1.5);
				// The Close button inside the tooltip calls CloseActionSplit. The tooltip instance
				// is reachable through ActionTooltip, captured below.
				content.AddAttribute(191, "OnClick", EventCallback.Factory.Create(this, CloseActionSplit));
				content.AddAttribute(192, "ChildContent", (RenderFragment)(inner => inner.AddContent(193, TranslateTxt("Close"))));
				content.CloseComponent();
				content.CloseElement();
				content.AddMarkupContent(194, " ");

				content.OpenElement(195, "div");
				content.AddAttribute(196, "class", "row m-3 d-flex justify-content-center");
				// The export receives the grid via the GetActiveGrid delegate and a server export
				// URL built from Header.Id; the file name is the translated "POS Inventory".
				content.OpenComponent<Utilities.ExcelExport<GrnDetail>>(197);
				content.AddAttribute(198, "GetGrid", GetActiveGrid);
				content.AddAttribute(199, "URL", $"api/Grn/V2/HeaderExport/{Header.Id}");
				content.AddAttribute(200, "FileName", TranslateTxt("POS Inventory"));
				content.CloseComponent();
				content.CloseElement();
				content.CloseElement();
			}));
			builder.AddComponentReferenceCapture(201, value => ActionTooltip = (SfTooltip)value);
			builder.CloseComponent();
			builder.AddMarkupContent(202, " ");

			// Grid over Header.StockDetails. The captured instance in GridComp is used by the
			// context-menu handler below.
			builder.OpenComponent<DetailsGrid<GrnDetail>>(203);
			builder.AddAttribute(204, "DataSource", Header.StockDetails);
			builder.AddAttribute(205, "ScreenCode", ScreenCode);
			builder.AddAttribute(206, "DocumentTypeId", DocumentTypeId);
			builder.AddAttribute(207, "Actions", TranslateTxt("Actions"));
			builder.AddAttribute(208, "ChildContent", (RenderFragment)(content =>
			{
				// Adding, editing, deleting and double-click editing are all off, so the batch
				// mode and row settings here never take effect from the UI.
				content.OpenComponent<GridEditSettings>(209);
				content.AddAttribute(210, "AllowEditing", false);
				content.AddAttribute(211, "AllowDeleting", false);
				content.AddAttribute(212, "AllowAdding", false);
				content.AddAttribute(213, "AllowEditOnDblClick", false);
				content.AddAttribute(214, "NewRowPosition", Syncfusion.Blazor.Grids.NewRowPosition.Bottom);
				content.AddAttribute(215, "ShowConfirmDialog", false);
				content.AddAttribute(216, "AllowNextRowEdit", true);
				content.AddAttribute(217, "Mode", Syncfusion.Blazor.Grids.EditMode.Batch);
				content.CloseComponent();
				content.AddMarkupContent(218, " ");

				content.OpenComponent<GridEvents<GrnDetail>>(219);
				content.AddAttribute(220, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
				content.AddAttribute(221, "Created", EventCallback.Factory.Create<object>(this, ClearFiltering));
				// Context-menu clicks are forwarded to GridComp. GridComp is set by the capture
				// after the grid renders, which happens before any menu can be opened.
				content.AddAttribute(222, "ContextMenuItemClicked", EventCallback.Factory.Create<ContextMenuClickEventArgs<GrnDetail>>(this, e => GridComp.OnContextMenuClick(e)));
				content.CloseComponent();
				content.AddMarkupContent(223, " ");

				content.OpenComponent<GridColumns>(224);
				content.AddAttribute(225, "ChildContent", new RenderFragment(RenderProductColumns));
				content.CloseComponent();
			}));
			builder.AddComponentReferenceCapture(416, value => GridComp = (DetailsGrid<GrnDetail>)value);
			builder.CloseComponent();
		}

		/// <summary>
		/// Column set for the product rows. TempKey is the grid's hidden primary key, so rows are
		/// identified by TempKey rather than by the database Id.
		/// </summary>
		private void RenderProductColumns(RenderTreeBuilder builder)
		{
			builder.OpenComponent<GridColumn>(226);
			builder.AddAttribute(227, "Field", "TempKey");
			builder.AddAttribute(228, "IsPrimaryKey", true);
			builder.AddAttribute(229, "Visible", false);
			builder.AddAttribute(230, "ShowInColumnChooser", false);
			builder.CloseComponent();

			builder.OpenComponent<GridColumn>(231);
			builder.AddAttribute(232, "Field", "Id");
			builder.AddAttribute(233, "AllowEditing", false);
			builder.AddAttribute(234, "Visible", false);
			builder.AddAttribute(235, "ShowInColumnChooser", false);
			builder.AddAttribute(236, "MinWidth", "20");
			builder.CloseComponent();

			// Unbound checkbox column used for row selection.
			builder.OpenComponent<GridColumn>(237);
			builder.AddAttribute(238, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
			builder.AddAttribute(239, "Width", "50");
			builder.CloseComponent();
			builder.AddMarkupContent(240, " ");

			builder.OpenComponent<GridColumn>(241);
			builder.AddAttribute(242, "HeaderText", "#");
			builder.AddAttribute(243, "Field", "LineNumber");
			builder.AddAttribute(244, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Left);
			builder.AddAttribute(245, "AutoFit", true);
			builder.AddAttribute(246, "AllowEditing", false);
			builder.AddAttribute(247, "Width", "55");
			builder.AddAttribute(248, "MinWidth", "55");
			// Each render of this cell waits on GetRowCounterPaging(TempKey).Result, writes the
			// number back into the row's LineNumber and shows it. A warning icon is added when the
			// row's product is disabled.
			builder.AddAttribute(249, "Template", (RenderFragment<object>)(context => cell =>
			{
				// A context that is not a GrnDetail falls back to a throwaway new GrnDetail, so
				// the template still renders, but nothing is written to a real row.
				var detail = context as GrnDetail ?? new GrnDetail();
				detail.LineNumber = GetRowCounterPaging(detail.TempKey).Result;
				bool inactive = detail.Products?.Disabled ?? false;
				cell.OpenElement(250, "span");
				cell.AddContent(251, detail.LineNumber);
				cell.CloseElement();
				cell.AddMarkupContent(252, " ");
				cell.OpenComponent<WarningToolTip>(253);
				cell.AddAttribute(254, "Visible", inactive);
				cell.AddAttribute(255, "ToolTip", TranslateTxt("This product is inactive"));
				cell.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(256, " ");

			// Hidden column whose template renders no markup. It exists only to copy
			// Header.TaxType into HeaderTaxType on each row it renders.
			builder.OpenComponent<GridColumn>(257);
			builder.AddAttribute(258, "Visible", false);
			builder.AddAttribute(259, "ShowInColumnChooser", false);
			builder.AddAttribute(260, "Template", (RenderFragment<object>)(context => cell =>
			{
				(context as GrnDetail ?? new GrnDetail()).HeaderTaxType = Header.TaxType;
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(261, " ");

			builder.OpenComponent<GridColumn>(262);
			builder.AddAttribute(263, "HeaderText", TranslateTxt("Product Code"));
			builder.AddAttribute(264, "Field", "ProductCode");
			builder.AddAttribute(265, "AllowEditing", false);
			builder.AddAttribute(266, "AutoFit", true);
			builder.AddAttribute(267, "MinWidth", "150");
			builder.AddAttribute(268, "AllowSorting", false);
			builder.CloseComponent();
			builder.AddMarkupContent(269, " ");

			builder.OpenComponent<GridColumn>(270);
			builder.AddAttribute(271, "HeaderText", TranslateTxt("Product Name"));
			builder.AddAttribute(272, "Field", "ProductName");
			builder.AddAttribute(273, "AllowEditing", false);
			builder.AddAttribute(274, "AutoFit", true);
			builder.AddAttribute(275, "MinWidth", "200");
			builder.CloseComponent();
			builder.AddMarkupContent(276, " ");

			// Category uses MdGridColumn with a CategoryColumn cell. It is hidden by default but
			// can be turned on from the column chooser.
			builder.OpenComponent<MdGridColumn>(277);
			builder.AddAttribute(278, "HeaderText", TranslateTxt("Category"));
			builder.AddAttribute(279, "Field", "CategoryName");
			builder.AddAttribute(280, "AllowEditing", false);
			builder.AddAttribute(281, "ShowInColumnChooser", true);
			builder.AddAttribute(282, "AutoFit", true);
			builder.AddAttribute(283, "Visible", false);
			builder.AddAttribute(284, "MinWidth", "200");
			builder.AddAttribute(285, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				cell.OpenComponent<CategoryColumn>(286);
				cell.AddAttribute(287, "Context", detail);
				cell.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(288, " ");

			builder.OpenComponent<GridColumn>(289);
			builder.AddAttribute(290, "HeaderText", TranslateTxt("Packing"));
			builder.AddAttribute(291, "Field", "UnitOfMeasuresId");
			builder.AddAttribute(292, "AutoFit", true);
			builder.AddAttribute(293, "AllowEditing", false);
			builder.AddAttribute(294, "AllowSorting", false);
			builder.AddAttribute(295, "MinWidth", "130");
			builder.AddAttribute(296, "Width", "130");
			// The packing selector is shown only when the row has Products loaded; otherwise the
			// cell is empty. OnlyText makes it display text, and its change callbacks write the
			// unit fields back onto the row.
			builder.AddAttribute(297, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				if (detail.Products != null)
				{
					cell.OpenComponent<ProductUnitChooseComp>(298);
					cell.AddAttribute(299, "ProductPO", detail.Products);
					cell.AddAttribute(300, "OnlyText", true);
					cell.AddAttribute(301, "UnitName", detail.UnitName);
					cell.AddAttribute(302, "UnitNameChanged", EventCallback.Factory.Create<string>(this, value => detail.UnitName = value));
					cell.AddAttribute(303, "ProductUnitId", detail.ProductUnitId);
					cell.AddAttribute(304, "ProductUnitIdChanged", EventCallback.Factory.Create<int?>(this, value => detail.ProductUnitId = value));
					cell.AddAttribute(305, "UoMId", detail.UnitOfMeasuresId);
					cell.AddAttribute(306, "UoMIdChanged", EventCallback.Factory.Create<byte>(this, value => detail.UnitOfMeasuresId = value));
					cell.AddAttribute(307, "TypeId", detail.PackageUnitTypeId);
					cell.AddAttribute(308, "TypeIdChanged", EventCallback.Factory.Create<byte>(this, value => detail.PackageUnitTypeId = value));
					cell.AddAttribute(309, "Ratio", detail.PackageUnitRatio);
					cell.AddAttribute(310, "RatioChanged", EventCallback.Factory.Create<decimal>(this, value => detail.PackageUnitRatio = value));
					cell.CloseComponent();
				}
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(311, " ");

			builder.OpenComponent<GridColumn>(312);
			builder.AddAttribute(313, "HeaderText", TranslateTxt("Qty"));
			builder.AddAttribute(314, "Field", "Qty");
			builder.AddAttribute(315, "AllowEditing", false);
			builder.AddAttribute(316, "MinWidth", "90");
			builder.AddAttribute(317, "Width", "90");
			builder.CloseComponent();
			builder.AddMarkupContent(318, " ");

			// Book quantity is the row's StockQuantityConverted rounded to a whole number; null
			// shows as 0. Math.Round rounds halves to even, so 12.5 shows 12 and 13.5 shows 14.
			builder.OpenComponent<GridColumn>(319);
			builder.AddAttribute(320, "HeaderText", TranslateTxt("Book Qty"));
			builder.AddAttribute(321, "Field", "StockQuantityConverted");
			builder.AddAttribute(322, "AllowEditing", false);
			builder.AddAttribute(323, "Index", 6);
			builder.AddAttribute(324, "MinWidth", ColumnWidth);
			builder.AddAttribute(325, "Width", ColumnWidth);
			builder.AddAttribute(326, "Template", (RenderFragment<object>)(context => cell =>
			{
				// Unlike the other templates, this cast has no fallback GrnDetail.
				double bookQty = Math.Round((context as GrnDetail).StockQuantityConverted.GetValueOrDefault());
				cell.OpenElement(327, "span");
				cell.AddContent(328, bookQty);
				cell.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(329, " ");

			// All monetary cells call string.Format(NumberFormatString, value), so
			// NumberFormatString must be a composite format with a {0} placeholder.
			builder.OpenComponent<GridColumn>(330);
			builder.AddAttribute(331, "HeaderText", TranslateTxt("Cost"));
			builder.AddAttribute(332, "Field", "UnitCost");
			builder.AddAttribute(333, "AllowEditing", false);
			builder.AddAttribute(334, "MinWidth", "90");
			builder.AddAttribute(335, "Width", "90");
			builder.AddAttribute(336, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				cell.OpenElement(337, "span");
				cell.AddContent(338, string.Format(NumberFormatString, detail.UnitCost));
				cell.CloseElement();
			}));
			builder.CloseComponent();

			// The three tooltip texts are translated once when the columns are built, not on every
			// header render.
			string tooltipIncluded = TranslateTxt("Price(Tax Included)");
			string tooltipExcluded = TranslateTxt("Price(Tax Excluded)");
			string tooltipNone = TranslateTxt("Price");

			builder.OpenComponent<GridColumn>(339);
			builder.AddAttribute(340, "HeaderText", TranslateTxt("Price"));
			builder.AddAttribute(341, "Field", "Price");
			builder.AddAttribute(342, "AllowEditing", false);
			builder.AddAttribute(343, "MinWidth", "90");
			builder.AddAttribute(344, "Width", "90");
			builder.AddAttribute(345, "HeaderTemplate", (RenderFragment<object>)(context => cell =>
			{
				// The header always reads Price; only its hover title changes with the tax type. 1
				// gives the tax-included text, 2 the tax-excluded text, and 3, null or any other
				// value plain Price.
				string title = Header.TaxType switch
				{
					1 => tooltipIncluded,
					2 => tooltipExcluded,
					3 => tooltipNone,
					_ => TranslateTxt("Price")
				};
				cell.OpenElement(346, "span");
				cell.AddAttribute(347, "title", title);
				cell.AddContent(348, TranslateTxt("Price"));
				cell.CloseElement();
			}));
			builder.AddAttribute(349, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				cell.OpenElement(350, "span");
				cell.AddContent(351, string.Format(NumberFormatString, detail.Price));
				cell.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(352, " ");

			builder.OpenComponent<GridColumn>(353);
			builder.AddAttribute(354, "HeaderText", TranslateTxt("Amount"));
			builder.AddAttribute(355, "Field", "Amount");
			builder.AddAttribute(356, "AllowEditing", false);
			builder.AddAttribute(357, "MinWidth", "100");
			builder.AddAttribute(358, "Width", "100");
			builder.AddAttribute(359, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				cell.OpenElement(360, "span");
				cell.AddContent(361, string.Format(NumberFormatString, detail.Amount));
				cell.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(362, " ");

			// Discount % and Discount are visible and editable only when IsDiscountByInvoice is
			// exactly false; true or null hides both.
			builder.OpenComponent<GridColumn>(363);
			builder.AddAttribute(364, "HeaderText", TranslateTxt("Discount") + " %");
			builder.AddAttribute(365, "Field", "DiscountPercentage");
			builder.AddAttribute(366, "HeaderTextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
			builder.AddAttribute(367, "AllowEditing", Header.IsDiscountByInvoice == false);
			builder.AddAttribute(368, "Visible", Header.IsDiscountByInvoice == false);
			builder.AddAttribute(369, "MinWidth", "110");
			builder.AddAttribute(370, "Width", "110");
			// This template writes to the row while rendering. When the header discount is by
			// invoice, it copies Header.DiscountPercent onto the row and sets DiscountAmount to
			// Amount × percent / 100, for example 200 × 10 / 100 = 20, or 0 when the percent is
			// null. It then runs CalculateDiscountAmount and CalculateTaxAmount, and calls
			// CalculateValues in every case.
			builder.AddAttribute(371, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				if (Header.IsDiscountByInvoice == true)
				{
					detail.DiscountPercentage = Header.DiscountPercent;
					detail.DiscountAmount = detail.DiscountPercentage.HasValue ? detail.Amount * detail.DiscountPercentage / 100 : 0;
					CalculateDiscountAmount(detail);
					CalculateTaxAmount(detail);
				}
				CalculateValues(detail);
				cell.OpenElement(372, "span");
				cell.AddContent(373, string.Format(NumberFormatString, detail.DiscountPercentage));
				cell.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(374, " ");

			builder.OpenComponent<GridColumn>(375);
			builder.AddAttribute(376, "HeaderText", TranslateTxt("Discount"));
			builder.AddAttribute(377, "Field", "DiscountAmount");
			builder.AddAttribute(378, "AllowEditing", Header.IsDiscountByInvoice == false);
			builder.AddAttribute(379, "Visible", Header.IsDiscountByInvoice == false);
			builder.AddAttribute(380, "MinWidth", "151");
			builder.AddAttribute(381, "Width", "151");
			builder.AddAttribute(382, "Template", (RenderFragment<object>)(context => cell =>
			{
				// CalculateValues runs again here before DiscountAmount is shown, so this cell
				// reflects the row after recalculation.
				var detail = context as GrnDetail ?? new GrnDetail();
				CalculateValues(detail);
				cell.OpenElement(383, "span");
				cell.AddContent(384, string.Format(NumberFormatString, detail.DiscountAmount));
				cell.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(385, " ");

			// Tax % and Tax are hidden and not offered in the column chooser setting; their
			// templates only format the stored values.
			builder.OpenComponent<GridColumn>(386);
			builder.AddAttribute(387, "HeaderText", TranslateTxt("Tax") + " %");
			builder.AddAttribute(388, "Field", "TaxPercentage");
			builder.AddAttribute(389, "AllowEditing", false);
			builder.AddAttribute(390, "Visible", false);
			builder.AddAttribute(391, "MinWidth", "90");
			builder.AddAttribute(392, "Width", "90");
			builder.AddAttribute(393, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				cell.OpenElement(394, "span");
				cell.AddContent(395, string.Format(NumberFormatString, detail.TaxPercentage));
				cell.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(396, " ");

			builder.OpenComponent<GridColumn>(397);
			builder.AddAttribute(398, "HeaderText", TranslateTxt("Tax"));
			builder.AddAttribute(399, "Field", "TaxAmount");
			builder.AddAttribute(400, "AllowEditing", false);
			builder.AddAttribute(401, "Visible", false);
			builder.AddAttribute(402, "MinWidth", "115");
			builder.AddAttribute(403, "Width", "115");
			builder.AddAttribute(404, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				cell.OpenElement(405, "span");
				cell.AddContent(406, string.Format(NumberFormatString, detail.TaxAmount));
				cell.CloseElement();
			}));
			builder.CloseComponent();

			// Net uses UserCurrencyFormat rather than NumberFormatString, matching the
			// user-currency total in the footer.
			builder.OpenComponent<GridColumn>(407);
			builder.AddAttribute(408, "HeaderText", TranslateTxt("Net"));
			builder.AddAttribute(409, "Field", "Net");
			builder.AddAttribute(410, "AllowEditing", false);
			builder.AddAttribute(411, "MinWidth", "94");
			builder.AddAttribute(412, "Width", "94");
			builder.AddAttribute(413, "Template", (RenderFragment<object>)(context => cell =>
			{
				var detail = context as GrnDetail ?? new GrnDetail();
				cell.OpenElement(414, "span");
				cell.AddContent(415, string.Format(UserCurrencyFormat, detail.Net));
				cell.CloseElement();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Rows with negative Qty count as sales. Each adds Price × |Qty|, minus the row's
		/// TaxAmount when tax is inclusive (TaxType 1). For example, Price 10, Qty −3 and TaxAmount
		/// 4 give 26 inclusive or 30 otherwise. A row whose term is null is skipped by Sum, and an
		/// empty set gives 0.
		/// </summary>
		private void RenderFooterTableItems(RenderTreeBuilder builder)
		{
			double? SalesSubTotal = Header.StockDetails
				.Where(x => x.Qty < 0)
				.Sum(x => x.Price * (-1 * x.Qty) - (Header.TaxType == 1 ? x.TaxAmount : 0));

			// Footer discount is the header DiscountAmount minus the discounts on positive-Qty
			// rows, with nulls counted as 0. A header discount of 50 with line discounts of 15
			// shows 35.
			double lineDiscounts = Header.StockDetails
				.Where(x => x.Qty > 0)
				.Sum(x => x.DiscountAmount.GetValueOrDefault());
			double ActualDiscount = Header.DiscountAmount.GetValueOrDefault() - lineDiscounts;

			// Footer tax follows the same pattern: the header TaxAmount minus the taxes on
			// positive-Qty rows.
			double lineTaxes = Header.StockDetails
				.Where(x => x.Qty > 0)
				.Sum(x => x.TaxAmount.GetValueOrDefault());
			double ActualTaxes = Header.TaxAmount.GetValueOrDefault() - lineTaxes;

			// Rows with positive Qty count as returns. Each adds Price × Qty, plus TaxAmount
			// unless tax is inclusive, minus DiscountAmount. For example, Price 10, Qty 2,
			// exclusive tax 3 and discount 1 give 22. A row with a null DiscountAmount makes its
			// term null and drops out of the sum entirely.
			double? TotalReturns = Header.StockDetails
				.Where(x => x.Qty > 0)
				.Sum(x => x.Price * x.Qty + (Header.TaxType == 1 ? 0 : x.TaxAmount) - x.DiscountAmount);

			// Sum over double? returns 0 rather than null for an empty or all-null set, so
			// TotalReturns here is a number; the result is TotalAmount (null read as 0) minus the
			// returns.
			double? NetOfDiscount = Header.TotalAmount.GetValueOrDefault() - TotalReturns;

			builder.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(434);
			builder.AddAttribute(435, "Label", TranslateTxt("Total Products Sales"));
			builder.AddAttribute(436, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(437, "span");
				content.AddContent(438, string.Format(NumberFormatString, SalesSubTotal));
				content.CloseElement();
				content.AddMarkupContent(439, " ");
				content.OpenElement(440, "span");
				content.AddContent(441, ChoosenCurrency.CurrencyFullName);
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(442, " ");

			builder.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(443);
			builder.AddAttribute(444, "Label", TranslateTxt("Services"));
			// The services line is shown only when StockServiceDetails is non-null and has at
			// least one row; it displays ServiceNetSum.
			builder.AddAttribute(445, "Visible", Header.StockServiceDetails != null && Header.StockServiceDetails.Any());
			builder.AddAttribute(446, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(447, "span");
				content.AddContent(448, string.Format(NumberFormatString, Header.ServiceNetSum));
				content.CloseElement();
				content.AddMarkupContent(449, " ");
				content.OpenElement(450, "span");
				content.AddContent(451, ChoosenCurrency.CurrencyFullName);
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(452, " ");

			builder.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(453);
			builder.AddAttribute(454, "Label", TranslateTxt("Discount"));
			builder.AddAttribute(455, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(456, "span");
				content.AddContent(457, string.Format(NumberFormatString, ActualDiscount));
				content.CloseElement();
				content.AddMarkupContent(458, " ");
				content.OpenElement(459, "span");
				content.AddContent(460, ChoosenCurrency.CurrencyFullName);
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(461, " ");

			builder.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(462);
			builder.AddAttribute(463, "Label", TranslateTxt("Tax"));
			builder.AddAttribute(464, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(465, "span");
				content.AddContent(466, string.Format(NumberFormatString, ActualTaxes));
				content.CloseElement();
				content.AddMarkupContent(467, " ");
				content.OpenElement(468, "span");
				content.AddContent(469, ChoosenCurrency.CurrencyFullName);
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(470, " ");

			builder.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(471);
			builder.AddAttribute(472, "Label", TranslateTxt("Total Products Returns"));
			builder.AddAttribute(473, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(474, "b");
				content.AddContent(475, string.Format(NumberFormatString, TotalReturns));
				content.CloseElement();
				content.AddMarkupContent(476, " ");
				content.OpenElement(477, "span");
				content.AddContent(478, ChoosenCurrency.CurrencyFullName);
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(479, " ");

			builder.OpenComponent<EldeLin.Blazor.Shared.Components.CommonUI.TableItem>(480);
			builder.AddAttribute(481, "Label", TranslateTxt("Net Inc. Tax"));
			builder.AddAttribute(482, "ChildContent", (RenderFragment)(content =>
			{
				// The final figure adds Header.ServiceSum, not the ServiceNetSum shown on the
				// services line, and is shown in UserCurrency while the other lines use
				// ChoosenCurrency. If ServiceSum is null, the sum is null and string.Format prints
				// an empty value.
				double? netWithServices = NetOfDiscount + Header.ServiceSum;
				content.OpenElement(483, "b");
				content.AddContent(484, string.Format(UserCurrencyFormat, netWithServices));
				content.CloseElement();
				content.AddMarkupContent(485, " ");
				content.OpenElement(486, "span");
				content.AddContent(487, UserCurrency.CurrencyFullName);
				content.CloseElement();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// The wrapper div is always emitted; it holds the voucher card only when VoucherRefId has
		/// a value.
		/// </summary>
		private void RenderFooterItems(RenderTreeBuilder builder)
		{
			builder.OpenElement(489, "div");
			if (Header.VoucherRefId.HasValue)
			{
				builder.OpenComponent<Cards.GridItem>(490);
				builder.AddAttribute(491, "SpanAll", true);
				builder.AddAttribute(492, "Name", TranslateTxt("Voucher Reference Number"));
				builder.AddAttribute(493, "ChildContent", (RenderFragment)(content =>
				{
					content.OpenComponent<VoucherDialogComp>(494);
					content.AddAttribute(495, "SelectedId", Header.VoucherRefId.Value);
					content.AddAttribute(496, "VoucherRefCode", Header.VoucherRefCode);
					content.CloseComponent();
				}));
				builder.CloseComponent();
			}
			builder.CloseElement();

			// Once a POS adjustment exists, its reference is shown in a disabled box. The eye
			// button calls OpenEntryModal with the adjustment's Id and DocumentTypeId.
			if (POSAdjustment != null)
			{
				builder.OpenComponent<Cards.GridItem>(497);
				builder.AddAttribute(498, "Name", TranslateTxt("POS Adjustment"));
				builder.AddAttribute(499, "ChildContent", (RenderFragment)(content =>
				{
					content.OpenElement(500, "div");
					content.AddAttribute(501, "style", "display: flex; flex-direction: column;");
					content.OpenElement(502, "div");
					content.AddAttribute(503, "class", "retreive-div");
					content.OpenComponent<SfTextBox>(504);
					content.AddAttribute(505, "Width", "fit-content");
					content.AddAttribute(506, "Enabled", false);
					content.AddAttribute(507, "Value", POSAdjustment.ReferenceNumber);
					content.AddAttribute(508, "ValueChanged", EventCallback.Factory.Create<string>(this, value => POSAdjustment.ReferenceNumber = value));
					content.AddAttribute(509, "ValueExpression", (Expression<Func<string>>)(() => POSAdjustment.ReferenceNumber));
					content.CloseComponent();
					content.AddMarkupContent(510, " ");
					content.OpenComponent<MdButton>(511);
					content.AddAttribute(512, "OnClick", EventCallback.Factory.Create(this, () => OpenEntryModal(POSAdjustment.Id, POSAdjustment.DocumentTypeId)));
					content.AddAttribute(513, "IconClass", "fa-regular fa-eye");
					content.CloseComponent();
					content.CloseElement();
					content.CloseElement();
				}));
				builder.CloseComponent();
			}
		}

		/// <summary>
		/// One table row per POS statement, followed by a bold total row. A null PosStatements
		/// renders only the total, which is then 0.
		/// </summary>
		private void RenderStatementsContent(RenderTreeBuilder builder)
		{
			builder.OpenElement(527, "table");
			builder.AddAttribute(528, "class", "statements-table");
			builder.OpenElement(529, "tbody");
			foreach (var statement in Header.PosStatements ?? new List<PosStatementView>())
			{
				// Reusing the same sequence numbers on each loop pass is the normal Blazor pattern
				// for repeated content inside one builder.
				builder.OpenElement(530, "tr");
				builder.OpenElement(531, "td");
				builder.AddContent(532, statement.TypeName);
				builder.CloseElement();
				builder.AddMarkupContent(533, " ");
				builder.OpenElement(534, "td");
				// An amount equal to zero is replaced by the literal 0 before formatting, so any
				// zero value, including a signed one, is printed as plain 0.
				builder.AddContent(535, string.Format(NumberFormatString, statement.Amount == 0 ? 0 : statement.Amount));
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.OpenElement(536, "tr");
			builder.OpenElement(537, "td");
			builder.OpenElement(538, "b");
			builder.AddContent(539, TranslateTxt("Total Amount"));
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(540, " ");
			builder.OpenElement(541, "td");
			builder.OpenElement(542, "b");
			// The total adds absolute values, so statements of 100 and −30 total 130, not 70.
			builder.AddContent(543, string.Format(NumberFormatString, Header.PosStatements?.Sum(x => Math.Abs(x.Amount)) ?? 0));
			builder.CloseElement();
			builder.CloseElement();
			// These three closes end the total row, the tbody and the table, in that order.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
