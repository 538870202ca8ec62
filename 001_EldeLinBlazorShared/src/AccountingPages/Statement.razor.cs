/*
 * Renders a partner account statement page. A permission wrapper keyed by ScreenCode holds a page
 * template, and separate methods build its title, search box, date and draft filters, print and
 * Excel buttons, and voucher grid. The filter controls write into From, To, ShowDrafts and
 * paginationParams, all inherited from StatementsBase. GetBills runs when the user searches,
 * clicks Apply or toggles the draft box. The grid groups vouchers by currency and draws
 * per-currency and overall footers. The overall balance footer reads the debit and credit totals
 * that two other footer templates store in DebitCumi and CreditCumi, so it is only current after
 * those templates have run.
 */
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Blazor.Grids;
using System.Collections;
using System.Dynamic;
using System.Text.Json;
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    /// <summary>
    /// Shown inside AccountsLayout. The page's data, filters and handlers come from StatementsBase;
    /// this class builds only the render tree from them.
    /// </summary>
    [Layout(typeof(AccountsLayout))]
    public class StatementComp : StatementsBase
    {
        /// <summary>
        /// Written as a value-less attribute name on every element this component opens. The same
        /// text is also hard-coded in the literal markup of the VoucherCode template, so both must
        /// be changed together.
        /// </summary>
        private const string ScopeId = "b-w1pv33y46i";

        /// <summary>
        /// The sequence numbers passed to the builder are fixed per call site and let the renderer
        /// match frames between renders. A new element needs a number not already used in this
        /// file, and existing numbers should stay as they are.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Perm receives the ScreenCode and calls the child fragment with a dictionary of
            // permissions. The page is only built through that fragment.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", ScreenCode);
            builder.AddAttribute(2, "ChildContent", new RenderFragment<Dictionary<string, string>>(perms => permBuilder =>
            {
                // Until the base class sets Render to true, Perm's content is empty. None of the
                // slot methods below run, and the grid and its reference are not created.
                if (!Render)
                    return;

                // Each of the five PageTemplate slots is filled by one of the Build methods below
                // and passed as a method-group RenderFragment.
                permBuilder.OpenComponent<PageTemplate>(3);
                permBuilder.AddAttribute(4, "TopLeft", (RenderFragment)BuildTopLeft);
                permBuilder.AddAttribute(13, "TopRight", (RenderFragment)BuildTopRight);
                permBuilder.AddAttribute(21, "BottomLeft", (RenderFragment)BuildBottomLeft);
                permBuilder.AddAttribute(57, "BottomRight", (RenderFragment)BuildBottomRight);
                permBuilder.AddAttribute(66, "ChildContent", (RenderFragment)BuildGrid);
                permBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The title is a link back to BaseRoute followed by the partner name. The link text's
        /// lookup key is built from PartnerType plus " Statements", so a PartnerType of "Client"
        /// looks up "Client Statements", and every partner type used needs its own entry in
        /// langDictionary.
        /// </summary>
        private void BuildTopLeft(RenderTreeBuilder builder)
        {
            builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.Layouts.Title>(5);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.OpenElement(7, "a");
                titleBuilder.AddAttribute(8, "href", BaseRoute);
                titleBuilder.AddAttribute(9, ScopeId);
                titleBuilder.AddContent(10, langDictionary[PartnerType + " Statements"]);
                titleBuilder.CloseElement();
                titleBuilder.AddMarkupContent(11, " > ");
                titleBuilder.AddContent(12, PartnerName);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The search box sits in an EditForm whose model is paginationParams. Typing only updates
        /// SearchString through ValueChanged, and the list is reloaded when SearchBar2 raises
        /// HandleSearch, which calls GetBills with the search text.
        /// </summary>
        private void BuildTopRight(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(14);
            builder.AddAttribute(15, "Model", paginationParams);
            builder.AddAttribute(16, "ChildContent", new RenderFragment<EditContext>(context => formBuilder =>
            {
                formBuilder.OpenComponent<SearchBar2>(17);
                formBuilder.AddAttribute(18, "HandleSearch", EventCallback.Factory.Create<string>(this, GetBills));
                formBuilder.AddAttribute(19, "Value", paginationParams.SearchString);
                formBuilder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => paginationParams.SearchString = value));
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Holds the From and To pickers, the Apply button and the draft checkbox in one flex row.
        /// Changing a date only updates From or To through ValueChanged, and nothing reloads until
        /// Apply calls GetBills.
        /// </summary>
        private void BuildBottomLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "d-flex align-items-center gap-4");
            builder.AddAttribute(24, ScopeId);

            builder.OpenElement(25, "span");
            builder.AddAttribute(26, ScopeId);
            builder.AddContent(27, langDictionary["From"]);
            builder.AddContent(28, ": ");
            // ValueExpression points at the same property as Value so the picker can identify the
            // field it is bound to. Both must name From here, and To in the second picker.
            builder.OpenComponent<SfDatePicker<DateTime>>(29);
            builder.AddAttribute(30, "Value", From);
            builder.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => From = value));
            builder.AddAttribute(32, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateTime>>)(() => From));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(34, "span");
            builder.AddAttribute(35, ScopeId);
            builder.AddContent(36, langDictionary["To"]);
            builder.AddContent(37, ": ");
            builder.OpenComponent<SfDatePicker<DateTime>>(38);
            builder.AddAttribute(39, "Value", To);
            builder.AddAttribute(40, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => To = value));
            builder.AddAttribute(41, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateTime>>)(() => To));
            builder.CloseComponent();
            builder.CloseElement();

            // Apply reloads the list with the current From, To and ShowDrafts values by calling
            // GetBills with no argument.
            builder.OpenComponent<MdButton>(43);
            builder.AddAttribute(44, "OnClick", EventCallback.Factory.Create(this, GetBills));
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddContent(46, langDictionary["Apply"]);
            }));
            builder.CloseComponent();

            builder.OpenElement(48, "span");
            builder.AddAttribute(49, ScopeId);
            builder.AddContent(50, langDictionary["Show Drafts"]);
            builder.AddContent(51, ": ");
            // The checkbox gets two handlers. CheckedChanged stores the new state in ShowDrafts,
            // and onchange calls GetBills with the change arguments, so a toggle both updates the
            // flag and reloads the statement.
            builder.OpenComponent<SfCheckBox<bool>>(52);
            builder.AddAttribute(53, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, GetBills));
            builder.AddAttribute(54, "Checked", ShowDrafts);
            builder.AddAttribute(55, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => ShowDrafts = value));
            builder.AddAttribute(56, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => ShowDrafts));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The print component gets a statement URL for the current partner Id built from the
        /// current filter values. The second button starts the Excel export of the grid data.
        /// </summary>
        private void BuildBottomRight(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PrintReportV2>(58);
            // The dates are written as yyyy-MM-dd whatever the culture; bool values go out as
            // "True" or "False".
            builder.AddAttribute(59, "Url", $"api/Statement/{Id}?From={From.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture)}&To={To.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture)}&Print={true}&ShowDraft={ShowDrafts}&IsClient={IsClient}");
            builder.CloseComponent();

            // The green Excel icon button has no text. ExcelExport is wrapped in a lambda so its
            // return value is ignored by the callback.
            builder.OpenComponent<MdButton>(61);
            builder.AddAttribute(62, "FontSize", 2d);
            builder.AddAttribute(63, "IconClass", "fa-solid fa-file-excel");
            builder.AddAttribute(64, "Color", MdButton.Colors.Green);
            builder.AddAttribute(65, "OnClick", EventCallback.Factory.Create(this, () => ExcelExport()));
            builder.CloseComponent();
        }

        /// <summary>
        /// The statement grid is bound to voucherHeaderDtos. It offers grouping, checkbox
        /// filtering, a column chooser toolbar, and Excel and PDF export. It opens already grouped
        /// by CurrencyName with the drop area hidden, so users cannot drag other columns into the
        /// grouping.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<StatementVoucher>>(67);
            builder.AddAttribute(68, "AllowGrouping", true);
            builder.AddAttribute(69, "AllowFiltering", true);
            builder.AddAttribute(70, "ID", "Grid");
            builder.AddAttribute(71, "DataSource", voucherHeaderDtos);
            builder.AddAttribute(72, "Height", "100%");
            builder.AddAttribute(73, "AllowExcelExport", true);
            builder.AddAttribute(74, "AllowPdfExport", true);
            builder.AddAttribute(75, "ShowColumnChooser", true);
            builder.AddAttribute(76, "Toolbar", new List<string>() { "ColumnChooser" });
            builder.AddAttribute(77, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                // Grid events connect the grid to handlers outside this file.
                // ExcelQueryCellInfoHandler runs per cell during Excel export, ToolbarClick
                // handles the toolbar, and GoToBill runs when a row is clicked.
                gridBuilder.OpenComponent<GridEvents<StatementVoucher>>(78);
                gridBuilder.AddAttribute(79, "ExcelQueryCellInfoEvent", new Action<ExcelQueryCellInfoEventArgs<StatementVoucher>>(ExcelQueryCellInfoHandler));
                gridBuilder.AddAttribute(80, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClick));
                gridBuilder.AddAttribute(81, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<StatementVoucher>>(this, GoToBill));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridFilterSettings>(83);
                gridBuilder.AddAttribute(84, "Type", Syncfusion.Blazor.Grids.FilterType.CheckBox);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridGroupSettings>(86);
                gridBuilder.AddAttribute(87, "ShowDropArea", false);
                gridBuilder.AddAttribute(88, "Columns", new string[] { "CurrencyName" });
                // The group caption casts its context to CaptionTemplateContext and shows the
                // translated word "Currency" with the group key, which is the currency name of
                // that group. GetValueOrDefault is used for this lookup instead of the indexer
                // used elsewhere.
                gridBuilder.AddAttribute(89, "CaptionTemplate", new RenderFragment<object>(context => captionBuilder =>
                {
                    var caption = context as CaptionTemplateContext;
                    captionBuilder.OpenElement(90, "div");
                    captionBuilder.AddAttribute(91, ScopeId);
                    captionBuilder.AddContent(92, DictionaryExtension.GetValueOrDefault(langDictionary, "Currency"));
                    captionBuilder.AddContent(93, " - ");
                    captionBuilder.AddContent(94, caption.Key);
                    captionBuilder.CloseElement();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(96);
                gridBuilder.AddAttribute(97, "ChildContent", (RenderFragment)BuildColumns);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridAggregates>(169);
                gridBuilder.AddAttribute(170, "ChildContent", (RenderFragment)(aggregatesBuilder =>
                {
                    aggregatesBuilder.OpenComponent<GridAggregate>(171);
                    aggregatesBuilder.AddAttribute(172, "ChildContent", (RenderFragment)(aggregateBuilder =>
                    {
                        aggregateBuilder.OpenComponent<GridAggregateColumns>(173);
                        aggregateBuilder.AddAttribute(174, "ChildContent", (RenderFragment)BuildAggregateColumns);
                        aggregateBuilder.CloseComponent();
                    }));
                    aggregatesBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            // Stores the created grid in Grid after it renders. Before the first render, or while
            // Render is false, Grid has not been assigned by this code.
            builder.AddComponentReferenceCapture(249, value => Grid = (SfGrid<StatementVoucher>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the visible columns, each with a template that casts the row context to
        /// StatementVoucher and writes its own formatted span. Grid sorting and filtering still use
        /// the Field value, not the template text.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(98);
            builder.AddAttribute(99, "Field", "VoucherCode");
            builder.AddAttribute(100, "HeaderText", langDictionary["From"] + ".");
            builder.AddAttribute(101, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                var voucher = context as StatementVoucher;
                // A voucher with no code shows a single slash instead of an empty cell.
                if (voucher.VoucherCode == null)
                {
                    cellBuilder.AddMarkupContent(102, "<span b-w1pv33y46i>/</span>");
                    return;
                }
                cellBuilder.OpenElement(103, "span");
                cellBuilder.AddAttribute(104, ScopeId);
                cellBuilder.AddContent(105, voucher.VoucherCode);
                cellBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(107);
            builder.AddAttribute(108, "Field", "VoucherDate");
            builder.AddAttribute(109, "HeaderText", langDictionary["Date"]);
            builder.AddAttribute(110, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                var voucher = context as StatementVoucher;
                cellBuilder.OpenElement(111, "span");
                cellBuilder.AddAttribute(112, ScopeId);
                // ToShortDateString formats with the current culture, so the same date appears
                // differently depending on the user's culture settings.
                cellBuilder.AddContent(113, voucher.VoucherDate.ToShortDateString());
                cellBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(115);
            builder.AddAttribute(116, "Field", "Debit");
            builder.AddAttribute(117, "HeaderText", langDictionary["Debit"]);
            builder.AddAttribute(118, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                var voucher = context as StatementVoucher;
                cellBuilder.OpenElement(119, "span");
                cellBuilder.AddAttribute(120, ScopeId);
                // Debit, Credit and AccBalance are rounded to the company's DecimalPlaces and
                // labelled with the company currency. Math.Round on a decimal rounds halves to
                // even by default, so with two places 12.345 shows as 12.34 and 12.355 as 12.36.
                cellBuilder.AddContent(121, Math.Round(voucher.Debit, (int)company.DecimalPlaces));
                cellBuilder.AddContent(122, " ");
                cellBuilder.AddContent(123, company.CurrencyName);
                cellBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(125);
            builder.AddAttribute(126, "Field", "Credit");
            builder.AddAttribute(127, "HeaderText", langDictionary["Credit"]);
            builder.AddAttribute(128, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                var voucher = context as StatementVoucher;
                cellBuilder.OpenElement(129, "span");
                cellBuilder.AddAttribute(130, ScopeId);
                cellBuilder.AddContent(131, Math.Round(voucher.Credit, company.DecimalPlaces));
                cellBuilder.AddContent(132, " ");
                cellBuilder.AddContent(133, company.CurrencyName);
                cellBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(135);
            builder.AddAttribute(136, "Field", "FxAmount");
            builder.AddAttribute(137, "HeaderText", langDictionary["FxAmount"]);
            builder.AddAttribute(138, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                var voucher = context as StatementVoucher;
                cellBuilder.OpenElement(139, "span");
                cellBuilder.AddAttribute(140, ScopeId);
                // FxAmount uses the voucher's own DecimalPlaces and CurrencyName, not the
                // company's, so each row shows the amount in its foreign currency. For example,
                // 99.5 with zero places rounds to 100.
                cellBuilder.AddContent(141, Math.Round(voucher.FxAmount, (int)voucher.DecimalPlaces));
                cellBuilder.AddContent(142, " ");
                cellBuilder.AddContent(143, voucher.CurrencyName);
                cellBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(145);
            builder.AddAttribute(146, "Field", "AccBalance");
            builder.AddAttribute(147, "HeaderText", langDictionary["Balance"]);
            builder.AddAttribute(148, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                var voucher = context as StatementVoucher;
                cellBuilder.OpenElement(149, "span");
                cellBuilder.AddAttribute(150, ScopeId);
                cellBuilder.AddContent(151, Math.Round(voucher.AccBalance, company.DecimalPlaces));
                cellBuilder.AddContent(152, " ");
                cellBuilder.AddContent(153, company.CurrencyName);
                cellBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(155);
            builder.AddAttribute(156, "Field", "StatusName");
            builder.AddAttribute(157, "HeaderText", langDictionary["Status"]);
            builder.AddAttribute(158, "Template", new RenderFragment<object>(context => cellBuilder =>
            {
                var voucher = context as StatementVoucher;
                // Status is drawn by the shared Status component for the "ACC" module. The status
                // name shown is looked up in langDictionary, so every StatusName coming from the
                // data needs a translation entry.
                cellBuilder.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.Status>(159);
                cellBuilder.AddAttribute(160, "ModuleCode", "ACC");
                cellBuilder.AddAttribute(161, "StatusId", voucher.StatusId);
                cellBuilder.AddAttribute(162, "StatusName", langDictionary[voucher.StatusName]);
                cellBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // This hidden CurrencyName column gives the grid a field to group by. It must stay in
            // the column list for the initial grouping by currency to work.
            builder.OpenComponent<GridColumn>(164);
            builder.AddAttribute(165, "Field", "CurrencyName");
            builder.AddAttribute(166, "Visible", false);
            builder.AddAttribute(167, "EnableGroupByFormat", true);
            builder.CloseComponent();
        }

        /// <summary>
        /// Declares footer totals and per-currency group footers. Each template computes and
        /// formats its own text; the "0.000" Format is not what appears on screen.
        /// </summary>
        private void BuildAggregateColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridAggregateColumn>(175);
            builder.AddAttribute(176, "Field", "Credit");
            builder.AddAttribute(177, "Type", AggregateType.Sum);
            builder.AddAttribute(178, "Format", "0.000");
            builder.AddAttribute(179, "FooterTemplate", new RenderFragment<object>(context => footerBuilder =>
            {
                // The Credit sum is kept in CreditCumi so the overall balance footer below can
                // reuse it.
                decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                CreditCumi = sum;
                footerBuilder.OpenElement(180, "div");
                footerBuilder.AddAttribute(181, ScopeId);
                footerBuilder.AddContent(182, Math.Round(CreditCumi, company.DecimalPlaces));
                footerBuilder.AddContent(183, " ");
                footerBuilder.AddContent(184, company.CurrencyName);
                footerBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridAggregateColumn>(186);
            builder.AddAttribute(187, "Field", "Debit");
            builder.AddAttribute(188, "Type", AggregateType.Sum);
            builder.AddAttribute(189, "Format", "0.000");
            builder.AddAttribute(190, "FooterTemplate", new RenderFragment<object>(context => footerBuilder =>
            {
                // The Debit sum is kept in DebitCumi for the same reason.
                decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                DebitCumi = sum;
                footerBuilder.OpenElement(191, "div");
                footerBuilder.AddAttribute(192, ScopeId);
                footerBuilder.AddContent(193, Math.Round(DebitCumi, company.DecimalPlaces));
                footerBuilder.AddContent(194, " ");
                footerBuilder.AddContent(195, company.CurrencyName);
                footerBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridAggregateColumn>(197);
            builder.AddAttribute(198, "Field", "AccBalance");
            builder.AddAttribute(199, "Type", AggregateType.Sum);
            builder.AddAttribute(200, "Format", "0.000");
            builder.AddAttribute(201, "FooterTemplate", new RenderFragment<object>(context => footerBuilder =>
            {
                footerBuilder.OpenElement(202, "div");
                footerBuilder.AddAttribute(203, ScopeId);
                // The overall balance is not the sum of AccBalance. It is the stored debit total
                // minus the credit total, so debits of 1500 and credits of 400 show 1100. It uses
                // whatever those two templates last stored, so it is current only after they have
                // rendered.
                footerBuilder.AddContent(204, Math.Round(DebitCumi - CreditCumi, company.DecimalPlaces));
                footerBuilder.AddContent(205, " ");
                footerBuilder.AddContent(206, company.CurrencyName);
                footerBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridAggregateColumn>(208);
            builder.AddAttribute(209, "Field", "Credit");
            builder.AddAttribute(210, "Type", AggregateType.Sum);
            builder.AddAttribute(211, "Format", "0.000");
            // Per-currency group footers for Credit and Debit show the group's own sum, rounded
            // and labelled with company settings like the row cells.
            builder.AddAttribute(212, "GroupFooterTemplate", new RenderFragment<object>(context => footerBuilder =>
            {
                decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                footerBuilder.OpenElement(213, "div");
                footerBuilder.AddAttribute(214, ScopeId);
                footerBuilder.AddContent(215, Math.Round(sum, company.DecimalPlaces));
                footerBuilder.AddContent(216, " ");
                footerBuilder.AddContent(217, company.CurrencyName);
                footerBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridAggregateColumn>(219);
            builder.AddAttribute(220, "Field", "Debit");
            builder.AddAttribute(221, "Type", AggregateType.Sum);
            builder.AddAttribute(222, "Format", "0.000");
            builder.AddAttribute(223, "GroupFooterTemplate", new RenderFragment<object>(context => footerBuilder =>
            {
                decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                footerBuilder.OpenElement(224, "div");
                footerBuilder.AddAttribute(225, ScopeId);
                footerBuilder.AddContent(226, Math.Round(sum, company.DecimalPlaces));
                footerBuilder.AddContent(227, " ");
                footerBuilder.AddContent(228, company.CurrencyName);
                footerBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridAggregateColumn>(230);
            builder.AddAttribute(231, "Field", "FxAmount");
            builder.AddAttribute(232, "Type", AggregateType.Sum);
            // The FxAmount group footer sums within one currency group. It rounds using the
            // DecimalPlaces of the first voucher whose CurrencyName matches the group key, falling
            // back to the company's DecimalPlaces when none matches. For example, a "USD" group
            // whose first USD voucher has 2 places shows 2 places. A null key shows the company
            // currency name.
            builder.AddAttribute(233, "GroupFooterTemplate", new RenderFragment<object>(context => footerBuilder =>
            {
                var SumValue = context as AggregateTemplateContext;
                decimal sum = Convert.ToDecimal(SumValue.Sum);
                footerBuilder.OpenElement(234, "div");
                footerBuilder.AddAttribute(235, ScopeId);
                footerBuilder.AddContent(236, Math.Round(sum, voucherHeaderDtos.FirstOrDefault(v => v.CurrencyName == SumValue.Key)?.DecimalPlaces ?? company.DecimalPlaces));
                footerBuilder.AddContent(237, " ");
                footerBuilder.AddContent(238, SumValue.Key ?? company.CurrencyName);
                footerBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridAggregateColumn>(240);
            builder.AddAttribute(241, "Field", "AccBalance");
            builder.AddAttribute(242, "Type", AggregateType.Sum);
            builder.AddAttribute(243, "GroupFooterTemplate", new RenderFragment<object>(context => footerBuilder =>
            {
                var SumValue = context as AggregateTemplateContext;
                // The AccBalance group footer ignores the computed sum and shows the running
                // balance of the latest-dated voucher in the group's currency. OrderBy is stable,
                // so among vouchers with the same date the last one in list order wins. If no
                // voucher matches the key, it shows 0.
                decimal lastBalance = voucherHeaderDtos.OrderBy(v => v.VoucherDate).LastOrDefault(v => v.CurrencyName == SumValue.Key)?.AccBalance ?? 0m;
                footerBuilder.OpenElement(244, "div");
                footerBuilder.AddAttribute(245, ScopeId);
                // Rounding and label follow the same rule as the FxAmount group footer: decimals
                // from the first voucher of that currency, otherwise the company's, with the key
                // or the company currency as the label.
                footerBuilder.AddContent(246, Math.Round(lastBalance, voucherHeaderDtos.FirstOrDefault(v => v.CurrencyName == SumValue.Key)?.DecimalPlaces ?? company.DecimalPlaces));
                footerBuilder.AddContent(247, " ");
                footerBuilder.AddContent(248, SumValue.Key ?? company.CurrencyName);
                footerBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
