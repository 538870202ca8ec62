/*
 * Renders one disbursement voucher page as a hand-built render tree. It starts with a screen-code
 * check. When Render is set, a page template follows whose header, action buttons, summary tables,
 * tab menu and grids each come from a separate fragment method below. Every fragment reads the
 * same voucherHeader, isEditing flag, Perms map and langDictionary, none of which are declared in
 * this class, so each render decides what shows from the voucher's draft, approved, posted and
 * reversed flags. The "Lines" grid edits voucherHeader.VoucherItems in place through cell
 * templates that push each change back with LineGrid.SetRowDataAsync.
 */
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Excel;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using EldeLin.Domain.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.AccountingPages;

/// <summary>
/// Page class over DispursementBase: it declares no fields beyond Scope, and every button or input
/// here hands off to handlers and state it does not declare itself.
/// </summary>
public class Disburesment : DispursementBase
{
    /// <summary>
    /// Added as a valueless attribute to every plain HTML element built here, and also written on
    /// the style block, so all markup from this page carries one common marker.
    /// </summary>
    private const string Scope = "b-u8bzms2g77";

    /// <summary>
    /// Each fragment below keeps its own fixed range of sequence numbers. For example, TopLeft's
    /// content uses 6 to 18, so TopRight starts at 19. When adding frames, keep the numbers
    /// constant per call site so the renderer can match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // HasScreen is emitted before and regardless of Render, so the screen-code check is
        // present even when the page body is hidden.
        builder.OpenComponent<HasScreen>(0);
        builder.AddAttribute(1, "ReqScreenCode", ScreenCode);
        builder.CloseComponent();

        // Render gates only the page template; the partner dialog and the style block after it are
        // emitted in both cases.
        if (Render)
        {
            builder.OpenComponent<PageTemplate>(2);
            builder.AddAttribute(3, "BodyPadding", "1rem");
            // The bottom fragments are always passed in; the voucher's IsDeleted flag only
            // decides, through RenderBottomRow, whether the template shows that row.
            builder.AddAttribute(4, "RenderBottomRow", !voucherHeader.IsDeleted);
            builder.AddAttribute(5, "TopLeft", (RenderFragment)RenderTopLeft);
            builder.AddAttribute(19, "TopRight", (RenderFragment)RenderTopRight);
            builder.AddAttribute(24, "BottomLeft", (RenderFragment)RenderBottomLeft);
            builder.AddAttribute(42, "BottomRight", (RenderFragment)RenderBottomRight);
            builder.AddAttribute(132, "ChildContent", (RenderFragment)RenderVoucherCard);
            builder.CloseComponent();
        }

