/*
 * Builds a partner payment voucher page by writing the Blazor render tree by hand on top of
 * PartnerPaymentBase, which supplies the state (batch, vouchers, comanySettings, To, the flags)
 * and the event handlers. BuildRenderTree wraps the page in an EditForm bound to batch and adds an
 * over-payment confirmation dialog, then a style block. The page body is split into helper
 * builders for the title, the pay button, a voucher card with three input tables, and a bills grid
 * with totals. Inputs write straight back into batch or page properties through their ValueChanged
 * callbacks. Cost center and date changes also call GetBills, and the grid checkboxes call AddBill
 * or HandleSelectAll.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    /// <summary>
    /// Routed renders of this page are placed inside AccountsLayout.
    /// </summary>
    [Layout(typeof(AccountsLayout))]
    public class PartnerPayment : PartnerPaymentBase
    {
        /// <summary>
        /// CSS for the blue-button and white-button classes used by the pay button and the dialog
        /// buttons, plus the text colour of drop-down group headers.
        /// </summary>
        private const string PageStyles = @"<style>
    .e-dropdownbase .e-list-group-item {
        color: black;
    }

    .blue-button {
        background-color: #2699FB;
        color: white;
        border: none;
        font-size: 1.4rem;
        padding: 0.4rem 1.4rem;
        box-shadow: 0px 3px 6px #00000029;
        border-radius: 0.6rem;
        font-weight: bold;
    }

        .blue-button:hover {
            background-color: #007FEB;
        }

    .white-button {
        background-color: white;
        color: #2699FB;
        font-size: 1.4rem;
        box-shadow: 0px 3px 6px #00000029;
        border: 1px solid #BCE0FD;
        border-radius: 0.6rem;
        padding: 0.4rem 1.4rem;
        font-weight: bold;
    }

        .white-button:hover {
            background-color: #eaf6ff;
        }

    .title {
        font-size: 1.6rem;
        font-weight: bold;
        color: #606060;
    }
</style>";

        /// <summary>
        /// Every helper below uses fixed sequence numbers, so each position in the output keeps the
        /// same number on every render; Blazor's diff relies on that to match old and new frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // When Render is false, the form and dialog are skipped and only the style block is
            // emitted.
            if (Render)
            {
                builder.OpenComponent<EditForm>(0);
                // Binding the form to batch makes batch the validated model, so the
                // ValidationMessage for batch.AccountId reports against it and OnValidSubmit
                // reaches PayClickedhandler only after validation passes.
                builder.AddAttribute(1, "Model", batch);
                builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, PayClickedhandler));
                // The EditContext passed to the child content is ignored; inner inputs still get
                // it through the cascading value that EditForm supplies.
                builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => BuildPage));
                builder.CloseComponent();

                // The dialog sits outside the form, so its Pay button does not submit the form and
                // calls HandlePay directly.
                BuildOverPaymentDialog(builder);
            }

            // Uses the highest sequence number in the file so it cannot collide with any frame
            // above, and it is emitted whether or not Render is set.
            builder.AddMarkupContent(389, PageStyles);
        }

        /// <summary>
        /// Looks a label key up in langDictionary through the GetValueOrDefault extension; every
        /// visible label on the page passes through here except the dialog texts.
        /// </summary>
        private string Translate(string key) => DictionaryExtension.GetValueOrDefault(langDictionary, key);

        /// <summary>
        /// Leaves two elements open (the row and its value cell), so every call must be matched by
        /// CloseRow after the value content is added. It uses four sequence numbers:
        /// OpenRow(builder, 32, ...) takes 32 to 35, and the caller continues at 40.
        /// </summary>
        private void OpenRow(RenderTreeBuilder builder, int sequence, string labelKey)
        {
            builder.OpenElement(sequence, "tr");
            builder.OpenElement(sequence + 1, "td");
            builder.AddContent(sequence + 2, Translate(labelKey));
            builder.CloseElement();
            builder.OpenElement(sequence + 3, "td");
        }

        /// <summary>
        /// Closes the value cell first, then the row, matching the two elements OpenRow left open.
        /// </summary>
        private static void CloseRow(RenderTreeBuilder builder)
        {
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Fills the PageTemplate slots: the title at the top left, the submit button at the bottom
        /// left, and the voucher card as the body.
        /// </summary>
        private void BuildPage(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTemplate>(4);
            builder.AddAttribute(5, "BodyPadding", "1rem");
            builder.AddAttribute(6, "TopLeft", (RenderFragment)BuildTitle);
            builder.AddAttribute(15, "BottomLeft", (RenderFragment)BuildPayButton);
            builder.AddAttribute(25, "ChildContent", (RenderFragment)BuildVoucherCard);
            builder.CloseComponent();
        }

        /// <summary>
        /// The title is a link back to BaseRoute, labelled with the translated Heading, followed by
        /// " / " and the translated "New".
        /// </summary>
        private void BuildTitle(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Title>(7);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenElement(9, "a");
                title.AddAttribute(10, "href", BaseRoute);
                title.AddContent(12, Translate(Heading));
                title.CloseElement();
                title.AddContent(13, " / ");
                title.AddContent(14, Translate("New"));
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Because the button has type submit and is rendered inside the EditForm, clicking it runs
        /// validation on batch before PayClickedhandler is called.
        /// </summary>
        private void BuildPayButton(RenderTreeBuilder builder)
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "d-flex justify-content-end");
            builder.OpenElement(19, "button");
            builder.AddAttribute(20, "type", "submit");
            builder.AddAttribute(21, "class", "blue-button");
            builder.AddMarkupContent(23, "<i class=\"fa-solid fa-credit-card-alt\"></i> ");
            builder.AddContent(24, Translate("Pay"));
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Hands each table builder and the bills grid to the VoucherCard slots; the menu shows a
        /// single active "Bills" entry.
        /// </summary>
        private void BuildVoucherCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<VoucherCard>(26);
            builder.AddAttribute(27, "Header", (RenderFragment)(header => header.AddContent(28, Translate("New Receipt"))));
            builder.AddAttribute(29, "FirstTable", (RenderFragment)BuildFirstTable);
            builder.AddAttribute(61, "SecondTable", (RenderFragment)BuildSecondTable);
            builder.AddAttribute(122, "ThirdTable", (RenderFragment)BuildThirdTable);
            builder.AddAttribute(174, "MenuItems", (RenderFragment)(menu =>
            {
                menu.OpenElement(175, "div");
                menu.AddAttribute(176, "class", "active");
                menu.AddContent(178, Translate("Bills"));
                menu.CloseElement();
            }));
            builder.AddAttribute(179, "Grid", (RenderFragment)BuildBillsGrid);
            builder.CloseComponent();
        }

        /// <summary>
        /// Starts with the content returned by PartnerSelection for this page, then adds the
        /// account and description rows.
        /// </summary>
        private void BuildFirstTable(RenderTreeBuilder builder)
        {
            builder.AddContent(30, PartnerSelection(this));

            OpenRow(builder, 32, "Account");
            // The account search receives the batch currency and current account id. A picked
            // account goes to AccountChosen, while AccountIdValueChanged writes the id into
            // batch.AccountId.
            builder.OpenComponent<SearchPaymentAccounts>(40);
            builder.AddAttribute(41, "CurrencyId", batch.CurrencyId);
            builder.AddAttribute(42, "AccountChosen", EventCallback.Factory.Create<BankAndCash>(this, AccountChosen));
            builder.AddAttribute(43, "AccountIdValue", batch.AccountId);
            builder.AddAttribute(44, "AccountIdValueChanged", EventCallback.Factory.Create<short?>(this, value => batch.AccountId = value));
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<short?>>(46);
            // The expression must point at the same batch.AccountId the form validates, or the
            // message would not match the field.
            builder.AddAttribute(47, "For", (Expression<Func<short?>>)(() => batch.AccountId));
            builder.CloseComponent();
            CloseRow(builder);

            OpenRow(builder, 49, "Description");
            builder.OpenComponent<MdTextBox>(57);
            builder.AddAttribute(58, "MaxLength", 500);
            // Decription is the property name on the view model as it stands; the text box limits
            // input to 500 characters.
            builder.AddAttribute(59, "Value", batch.Decription);
            builder.AddAttribute(60, "ValueChanged", EventCallback.Factory.Create<string>(this, value => batch.Decription = value));
            builder.CloseComponent();
            CloseRow(builder);
        }

        /// <summary>
        /// Lays out the amount row, an optional cost center row and the To date row.
        /// </summary>
        private void BuildSecondTable(RenderTreeBuilder builder)
        {
            OpenRow(builder, 62, "Amount");
            // When UsesFxCurrency is true, two boxes sit side by side: the amount in the batch
            // currency and the amount in the main currency. The format shows three decimals
            // followed by the currency name, so 12.5 renders as "12.500" plus that name.
            if (UsesFxCurrency())
            {
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "d-flex");

                builder.OpenComponent<SfNumericTextBox<decimal>>(73);
                builder.AddAttribute(74, "Format", "0.000 " + batch.CurrencyName);
                // OnChange additionally runs HandleAmountChanged, while ValueChanged keeps
                // batch.Amount in step with the box.
                builder.AddAttribute(75, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleAmountChanged));
                builder.AddAttribute(76, "Value", batch.Amount);
                builder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => batch.Amount = value));
                builder.AddAttribute(78, "ValueExpression", (Expression<Func<decimal>>)(() => batch.Amount));
                builder.CloseComponent();

                builder.OpenComponent<SfNumericTextBox<decimal>>(80);
                builder.AddAttribute(81, "Format", "0.000 " + comanySettings.CurrencyName);
                builder.AddAttribute(82, "Value", batch.AmountInMainCurr);
                builder.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => batch.AmountInMainCurr = value));
                builder.AddAttribute(84, "ValueExpression", (Expression<Func<decimal>>)(() => batch.AmountInMainCurr));
                builder.CloseComponent();

                builder.CloseElement();
            }
            else
            {
                // Without a foreign currency, a single unformatted box edits batch.Amount and
                // nothing else reacts to it.
                builder.OpenComponent<SfNumericTextBox<decimal>>(85);
                builder.AddAttribute(86, "Value", batch.Amount);
                builder.AddAttribute(87, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => batch.Amount = value));
                builder.AddAttribute(88, "ValueExpression", (Expression<Func<decimal>>)(() => batch.Amount));
                builder.CloseComponent();
            }
            CloseRow(builder);

            // EnableCostCenteres is nullable, and GetValueOrDefault turns null into false, so the
            // row appears only when the setting is explicitly true.
            if (comanySettings.EnableCostCenteres.GetValueOrDefault())
            {
                OpenRow(builder, 89, "Cost Center");
                // The selected id goes through HandleCostCenterChanged rather than a plain
                // assignment, and OnChange also calls GetBills so the bill list is fetched again
                // for the new cost center.
                builder.OpenComponent<SfComboBox<int?, CostCenterView>>(97);
                builder.AddAttribute(98, "Value", batch.CostCenterId);
                builder.AddAttribute(99, "ValueChanged", EventCallback.Factory.Create<int?>(this, HandleCostCenterChanged));
                builder.AddAttribute(100, "DataSource", costCenters);
                builder.AddAttribute(101, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, GetBills));
                builder.AddAttribute(102, "ChildContent", (RenderFragment)(combo =>
                {
                    combo.OpenComponent<ComboBoxEvents<int?, CostCenterView>>(103);
                    combo.CloseComponent();
                    // Cost centers are grouped under DivisionName, show CostCentreName and use Id
                    // as the bound value.
                    combo.OpenComponent<ComboBoxFieldSettings>(105);
                    combo.AddAttribute(106, "GroupBy", "DivisionName");
                    combo.AddAttribute(107, "Text", "CostCentreName");
                    combo.AddAttribute(108, "Value", "Id");
                    combo.CloseComponent();
                }));
                builder.CloseComponent();
                CloseRow(builder);
            }

            // The date writes into To, and OnChange calls GetBills so bills up to the new date are
            // reloaded.
            OpenRow(builder, 109, "To");
            builder.OpenComponent<SfDatePicker<DateTime>>(117);
            builder.AddAttribute(118, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, GetBills));
            builder.AddAttribute(119, "Value", To);
            builder.AddAttribute(120, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => To = value));
            builder.AddAttribute(121, "ValueExpression", (Expression<Func<DateTime>>)(() => To));
            builder.CloseComponent();
            CloseRow(builder);
        }

        /// <summary>
        /// Shows the currency and external code rows, plus payment type radios for one account
        /// type.
        /// </summary>
        private void BuildThirdTable(RenderTreeBuilder builder)
        {
            OpenRow(builder, 123, "Currency");
            // The currency picker gets the current currency and partner; a chosen currency is
            // handled by CurrencyChanged.
            builder.OpenComponent<PartnerCurrencies>(131);
            builder.AddAttribute(132, "CurrencyId", batch.CurrencyId);
            builder.AddAttribute(133, "PartnerId", batch.PartnerId);
            builder.AddAttribute(134, "CurrencySelected", EventCallback.Factory.Create<Currencies>(this, CurrencyChanged));
            builder.CloseComponent();
            CloseRow(builder);

            OpenRow(builder, 136, "External Code");
            builder.OpenComponent<SfTextBox>(144);
            builder.AddAttribute(145, "Value", batch.ExternalCode);
            builder.AddAttribute(146, "ValueChanged", EventCallback.Factory.Create<string>(this, value => batch.ExternalCode = value));
            builder.AddAttribute(147, "ValueExpression", (Expression<Func<string>>)(() => batch.ExternalCode));
            builder.CloseComponent();
            CloseRow(builder);

            // The payment type row is shown only when batch.AccountTypeId equals 2; for any other
            // value it is left out entirely.
            if (batch.AccountTypeId == 2)
            {
                OpenRow(builder, 148, "Payment Type");
                builder.OpenElement(156, "div");
                builder.AddAttribute(157, "class", "d-flex gap-3");
                // The first radio takes sequences 159 to 165, so the second starts at 167 without
                // overlap.
                AddPaymentTypeRadio(builder, 159, "Cheque", "1");
                AddPaymentTypeRadio(builder, 167, "Transfer", "2");
                builder.CloseElement();
                CloseRow(builder);
            }
        }

        /// <summary>
        /// Both radios share the Name "payment", so they form one group. Each radio's Checked and
        /// CheckedChanged are bound to batch.PaymentTypeId, so picking one stores the selection
        /// there. It uses sequence to sequence+6.
        /// </summary>
        private void AddPaymentTypeRadio(RenderTreeBuilder builder, int sequence, string label, string value)
        {
            builder.OpenComponent<SfRadioButton<byte?>>(sequence);
            builder.AddAttribute(sequence + 1, "Label", label);
            builder.AddAttribute(sequence + 2, "Name", "payment");
            builder.AddAttribute(sequence + 3, "Value", value);
            builder.AddAttribute(sequence + 4, "Checked", batch.PaymentTypeId);
            builder.AddAttribute(sequence + 5, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, selected => batch.PaymentTypeId = selected));
            builder.AddAttribute(sequence + 6, "CheckedExpression", (Expression<Func<byte?>>)(() => batch.PaymentTypeId));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the bills grid over vouchers, then a read-only box showing the selected bills'
        /// balance with a copy icon.
        /// </summary>
        private void BuildBillsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<CheckedVoucher>>(180);
            builder.AddAttribute(181, "AllowResizing", true);
            builder.AddAttribute(182, "DataSource", vouchers);
            builder.AddAttribute(183, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridColumns>(184);
                grid.AddAttribute(185, "ChildContent", (RenderFragment)BuildBillColumns);
                grid.CloseComponent();
                grid.OpenComponent<GridAggregates>(307);
                grid.AddAttribute(308, "ChildContent", (RenderFragment)BuildBillAggregates);
                grid.CloseComponent();
            }));
            // Stores the rendered grid instance in Grid each time the component is created, so the
            // base class can call into it.
            builder.AddComponentReferenceCapture(334, component => Grid = (SfGrid<CheckedVoucher>)component);
            builder.CloseComponent();

            builder.OpenElement(336, "div");
            builder.AddAttribute(337, "class", "d-flex justify-content-end");
            builder.AddAttribute(338, "style", "margin-top:2rem;");
            builder.OpenElement(340, "div");
            builder.AddAttribute(341, "class", "d-flex flex-column gap-2");
            builder.OpenElement(343, "div");
            builder.AddAttribute(344, "class", "fw-bold align-content-start");
            builder.AddContent(346, Translate("Selected Bills Balance"));
            builder.CloseElement();
            builder.OpenElement(348, "div");
            builder.AddAttribute(349, "class", "d-flex align-items-center gap-2");
            builder.OpenComponent<SfNumericTextBox<decimal>>(351);
            // SelectedBillsTotalBalance is only displayed here; Enabled false stops the user from
            // editing it.
            builder.AddAttribute(352, "Value", SelectedBillsTotalBalance);
            builder.AddAttribute(353, "Enabled", false);
            builder.CloseComponent();
            builder.OpenElement(355, "div");
            // Clicking the copy icon runs CopySelectedAmount.
            builder.AddAttribute(356, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CopySelectedAmount));
            builder.AddMarkupContent(358, "<i class=\"fa-regular fa-copy\" style=\"font-size:1.3rem; color:#2699FB;\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Defines the bill columns: the selection checkbox, code, date, amounts in the main
        /// currency, an optional refundable column, the foreign amount and the status tag.
        /// </summary>
        private void BuildBillColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<GridColumn>(186);
            columns.AddAttribute(187, "AllowEditing", true);
            columns.AddAttribute(188, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            columns.AddAttribute(189, "Field", "Checked");
            // Each row checkbox updates item.Checked through CheckedChanged and also calls
            // AddBill(item) through ValueChange, so one toggle triggers both callbacks.
            columns.AddAttribute(190, "Template", (RenderFragment<object>)(context => cell =>
            {
                var item = context as CheckedVoucher;
                cell.OpenComponent<SfCheckBox<bool>>(191);
                cell.AddAttribute(192, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, () => AddBill(item)));
                cell.AddAttribute(193, "Checked", item.Checked);
                cell.AddAttribute(194, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => item.Checked = value));
                cell.AddAttribute(195, "CheckedExpression", (Expression<Func<bool>>)(() => item.Checked));
                cell.CloseComponent();
            }));
            // The header checkbox shows SelectAll but has no CheckedChanged, so SelectAll changes
            // only through HandleSelectAll.
            columns.AddAttribute(196, "HeaderTemplate", (RenderFragment<object>)(context => header =>
            {
                header.OpenComponent<SfCheckBox<bool>>(197);
                header.AddAttribute(198, "Checked", SelectAll);
                header.AddAttribute(199, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, HandleSelectAll));
                header.CloseComponent();
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(201);
            columns.AddAttribute(202, "Field", "VoucherCode");
            // The translated "Bill No" text gets a trailing dot appended.
            columns.AddAttribute(203, "HeaderText", Translate("Bill No") + ".");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(205);
            columns.AddAttribute(206, "Field", "VoucherDate");
            columns.AddAttribute(207, "HeaderText", Translate("Date"));
            columns.AddAttribute(208, "Template", (RenderFragment<object>)(context => cell =>
            {
                var voucher = context as CheckedVoucher;
                cell.OpenElement(209, "span");
                // ToShortDateString formats with the current culture, so the date layout follows
                // the user's culture settings.
                cell.AddContent(211, voucher.VoucherDate.ToShortDateString());
                cell.CloseElement();
            }));
            columns.CloseComponent();

            // Each column shows one amount from the row, rounded to the company's decimal places,
            // followed by the separator and the company currency name. AmountPaid is cast to
            // decimal before rounding.
            AddMainCurrencyColumn(columns, 213, "TaxExcluded", "Tax Excluded", voucher => voucher.TaxExcluded, "  ");
            AddMainCurrencyColumn(columns, 223, "Tax", "Tax", voucher => voucher.Tax, "  ");
            AddMainCurrencyColumn(columns, 233, "Total", "Total", voucher => voucher.Total, "  ");
            AddMainCurrencyColumn(columns, 243, "AmountPaid", "Paid", voucher => (decimal)voucher.AmountPaid, "  ");

            // When the flag is set, a linked bill shows AmountPaidInLinkedBills and an unlinked
            // one shows its Total as the refundable amount.
            if (ShowAmountPaidInLinkedBills)
            {
                AddMainCurrencyColumn(columns, 252, "AmountPaidInLinkedBills", "Refundable Amount",
                    voucher => voucher.IsLinked ? voucher.AmountPaidInLinkedBills : voucher.Total, " ");
            }

            AddMainCurrencyColumn(columns, 266, "Balance", "Balance", voucher => voucher.Balance, "  ");

            columns.OpenComponent<GridColumn>(276);
            // This column is visible only when the batch currency differs from the company's main
            // currency. It rounds to the batch's decimal places and shows the batch currency name
            // instead of the company's.
            columns.AddAttribute(277, "Visible", comanySettings.MainCurrencyId != batch.CurrencyId);
            columns.AddAttribute(278, "Field", "FxAmount");
            columns.AddAttribute(279, "HeaderText", Translate("FxAmount"));
            columns.AddAttribute(280, "Template", (RenderFragment<object>)(context => cell =>
            {
                var voucher = context as CheckedVoucher;
                cell.OpenElement(281, "span");
                cell.AddContent(283, Math.Round(voucher.FxAmount, batch.DecimalPlaces));
                cell.AddContent(284, "  ");
                cell.AddContent(285, batch.CurrencyName);
                cell.CloseElement();
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(287);
            columns.AddAttribute(288, "Field", "StatusName");
            columns.AddAttribute(289, "HeaderText", Translate("Status"));
            columns.AddAttribute(290, "Template", (RenderFragment<object>)(context => cell =>
            {
                var voucher = context as CheckedVoucher;
                string style;
                // StatusId 3 and 4 each get their own background colour; any other id, including
                // unknown ones, falls through to the third colour.
                if (voucher.StatusId == 3)
                {
                    style = "background: #FFE18A; border-radius: 5px;";
                }
                else if (voucher.StatusId == 4)
                {
                    style = "background-color:#67C8AB; border-radius: 5px;";
                }
                else
                {
                    style = "background-color:#FB8792; border-radius:5px;";
                }
                cell.OpenElement(291, "span");
                cell.AddAttribute(292, "class", "tag");
                cell.AddAttribute(293, "style", style);
                // The status name itself is used as the translation key.
                cell.AddContent(295, Translate(voucher.StatusName));
                cell.CloseElement();
            }));
            columns.CloseComponent();
        }

        /// <summary>
        /// Uses sequence to sequence+7, so callers space their bases at least eight apart.
        /// Math.Round uses banker's rounding by default, so 2.345 at two places gives 2.34 and
        /// 2.355 gives 2.36.
        /// </summary>
        private void AddMainCurrencyColumn(RenderTreeBuilder columns, int sequence, string field, string headerKey, Func<CheckedVoucher, decimal> amount, string separator)
        {
            columns.OpenComponent<GridColumn>(sequence);
            columns.AddAttribute(sequence + 1, "Field", field);
            columns.AddAttribute(sequence + 2, "HeaderText", Translate(headerKey));
            columns.AddAttribute(sequence + 3, "Template", (RenderFragment<object>)(context => cell =>
            {
                var voucher = context as CheckedVoucher;
                cell.OpenElement(sequence + 4, "span");
                cell.AddContent(sequence + 5, Math.Round(amount(voucher), comanySettings.DecimalPlaces));
                cell.AddContent(sequence + 6, separator);
                cell.AddContent(sequence + 7, comanySettings.CurrencyName);
                cell.CloseElement();
            }));
            columns.CloseComponent();
        }

        /// <summary>
        /// Adds footer totals for the Balance and FxAmount columns; each footer template replaces
        /// the 0.000 format with its own rounding and currency name.
        /// </summary>
        private void BuildBillAggregates(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridAggregate>(309);
            builder.AddAttribute(310, "ChildContent", (RenderFragment)(aggregate =>
            {
                aggregate.OpenComponent<GridAggregateColumns>(311);
                aggregate.AddAttribute(312, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridAggregateColumn>(313);
                    columns.AddAttribute(314, "Field", "Balance");
                    columns.AddAttribute(315, "Type", AggregateType.Sum);
                    columns.AddAttribute(316, "Format", "0.000");
                    columns.AddAttribute(317, "FooterTemplate", (RenderFragment<object>)(context => footer =>
                    {
                        // The balance total comes from the grid's own Sum aggregate, converted to
                        // decimal and rounded to the company's decimal places.
                        decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                        footer.OpenElement(318, "div");
                        footer.AddContent(320, Math.Round(sum, comanySettings.DecimalPlaces));
                        footer.AddContent(321, " ");
                        footer.AddContent(322, comanySettings.CurrencyName);
                        footer.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridAggregateColumn>(324);
                    columns.AddAttribute(325, "Field", "FxAmount");
                    columns.AddAttribute(326, "Type", AggregateType.Sum);
                    columns.AddAttribute(327, "Format", "0.000");
                    columns.AddAttribute(328, "FooterTemplate", (RenderFragment<object>)(context => footer =>
                    {
                        // This total ignores the aggregate context and recomputes from vouchers,
                        // dividing each balance by batch.Rate: balances 100 and 50 at rate 2 give
                        // 75. A rate of zero makes the decimal division throw.
                        decimal sum = vouchers.Sum(voucher => voucher.Balance / batch.Rate);
                        footer.OpenElement(329, "div");
                        footer.AddContent(331, Math.Round(sum, batch.DecimalPlaces));
                        footer.AddContent(332, "  ");
                        footer.AddContent(333, batch.CurrencyName);
                        footer.CloseElement();
                    }));
                    columns.CloseComponent();
                }));
                aggregate.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows a modal, draggable confirmation that stays open while ShowOverPaymentWarning is
        /// true; the close icon sets the flag back through VisibleChanged. Its texts are not passed
        /// through Translate.
        /// </summary>
        private void BuildOverPaymentDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(359);
            builder.AddAttribute(360, "Width", "300px");
            builder.AddAttribute(361, "AllowDragging", true);
            builder.AddAttribute(362, "IsModal", true);
            builder.AddAttribute(363, "ShowCloseIcon", true);
            builder.AddAttribute(364, "Visible", ShowOverPaymentWarning);
            builder.AddAttribute(365, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowOverPaymentWarning = value));
            builder.AddAttribute(366, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(367);
                dialog.AddAttribute(368, "Header", (RenderFragment)(header => header.AddContent(369, "Confirmation")));
                dialog.AddAttribute(370, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(371, "div");
                    content.AddAttribute(372, "class", "d-flex flex-column gap-5");
                    content.AddMarkupContent(374, "<div>the extra amount will be used to create a credit note, do you still want to continue</div>");
                    content.OpenElement(375, "div");
                    content.AddAttribute(376, "class", "d-flex justify-content-end gap-2");

                    content.OpenElement(378, "button");
                    // Confirming calls HandlePay directly, skipping the form's submit path.
                    content.AddAttribute(379, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandlePay));
                    content.AddAttribute(380, "class", "blue-button");
                    content.AddContent(382, "Pay");
                    content.CloseElement();

                    content.OpenElement(384, "button");
                    // Cancel only clears the flag, which hides the dialog without paying.
                    content.AddAttribute(385, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowOverPaymentWarning = false));
                    content.AddAttribute(386, "class", "white-button");
                    content.AddContent(388, "Cancel");
                    content.CloseElement();

                    content.CloseElement();
                    content.CloseElement();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