        builder.OpenComponent<EldeLin.Blazor.Shared.Components.AddPartnerDialog>(422);
        // The reference is assigned after this render pass, so AddPartnerDialog stays null during
        // the first render and can only be used later, from event handlers.
        builder.AddComponentReferenceCapture(423, value => AddPartnerDialog = (EldeLin.Blazor.Shared.Components.AddPartnerDialog)value);
        builder.CloseComponent();
        builder.AddMarkupContent(424, "\n\n");
        // Page-wide grid styling: alternate rows shaded, the grid spinner pane hidden, header
        // table borders removed, numeric spin icons hidden and dropdown group items in black.
        builder.AddMarkupContent(425, "<style b-u8bzms2g77>\n\t.e-grid .e-altrow {\n\t\tbackground-color: #F5F6FA;\n\t}\n\n\t.e-grid .e-spinner-pane {\n\t\tdisplay: none;\n\t}\n\n\t.e-gridheader .e-table {\n\t\tborder: none;\n\t}\n\n\t.e-numeric.e-control-wrapper.e-input-group .e-input-group-icon {\n\t\tdisplay: none;\n\t}\n\n\t.e-dropdownbase .e-list-group-item {\n\t\tcolor: black;\n\t}\n</style>");
    }

    /// <summary>
    /// Breadcrumb: a link back to BackLink labelled with the localized VoucherName, a slash, then
    /// the voucher code for a saved voucher or the localized "Draft Entry" otherwise.
    /// </summary>
    private void RenderTopLeft(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Title>(6);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(8, "a");
            content.AddAttribute(9, "href", BackLink);
            content.AddAttribute(10, Scope);
            content.AddContent(11, langDictionary[VoucherName]);
            content.CloseElement();
            content.AddContent(12, " / ");
            if (IsEditPage)
            {
                content.OpenElement(13, "span");
                content.AddAttribute(14, Scope);
                content.AddContent(15, voucherHeader.VoucherCode);
                content.CloseElement();
                // This return only leaves the content lambda, skipping the draft label; the Title
                // component is still closed after it.
                return;
            }
            content.OpenElement(16, "span");
            content.AddAttribute(17, Scope);
            content.AddContent(18, langDictionary["Draft Entry"]);
            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// A saved voucher gets a Navigation control fed with listCount, index and BackLink as its base
    /// route; a new voucher gets nothing in this slot.
    /// </summary>
    private void RenderTopRight(RenderTreeBuilder builder)
    {
        if (IsEditPage)
        {
            builder.OpenComponent<Navigation>(20);
            builder.AddAttribute(21, "listCount", listCount);
            builder.AddAttribute(22, "BaseRoute", BackLink);
            builder.AddAttribute(23, "index", index);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// While isEditing is true, the slot holds Save (SaveWraper) and Discard and returns early;
    /// otherwise it holds an Edit button, and only for users whose Perms contains "EDIT".
    /// </summary>
    private void RenderBottomLeft(RenderTreeBuilder builder)
    {
        if (isEditing)
        {
            builder.OpenComponent<MdButton>(25);
            builder.AddAttribute(26, "IconClass", "fa-solid fa-save");
            builder.AddAttribute(27, "OnClick", EventCallback.Factory.Create(this, SaveWraper));
            builder.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddContent(29, langDictionary["Save"])));
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\n\t\t\t\t");
            builder.OpenComponent<MdButton>(31);
            builder.AddAttribute(32, "IconClass", "fa-solid fa-times");
            builder.AddAttribute(33, "IsWhite", true);
            builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create(this, Discard));
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(content => content.AddContent(36, langDictionary["Discard"])));
            builder.CloseComponent();
            return;
        }

        if (Perms.ContainsKey("EDIT"))
        {
            builder.OpenComponent<MdButton>(37);
            builder.AddAttribute(38, "IconClass", "fa-solid fa-pencil");
            // The Edit handler only sets isEditing. Because the callback is created with this
            // component as receiver, the component re-renders afterwards and every fragment
            // switches to its editable branch.
            builder.AddAttribute(39, "OnClick", EventCallback.Factory.Create(this, () => { isEditing = true; }));
            builder.AddAttribute(40, "ChildContent", (RenderFragment)(content => content.AddContent(41, langDictionary["Edit"])));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Each action button has its own condition. Example: a saved, approved, unposted voucher whose
    /// user holds DELETE, POST and PRINT gets Delete, Post and Print/Export, plus Duplicate when
    /// DocumentTypeId equals DocumentType. It gets no Approve (already approved) and no Reverse
    /// (not posted).
    /// </summary>
    private void RenderBottomRight(RenderTreeBuilder builder)
    {
        if (IsEditPage && !voucherHeader.IsPosted && Perms.ContainsKey("DELETE"))
        {
            builder.OpenComponent<MdButton>(43);
            builder.AddAttribute(44, "Confirm", true);
            builder.AddAttribute(45, "IconClass", "fa-solid fa-trash");
            builder.AddAttribute(46, "Color", MdButton.Colors.Red);
            builder.AddAttribute(47, "OnClick", EventCallback.Factory.Create(this, Delete));
            builder.AddAttribute(48, "ChildContent", (RenderFragment)(content => content.AddContent(49, langDictionary["Delete"])));
            builder.CloseComponent();
        }

        // Post and UnPost exclude each other. Post needs an approved, unposted voucher. UnPost
        // needs a posted one whose DocumentTypeId equals this page's DocumentType, so a posted
        // voucher of another document type shows neither.
        if (!voucherHeader.IsPosted && voucherHeader.IsApproved && Perms.ContainsKey("POST"))
        {
            builder.OpenComponent<MdButton>(50);
            builder.AddAttribute(51, "Confirm", true);
            builder.AddAttribute(52, "IconClass", "fa-solid fa-clipboard");
            builder.AddAttribute(53, "OnClick", EventCallback.Factory.Create(this, Post));
            builder.AddAttribute(54, "ChildContent", (RenderFragment)(content => content.AddContent(55, langDictionary["Post"])));
            builder.CloseComponent();
        }
        else if (voucherHeader.IsPosted && Perms.ContainsKey("POST") && voucherHeader.DocumentTypeId == DocumentType)
        {
            builder.OpenComponent<MdButton>(56);
            builder.AddAttribute(57, "Confirm", true);
            builder.AddAttribute(58, "IconClass", "fa-solid fa-arrow-rotate-left");
            builder.AddAttribute(59, "OnClick", EventCallback.Factory.Create(this, UnPost));
            builder.AddAttribute(60, "ChildContent", (RenderFragment)(content => content.AddContent(61, langDictionary["UnPost"])));
            builder.CloseComponent();
        }

        // Reverse has no Perms check; it shows for any posted voucher that is not yet reversed.
        if (voucherHeader.IsPosted && !voucherHeader.IsReversed)
        {
            builder.OpenComponent<MdButton>(62);
            builder.AddAttribute(63, "Confirm", true);
            builder.AddAttribute(64, "IconClass", "fa-solid fa-undo");
            builder.AddAttribute(65, "OnClick", EventCallback.Factory.Create(this, Reverse));
            // The label is read through DictionaryExtension.GetValueOrDefault, not the indexer
            // used for the other labels.
            builder.AddAttribute(66, "ChildContent", (RenderFragment)(content => content.AddContent(67, DictionaryExtension.GetValueOrDefault(langDictionary, "Reverse"))));
            builder.CloseComponent();
        }

        // Approve is offered only while the voucher is unapproved; its permission key is written
        // "Approve", in mixed case, while the other keys here are upper case.
        if (!voucherHeader.IsApproved && Perms.ContainsKey("Approve"))
        {
            builder.OpenComponent<MdButton>(68);
            builder.AddAttribute(69, "IconClass", "fa-solid fa-check");
            builder.AddAttribute(70, "OnClick", EventCallback.Factory.Create(this, Approve));
            builder.AddAttribute(71, "ChildContent", (RenderFragment)(content => content.AddContent(72, langDictionary["Approve"])));
            builder.CloseComponent();
        }

        if (Perms.ContainsKey("PRINT") && IsEditPage)
        {
            builder.OpenComponent<PrintReport>(73);
            // Print and Excel export both target the same api/Disburesment/{Id} URL, and both
            // appear only on a saved voucher whose user holds PRINT.
            builder.AddAttribute(74, "URL", $"api/Disburesment/{Id}");
            builder.AddAttribute(75, "ReportId", DocumentType);
            builder.CloseComponent();
            builder.AddMarkupContent(76, "\n\t\t\t\t");
            builder.OpenComponent<ExcelExport<VoucherDetail>>(77);
            builder.AddAttribute(78, "URL", $"api/Disburesment/{Id}");
            builder.AddAttribute(79, "FileName", voucherHeader.VoucherCode);
            // The grid is passed as a Func, so ExcelExport reads Grid when it calls it rather than
            // at render time, when the reference may not be captured yet.
            builder.AddAttribute(80, "GetGrid", new Func<SfGrid<VoucherDetail>>(() => Grid));
            builder.CloseComponent();
        }

        // Duplicate is icon-only and offered only for saved vouchers of this page's own document
        // type.
        if (IsEditPage && voucherHeader.DocumentTypeId == DocumentType)
        {
            builder.OpenComponent<MdButton>(81);
            builder.AddAttribute(82, "FontSize", 2d);
            builder.AddAttribute(83, "OnClick", EventCallback.Factory.Create(this, DuplicateVoucher));
            builder.AddAttribute(84, "Color", MdButton.Colors.White);
            builder.AddAttribute(85, "IconClass", "fa-solid fa-copy");
            builder.CloseComponent();
        }

        // Excel import exists only while the voucher is a draft. Imported rows reach
        // ValidateDetails as a List<PartnerItem>, and every column declared below is marked
        // required.
        if (voucherHeader.IsDraft)
        {
            builder.OpenComponent<ExcelImport<PartnerItem>>(86);
            builder.AddAttribute(87, "Id", "Partner-voucher-items-excel");
            builder.AddAttribute(88, "Enabled", true);
            builder.AddAttribute(89, "OnSave", EventCallback.Factory.Create<List<PartnerItem>>(this, ValidateDetails));
            builder.AddAttribute(90, "ChildContent", (RenderFragment)(content =>
            {
                // Each AddExcelColumn call consumes five sequence numbers (n to n+4), and a markup
                // separator takes the sixth, so the calls step by six: 91 to 95, separator 96,
                // then 97.
                AddExcelColumn(content, 91, "AccountName", "Account", "الحساب");
                content.AddMarkupContent(96, "\n\t\t\t\t\t\t");
                AddExcelColumn(content, 97, "PartnerName", "Partner", "الطرف");
                content.AddMarkupContent(102, "\n\t\t\t\t\t\t");
                AddExcelColumn(content, 103, "Amount", "Amount", "المبلغ");
                content.AddMarkupContent(108, "\n\t\t\t\t\t\t");
                AddExcelColumn(content, 109, "CostCenterName", "Cost Center", "مركز التكلفة");
                content.AddMarkupContent(114, "\n\t\t\t\t\t\t");
                AddExcelColumn(content, 115, "Description", "Deescription", "الوصف");
                content.AddMarkupContent(120, "\n\t\t\t\t\t\t");
                AddExcelColumn(content, 121, "CurrencyName", "Currency", "العملة");
                content.AddMarkupContent(126, "\n\t\t\t\t\t\t");
                AddExcelColumn(content, 127, "TaxApplicable", "Tax Applicable", "قابل الضريبة");
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Emits one required ExcelColumn bound by name to a PartnerItem property, with English and
    /// Arabic headers. It uses sequence through sequence+4, so the TaxApplicable call at 127 uses
    /// up to 131, and callers must keep that range free.
    /// </summary>
    private static void AddExcelColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, string headerTextAr)
    {
        builder.OpenComponent<ExcelColumn<PartnerItem>>(sequence);
        builder.AddAttribute(sequence + 1, "Field", field);
        builder.AddAttribute(sequence + 2, "IsRequired", true);
        builder.AddAttribute(sequence + 3, "HeaderText", headerText);
        builder.AddAttribute(sequence + 4, "HeaderTextAR", headerTextAr);
        builder.CloseComponent();
    }

    /// <summary>
    /// The card treats anything but a draft as submitted, and its status text is StatusName looked
    /// up in langDictionary. Each section is a separate fragment with its own sequence range.
    /// </summary>
    private void RenderVoucherCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<VoucherCard>(133);
        builder.AddAttribute(134, "Submitted", !voucherHeader.IsDraft);
        builder.AddAttribute(135, "SubmissionStatusMessage", langDictionary[voucherHeader.StatusName]);
        builder.AddAttribute(136, "Header", (RenderFragment)RenderCardHeader);
        builder.AddAttribute(152, "FirstTable", (RenderFragment)RenderFirstTable);
        builder.AddAttribute(201, "SecondTable", (RenderFragment)RenderSecondTable);
        builder.AddAttribute(229, "ThirdTable", (RenderFragment)RenderThirdTable);
        builder.AddAttribute(262, "MenuItems", (RenderFragment)RenderMenuItems);
        builder.AddAttribute(277, "Grid", (RenderFragment)RenderGrid);
        // The footer holds ReverseVouchers for the current header and route in every voucher
        // state.
        builder.AddAttribute(418, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenComponent<ReverseVouchers>(419);
            footer.AddAttribute(420, "voucherHeader", voucherHeader);
            footer.AddAttribute(421, "BaseRoute", BackLink);
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// A saved voucher shows its code plus history and attachment controls keyed by Id; the
    /// attachment control gets the voucher's own DocumentTypeId and the Accounts module. An unsaved
    /// voucher shows only a localized "Draft".
    /// </summary>
    private void RenderCardHeader(RenderTreeBuilder builder)
    {
        if (IsEditPage)
        {
            builder.OpenElement(137, "div");
            builder.AddAttribute(138, "class", "d-flex align-items-center gap-4");
            builder.AddAttribute(139, Scope);
            builder.AddContent(140, voucherHeader.VoucherCode);
            builder.AddContent(141, "  ");
            builder.OpenComponent<TransactionHistory>(142);
            builder.AddAttribute(143, "Id", Id);
            builder.CloseComponent();
            builder.AddContent(144, " ");
            builder.OpenComponent<AttachmentFile>(145);
            builder.AddAttribute(146, "Id", Id);
            builder.AddAttribute(147, "DocumentTypeId", voucherHeader.DocumentTypeId);
            builder.AddAttribute(148, "ModuleCode", Modules.Accounts);
            builder.CloseComponent();
            builder.CloseElement();
            return;
        }
        builder.OpenElement(149, "span");
        builder.AddAttribute(150, Scope);
        builder.AddContent(151, langDictionary["Draft"]);
        builder.CloseElement();
    }

    /// <summary>
    /// Three rows: payment account, reference and amount. Account and amount lock once the voucher
    /// is approved, even in edit mode, while the reference stays editable whenever isEditing is
    /// true.
    /// </summary>
    private void RenderFirstTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(153, "tr");
        builder.AddAttribute(154, Scope);
        builder.OpenElement(155, "td");
        builder.AddAttribute(156, Scope);
        builder.AddContent(157, langDictionary["Account"]);
        builder.CloseElement();
        builder.AddMarkupContent(158, "\n\t\t\t\t\t\t");
        builder.OpenElement(159, "td");
        builder.AddAttribute(160, Scope);
        if (isEditing && !voucherHeader.IsApproved)
        {
            builder.OpenComponent<SearchPaymentAccounts>(161);
            builder.AddAttribute(162, "CurrencyId", voucherHeader.CurrencyId);
            // The account search is limited to the header currency. AccountChanged receives the
            // whole chosen BankAndCash record, while the separate value callback keeps AccountId
            // in step.
            builder.AddAttribute(163, "AccountChosen", EventCallback.Factory.Create<BankAndCash>(this, AccountChanged));
            builder.AddAttribute(164, "AccountIdValue", voucherHeader.AccountId);
            builder.AddAttribute(165, "AccountIdValueChanged", EventCallback.Factory.Create<short?>(this, value => voucherHeader.AccountId = value));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(166, "span");
            builder.AddAttribute(167, Scope);
            builder.AddContent(168, voucherHeader.AccountName);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(169, "\n\t\t\t\t\t");

        builder.OpenElement(170, "tr");
        builder.AddAttribute(171, Scope);
        builder.OpenElement(172, "td");
        builder.AddAttribute(173, Scope);
        builder.AddContent(174, langDictionary["Reference"]);
        builder.CloseElement();
        builder.AddMarkupContent(175, "\n\t\t\t\t\t\t");
        builder.OpenElement(176, "td");
        builder.AddAttribute(177, Scope);
        if (isEditing)
        {
            builder.OpenComponent<SfTextBox>(178);
            builder.AddAttribute(179, "Value", voucherHeader.VoucherReference);
            builder.AddAttribute(180, "ValueChanged", EventCallback.Factory.Create<string>(this, value => voucherHeader.VoucherReference = value));
            // Value, ValueChanged and ValueExpression together form a two-way binding to
            // VoucherReference; the expression names the bound property for the input.
            builder.AddAttribute(181, "ValueExpression", (Expression<Func<string>>)(() => voucherHeader.VoucherReference));
            builder.CloseComponent();
        }
        else
        {
            builder.AddContent(182, voucherHeader.VoucherReference);
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(183, "\n\t\t\t\t\t");

        builder.OpenElement(184, "tr");
        builder.AddAttribute(185, Scope);
        builder.OpenElement(186, "td");
        builder.AddAttribute(187, Scope);
        builder.AddContent(188, langDictionary["Amount"]);
        builder.CloseElement();
        builder.AddMarkupContent(189, "\n\t\t\t\t\t\t");
        builder.OpenElement(190, "td");
        builder.AddAttribute(191, Scope);
        // The header Amount is the total that the line Amount edit template clamps the lines
        // against.
        if (isEditing && !voucherHeader.IsApproved)
        {
            builder.OpenComponent<SfNumericTextBox<double>>(192);
            builder.AddAttribute(193, "Value", voucherHeader.Amount);
            builder.AddAttribute(194, "ValueChanged", EventCallback.Factory.Create<double>(this, value => voucherHeader.Amount = value));
            builder.AddAttribute(195, "ValueExpression", (Expression<Func<double>>)(() => voucherHeader.Amount));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(196, "span");
            builder.AddAttribute(197, Scope);
            // The read-only amount is the raw double followed by the currency name, with no
            // rounding here, unlike the line amounts, which round to DecimalPlaces.
            builder.AddContent(198, voucherHeader.Amount);
            builder.AddContent(199, "  ");
            builder.AddContent(200, voucherHeader.CurrencyName);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Description and comments are free text, editable whenever isEditing is true, whatever the
    /// approval or posting state.
    /// </summary>
    private void RenderSecondTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(202, "tr");
        builder.AddAttribute(203, Scope);
        builder.OpenElement(204, "td");
        builder.AddAttribute(205, Scope);
        builder.AddContent(206, langDictionary["Description"]);
        builder.CloseElement();
        builder.AddMarkupContent(207, "\n\t\t\t\t\t\t");
        builder.OpenElement(208, "td");
        builder.AddAttribute(209, Scope);
        if (isEditing)
        {
            builder.OpenComponent<SfTextBox>(210);
            builder.AddAttribute(211, "Value", voucherHeader.VoucherDescription);
            builder.AddAttribute(212, "ValueChanged", EventCallback.Factory.Create<string>(this, value => voucherHeader.VoucherDescription = value));
            builder.AddAttribute(213, "ValueExpression", (Expression<Func<string>>)(() => voucherHeader.VoucherDescription));
            builder.CloseComponent();
        }
        else
        {
            builder.AddContent(214, voucherHeader.VoucherDescription);
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(215, "\n\t\t\t\t\t");

        builder.OpenElement(216, "tr");
        builder.AddAttribute(217, Scope);
        builder.OpenElement(218, "td");
        builder.AddAttribute(219, Scope);
        builder.AddContent(220, langDictionary["Comments"]);
        builder.CloseElement();
        builder.AddMarkupContent(221, "\n\t\t\t\t\t\t");
        builder.OpenElement(222, "td");
        builder.AddAttribute(223, Scope);
        if (isEditing)
        {
            builder.OpenComponent<SfTextBox>(224);
            builder.AddAttribute(225, "Value", voucherHeader.VoucherComments);
            builder.AddAttribute(226, "ValueChanged", EventCallback.Factory.Create<string>(this, value => voucherHeader.VoucherComments = value));
            builder.AddAttribute(227, "ValueExpression", (Expression<Func<string>>)(() => voucherHeader.VoucherComments));
            builder.CloseComponent();
        }
        else
        {
            builder.AddContent(228, voucherHeader.VoucherComments);
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Accounting date and cost center rows.
    /// </summary>
    private void RenderThirdTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(230, "tr");
        builder.AddAttribute(231, Scope);
        builder.OpenElement(232, "td");
        builder.AddAttribute(233, Scope);
        builder.AddContent(234, langDictionary["Accounting Date"]);
        builder.CloseElement();
        builder.AddMarkupContent(235, "\n\t\t\t\t\t\t");
        builder.OpenElement(236, "td");
        builder.AddAttribute(237, Scope);
        // The date locks once the voucher is approved, like the account and amount.
        if (isEditing && !voucherHeader.IsApproved)
        {
            builder.OpenComponent<MdDatePicker>(238);
            builder.AddAttribute(239, "Value", voucherHeader.VoucherDate);
            builder.AddAttribute(240, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => voucherHeader.VoucherDate = value));
            builder.CloseComponent();
        }
        else
        {
            // ToShortDateString formats with the current culture, so the read-only date layout
            // follows the user's culture settings.
            builder.AddContent(241, voucherHeader.VoucherDate.ToShortDateString());
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(242, "\n\n\t\t\t\t\t");

        builder.OpenElement(243, "tr");
        builder.AddAttribute(244, Scope);
        builder.OpenElement(245, "td");
        builder.AddAttribute(246, Scope);
        builder.AddContent(247, langDictionary["Cost Center"]);
        builder.CloseElement();
        builder.AddMarkupContent(248, "\n\t\t\t\t\t\t");
        builder.OpenElement(249, "td");
        builder.AddAttribute(250, Scope);
        // The header cost center can be chosen only on a new voucher (not IsEditPage), independent
        // of isEditing; once saved, it shows read-only by name. HandleCostCenterSelected gets the
        // whole CostCenterView, while ValueChanged stores only the id.
        if (!IsEditPage)
        {
            builder.OpenElement(251, "div");
            builder.AddAttribute(252, "class", "d-inline-flex");
            builder.AddAttribute(253, "style", "width:100%");
            builder.AddAttribute(254, Scope);
            builder.OpenComponent<CostCenterComboBox>(255);
            builder.AddAttribute(256, "ItemSelected", EventCallback.Factory.Create<CostCenterView>(this, HandleCostCenterSelected));
            builder.AddAttribute(257, "Value", voucherHeader.CostCentreId);
            builder.AddAttribute(258, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => voucherHeader.CostCentreId = value));
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(259, "span");
            builder.AddAttribute(260, Scope);
            builder.AddContent(261, voucherHeader.CostCentreName);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Tabs depend on document type and state. A voucher of another document type gets one static
    /// "Voucher Details" label with no click handler. An unapproved voucher of this type gets no
    /// menu items. An approved one gets every entry of Tabs, plus "Voucher Details" once it is
    /// posted or reversed.
    /// </summary>
    private void RenderMenuItems(RenderTreeBuilder builder)
    {
        if (voucherHeader.DocumentTypeId != DocumentType)
        {
            builder.OpenElement(263, "div");
            builder.AddAttribute(264, "class", "active");
            builder.AddAttribute(265, Scope);
            builder.AddContent(266, langDictionary["Voucher Details"]);
            builder.CloseElement();
            return;
        }

        if (voucherHeader.IsApproved)
        {
            foreach (var tab in Tabs)
            {
                builder.OpenElement(267, "div");
                builder.AddAttribute(268, "class", activeTab == tab ? "active" : "");
                // Each loop pass has its own tab variable, so each click handler passes the tab it
                // was built for. The entry equal to activeTab gets the class "active".
                builder.AddAttribute(269, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab(tab)));
                builder.AddAttribute(270, Scope);
                builder.AddContent(271, langDictionary[tab]);
                builder.CloseElement();
            }

            // This name must match the string RenderGrid compares activeTab with to show the
            // details grid.
            string TabName = "Voucher Details";
            if (voucherHeader.IsPosted || voucherHeader.IsReversed)
            {
                builder.OpenElement(272, "div");
                builder.AddAttribute(273, "class", activeTab == TabName ? "active" : "");
                builder.AddAttribute(274, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab(TabName)));
                builder.AddAttribute(275, Scope);
                builder.AddContent(276, langDictionary["Voucher Details"]);
                builder.CloseElement();
            }
        }
    }

    /// <summary>
    /// Content under the menu is chosen from type, approval and activeTab. An unapproved voucher of
    /// this document type gets nothing. The details grid shows when activeTab is "Voucher Details"
    /// or the voucher has another document type. The lines grid shows when activeTab is "Lines".
    /// Both checks run, so a voucher of another type with activeTab "Lines" gets both grids.
    /// </summary>
    private void RenderGrid(RenderTreeBuilder builder)
    {
        if (!voucherHeader.IsApproved && voucherHeader.DocumentTypeId == DocumentType)
        {
            return;
        }

        if (activeTab.Equals("Voucher Details") || voucherHeader.DocumentTypeId != DocumentType)
        {
            builder.OpenComponent<VoucherDetailsGrid>(278);
            // ShowCostCenters is always true here; company.EnableCostCenteres only controls the
            // cost center column of the lines grid.
            builder.AddAttribute(279, "VoucherDetails", voucherHeader.VoucherDetails);
            builder.AddAttribute(280, "LDictionary", langDictionary);
            builder.AddAttribute(281, "ShowCostCenters", true);
            builder.CloseComponent();
        }

        if (activeTab.Equals("Lines"))
        {
            builder.OpenComponent<SfGrid<PartnerItem>>(282);
            builder.AddAttribute(283, "AllowResizing", true);
            builder.AddAttribute(284, "Toolbar", new List<string> { "Add" });
            // The grid is bound directly to voucherHeader.VoucherItems, so edits made through the
            // templates change those PartnerItem objects in place.
            builder.AddAttribute(285, "DataSource", voucherHeader.VoucherItems);
            builder.AddAttribute(286, "ChildContent", (RenderFragment)RenderLineGridContent);
            // LineGrid is assigned after render; the templates below use it only inside user-event
            // callbacks, which run after the grid has rendered.
            builder.AddComponentReferenceCapture(417, value => LineGrid = (SfGrid<PartnerItem>)value);
            builder.CloseComponent();
        }
    }

    private void RenderLineGridContent(RenderTreeBuilder builder)
    {
        // Adding, deleting and editing lines share one condition: edit mode on an unposted
        // voucher. The delete command column at the end of RenderLineColumns uses the same test.
        bool canEditLines = isEditing && !voucherHeader.IsPosted;

        builder.OpenComponent<GridSelectionSettings>(287);
        builder.AddAttribute(288, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Both);
        builder.CloseComponent();
        builder.AddMarkupContent(289, "\n\t\t\t\t\t\t\t\t");
        builder.OpenComponent<GridEvents<PartnerItem>>(290);
        // Selection covers rows and cells, and every cell selection is routed to
        // CellSelectHandler.
        builder.AddAttribute(291, "CellSelected", EventCallback.Factory.Create<CellSelectEventArgs<PartnerItem>>(this, CellSelectHandler));
        builder.CloseComponent();
        builder.AddMarkupContent(292, "\n\n\t\t\t\t\t\t\t\t");
        builder.OpenComponent<GridEditSettings>(293);
        builder.AddAttribute(294, "AllowNextRowEdit", true);
        builder.AddAttribute(295, "ShowConfirmDialog", false);
        builder.AddAttribute(296, "NewRowPosition", Syncfusion.Blazor.Grids.NewRowPosition.Bottom);
        builder.AddAttribute(297, "AllowAdding", canEditLines);
        builder.AddAttribute(298, "AllowDeleting", canEditLines);
        builder.AddAttribute(299, "AllowEditing", canEditLines);
        // Batch mode keeps line changes in the grid until they are saved together;
        // ShowConfirmDialog false skips the grid's confirm prompt, and new rows are added at the
        // bottom.
        builder.AddAttribute(300, "Mode", Syncfusion.Blazor.Grids.EditMode.Batch);
        builder.CloseComponent();
        builder.AddMarkupContent(301, "\n\n\t\t\t\t\t\t\t\t");
        builder.OpenComponent<GridColumns>(302);
        builder.AddAttribute(303, "ChildContent", (RenderFragment)RenderLineColumns);
        builder.CloseComponent();
    }

    /// <summary>
    /// Column definitions for PartnerItem lines. Several edit templates cast the context to
    /// PartnerItem, change it, then call LineGrid.SetRowDataAsync with its TempKey so the grid
    /// redraws that row.
    /// </summary>
    private void RenderLineColumns(RenderTreeBuilder builder)
    {
        // TempKey is the hidden primary key that SetRowDataAsync and GetRowIndexByPrimaryKeyAsync
        // look rows up by, so each line needs a distinct TempKey for those lookups to find it.
        builder.OpenComponent<GridColumn>(304);
        builder.AddAttribute(305, "Visible", false);
        builder.AddAttribute(306, "Field", "TempKey");
        builder.AddAttribute(307, "IsPrimaryKey", true);
        builder.CloseComponent();
        builder.AddMarkupContent(308, "\n\t\t\t\t\t\t\t\t\t");

        builder.OpenComponent<GridColumn>(309);
        builder.AddAttribute(310, "Width", "25%");
        builder.AddAttribute(311, "Field", "AccountId");
        builder.AddAttribute(312, "HeaderText", langDictionary["Account"]);
        builder.AddAttribute(313, "ValidationRules", new ValidationRules { Required = true });
        builder.AddAttribute(314, "Template", (RenderFragment<object>)(context => template =>
        {
            var line = context as PartnerItem;
            // Uses AccountName when the user's language code equals the company's, or when the
            // company has none set; otherwise AccountName2. Example: company "en" and user "ar"
            // gives AccountName2.
            string accountName = _languageHelper.LangCode == company.LanguageCode || string.IsNullOrEmpty(company.LanguageCode) ? line.AccountName : line.AccountName2;
            template.OpenElement(315, "div");
            template.AddAttribute(316, Scope);
            template.AddContent(317, line.AccountCode);
            template.AddMarkupContent(318, "\t");
            template.AddContent(319, accountName);
            template.CloseElement();
        }));
        builder.AddAttribute(320, "EditTemplate", (RenderFragment<object>)(context => template =>
        {
            var item = context as PartnerItem;
            template.OpenComponent<SearchExpenseAccountsV2>(321);
            template.AddAttribute(322, "AccountId", item.AccountId);
            // Choosing an account fills the line with the account's id, code, both names and type,
            // plus the header currency, currency name and decimal places. When the header has a
            // PartnerId, it is copied into ProductId along with the header partner name.
            template.AddAttribute(323, "ChosenAccount", EventCallback.Factory.Create<AccountChartDto>(this, async account =>
            {
                item.AccountId = account.Id;
                item.AccountCode = account.AccountCode;
                item.AccountName = account.AccountName;
                item.AccountName2 = account.AccountName2;
                item.AccountTypeId = (byte?)account.AccountTypeId;
                item.CurrencyId = voucherHeader.CurrencyId;
                item.CurrencyName = voucherHeader.CurrencyName ?? string.Empty;
                item.DecimalPlaces = voucherHeader.DecimalPlaces;
                if (voucherHeader.PartnerId.HasValue)
                {
                    item.ProductId = voucherHeader.PartnerId;
                    item.PartnerName = voucherHeader.PartnerName ?? string.Empty;
                }
                // The steps run in order: push the updated row, close the current edit, look the
                // row up by key, then open its Amount cell, so entry moves straight from account
                // to amount.
                await LineGrid.SetRowDataAsync(item.TempKey, item);
                await LineGrid.EndEditAsync();
                int rowIndex = await LineGrid.GetRowIndexByPrimaryKeyAsync(item.TempKey);
                await LineGrid.EditCellAsync(rowIndex, "Amount");
            }));
            template.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(324, "\n\t\t\t\t\t\t\t\t");

        builder.OpenComponent<GridColumn>(325);
        builder.AddAttribute(326, "Width", "25%");
        builder.AddAttribute(327, "Field", "PartnerName");
        // Partner cells are not editable when the header has a PartnerId; the lines then take the
        // header partner through the account selection above.
        builder.AddAttribute(328, "AllowEditing", !voucherHeader.PartnerId.HasValue);
        builder.AddAttribute(329, "HeaderText", langDictionary["Partner"]);
        builder.AddAttribute(330, "EditTemplate", (RenderFragment<object>)(context => template =>
        {
            var item = context as PartnerItem;
            template.OpenComponent<SearchPartners>(331);
            // The partner search and the add-partner action both use the partner type returned by
            // item.GetLinkedPartnerTypeId.
            template.AddAttribute(332, "PartnerTypeId", item.GetLinkedPartnerTypeId());
            template.AddAttribute(333, "OnAddPartnerClicked", EventCallback.Factory.Create(this, () => AddPartnerClickedHandler(item.GetLinkedPartnerTypeId())));
            template.AddAttribute(334, "ChosenPartner", EventCallback.Factory.Create<Partner>(this, async partner =>
            {
                item.PartnerName = partner.PartnerName;
                item.DecimalPlaces = partner.DecimalPlaces;
                await LineGrid.SetRowDataAsync(item.TempKey, item);
            }));
            template.AddAttribute(335, "PartnerId", item.ProductId);
            template.AddAttribute(336, "PartnerIdChanged", EventCallback.Factory.Create<int?>(this, value => item.ProductId = value));
            template.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(337, "\n\t\t\t\t\t\t\t\t");

        builder.OpenComponent<GridColumn>(338);
        builder.AddAttribute(339, "Width", "25%");
        builder.AddAttribute(340, "Field", "Amount");
        builder.AddAttribute(341, "HeaderText", langDictionary["Amount"]);
        builder.AddAttribute(342, "Template", (RenderFragment<object>)(context => template =>
        {
            var line = context as PartnerItem;
            template.OpenElement(343, "span");
            template.AddAttribute(344, Scope);
            // The display rounds to the line's own DecimalPlaces. For example, 12.3456 with 2
            // places shows 12.35, followed by the currency name.
            template.AddContent(345, Math.Round(line.Amount, line.DecimalPlaces));
            template.AddContent(346, " ");
            template.AddContent(347, line.CurrencyName);
            template.CloseElement();
        }));
        builder.AddAttribute(348, "EditTemplate", (RenderFragment<object>)(context => template =>
        {
            var item = context as PartnerItem;
            template.OpenComponent<SfNumericTextBox<double>>(349);
            template.AddAttribute(350, "ID", "Amount");
            // The editor rejects negatives and shows three decimals whatever the line's
            // DecimalPlaces.
            template.AddAttribute(351, "Min", 0d);
            template.AddAttribute(352, "Format", "0.000");
            template.AddAttribute(353, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async args =>
            {
                // The clamp below runs only when every line is in the company's main currency; if
                // any line has another currency, the entered amount is kept as it is.
                if (voucherHeader.VoucherItems.Any(c => c.CurrencyId != company.MainCurrencyId))
                {
                    return;
                }
                await LineGrid.EndEditAsync();
                double excess = voucherHeader.VoucherItems.Where(v => v.TempKey != item.TempKey).Sum(v => v.Amount) + item.Amount - voucherHeader.Amount;
                if (excess <= 0d)
                {
                    return;
                }
                item.Amount -= excess;
                await LineGrid.SetRowDataAsync(item.TempKey, item);
                int rowIndex = await LineGrid.GetRowIndexByPrimaryKeyAsync(item.TempKey);
                // After a clamp, editing moves to the same row's cost center cell; when no clamp
                // was needed, the handler has already returned and no cell is opened.
                await LineGrid.EditCellAsync(rowIndex, "CostCenterName");
            }));
            template.AddAttribute(354, "Value", item.Amount);
            template.AddAttribute(355, "ValueChanged", EventCallback.Factory.Create<double>(this, value => item.Amount = value));
            template.AddAttribute(356, "ValueExpression", (Expression<Func<double>>)(() => item.Amount));
            template.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(357, "\n\t\t\t\t\t\t\t\t");

        builder.OpenComponent<GridColumn>(358);
        // Hidden unless company.EnableCostCenteres is true; a null setting counts as false.
        builder.AddAttribute(359, "Visible", company.EnableCostCenteres.GetValueOrDefault());
        builder.AddAttribute(360, "Width", "20%");
        builder.AddAttribute(361, "Field", "CostCenterName");
        builder.AddAttribute(362, "HeaderText", langDictionary["Cost Center"]);
        builder.AddAttribute(363, "EditTemplate", (RenderFragment<object>)(context => template =>
        {
            var item = context as PartnerItem;
            template.OpenComponent<SfComboBox<int?, CostCenterView>>(364);
            template.AddAttribute(365, "ID", "CostCenterName");
            template.AddAttribute(366, "AllowFiltering", true);
            template.AddAttribute(367, "DataSource", costCenters);
            template.AddAttribute(368, "Value", item.CostCenterId);
            template.AddAttribute(369, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => item.CostCenterId = value));
            template.AddAttribute(370, "ValueExpression", (Expression<Func<int?>>)(() => item.CostCenterId));
            template.AddAttribute(371, "ChildContent", (RenderFragment)(comboContent =>
            {
                comboContent.OpenComponent<ComboBoxEvents<int?, CostCenterView>>(372);
                comboContent.AddAttribute(373, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, CostCenterView>>(this, async e =>
                {
                    var costCenter = e.ItemData;
                    // Only the id is bound to CostCenterId. The shown name is copied from the
                    // selected item, or set empty when ItemData is null, and then the row is
                    // pushed so the cell displays it.
                    item.CostCenterName = costCenter?.CostCentreName ?? string.Empty;
                    await LineGrid.SetRowDataAsync(item.TempKey, item);
                }));
                comboContent.CloseComponent();
                comboContent.AddMarkupContent(374, "\n\t\t\t\t\t\t\t\t\t\t\t\t\t");
                comboContent.OpenComponent<ComboBoxFieldSettings>(375);
                // Cost centers are grouped by Division, show CostCentreName and store Id as the
                // value.
                comboContent.AddAttribute(376, "GroupBy", Division);
                comboContent.AddAttribute(377, "Text", "CostCentreName");
                comboContent.AddAttribute(378, "Value", "Id");
                comboContent.CloseComponent();
            }));
            template.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(379, "\n\t\t\t\t\t\t\t\t");

        builder.OpenComponent<GridColumn>(380);
        builder.AddAttribute(381, "Width", "25%");
        builder.AddAttribute(382, "Field", "Description");
        builder.AddAttribute(383, "HeaderText", langDictionary["Description"]);
        builder.AddAttribute(384, "EditTemplate", (RenderFragment<object>)(context => template =>
        {
            var item = context as PartnerItem;
            template.OpenComponent<SfTextBox>(385);
            template.AddAttribute(386, "ID", "Description");
            template.AddAttribute(387, "Value", item.Description);
            template.AddAttribute(388, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.Description = value));
            template.AddAttribute(389, "ValueExpression", (Expression<Func<string>>)(() => item.Description));
            template.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(390, "\n\t\t\t\t\t\t\t\t");

        builder.OpenComponent<GridColumn>(391);
        // The tax column shows only when company.VATApplicable is set.
        builder.AddAttribute(392, "Visible", company.VATApplicable);
        builder.AddAttribute(393, "Width", "10%");
        builder.AddAttribute(394, "Field", "TaxApplicable");
        builder.AddAttribute(395, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
        builder.AddAttribute(396, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Tax Applicable"));
        builder.AddAttribute(397, "Template", (RenderFragment<object>)(context => template =>
        {
            var item = context as PartnerItem;
            template.OpenComponent<SfCheckBox<bool>>(398);
            // In view mode the checkbox is disabled and only reflects TaxApplicable; changes go
            // through the edit template below.
            template.AddAttribute(399, "Disabled", true);
            template.AddAttribute(400, "Checked", item.TaxApplicable);
            template.AddAttribute(401, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => item.TaxApplicable = value));
            template.AddAttribute(402, "CheckedExpression", (Expression<Func<bool>>)(() => item.TaxApplicable));
            template.CloseComponent();
        }));
        builder.AddAttribute(403, "EditTemplate", (RenderFragment<object>)(context => template =>
        {
            var item = context as PartnerItem;
            template.OpenComponent<SfCheckBox<bool>>(404);
            template.AddAttribute(405, "Label", "Tax Applicable");
            template.AddAttribute(406, "Checked", item.TaxApplicable);
            template.AddAttribute(407, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => item.TaxApplicable = value));
            template.AddAttribute(408, "CheckedExpression", (Expression<Func<bool>>)(() => item.TaxApplicable));
            template.CloseComponent();
        }));
        builder.CloseComponent();

        // The delete column exists under the same condition as canEditLines, so it disappears
        // together with adding and editing once the voucher is posted or edit mode ends.
        if (isEditing && !voucherHeader.IsPosted)
        {
            builder.OpenComponent<GridColumn>(409);
            builder.AddAttribute(410, "Width", "5%");
            builder.AddAttribute(411, "ChildContent", (RenderFragment)(columnContent =>
            {
                columnContent.OpenComponent<GridCommandColumns>(412);
                columnContent.AddAttribute(413, "ChildContent", (RenderFragment)(commands =>
                {
                    commands.OpenComponent<GridCommandColumn>(414);
                    commands.AddAttribute(415, "Type", CommandButtonType.Delete);
                    commands.AddAttribute(416, "ButtonOption", new CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" });
                    commands.CloseComponent();
                }));
                columnContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
