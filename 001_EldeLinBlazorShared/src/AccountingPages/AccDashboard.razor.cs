/*
 * Renders the accounting dashboard page. It shows a strip of summary cards with two optional pie
 * charts, a monthly chart of expenses, revenues and profit, and a paged grid of recent
 * transactions filtered by a status dropdown. Figures, chart data, labels, toggle flags and
 * handlers are all members inherited from AccDashboardBase, and each visible label is looked up in
 * PDictionary. The main content appears only once PDictionary is non-null. Button clicks, the
 * status change and grid double-clicks call back into base-class handlers, while the grid loads
 * its own rows through a custom data adaptor that receives the StatusId current at render time.
 */
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.AccountingPages;

/// <summary>
/// Only an authorized user can open this page. It answers the /ACC route and is rendered inside
/// AccountsLayout.
/// </summary>
[Authorize]
[Route("/ACC")]
[Layout(typeof(AccountsLayout))]
public class AccDashboard : AccDashboardBase
{
    /// <summary>
    /// This attribute name is added with no value to each plain element this page emits. The same
    /// name is also written out literally inside several markup strings below, including the spacer
    /// divs and every style tag. Changing the constant alone would leave those strings carrying the
    /// old name.
    /// </summary>
    private const string CssScope = "b-c4v627cs3g";

    /// <summary>
    /// IsRTL from this helper sets EnableRtl on each Syncfusion control and the direction passed to
    /// DashboardCardBase. It also adds the Textalignment class that the media-query style blocks at
    /// the end depend on.
    /// </summary>
    [Inject]
    private LanguageHelper lang { get; set; }

    /// <summary>
    /// The whole page is built by hand on the RenderTreeBuilder. Each integer argument is a
    /// sequence number that Blazor's diff uses to match frames between renders. Numbers must stay
    /// fixed for a given call site. Renumbering, reordering or reusing them makes Blazor tear down
    /// and recreate parts of the tree instead of updating them in place, which loses component
    /// state such as the grid's current page.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // While PDictionary is null, only the style blocks at the end are emitted. Every label
        // lookup below reads PDictionary, so the guard keeps all of them from running until the
        // base class has loaded it and the page re-renders.
        if (PDictionary != null)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.AddAttribute(2, "style", "overflow:hidden");
            builder.AddAttribute(3, CssScope);
            // DashboardCardBase receives the card strip as its Cards render fragment. The lambda
            // runs when that child component renders, so it reads the inherited Cards,
            // PieChartData and PDictionary values at that moment, not at the time this method was
            // called.
            builder.OpenComponent<DashboardCardBase>(4);
            builder.AddAttribute(5, "IsRTL", lang.IsRTL);
            builder.AddAttribute(6, "Cards", (RenderFragment)(cards =>
            {
                cards.OpenElement(7, "div");
                cards.AddAttribute(8, "class", "mcards");
                cards.AddAttribute(9, CssScope);
                cards.OpenComponent<DashboardCard>(10);
                // The first card shows the cash balance. Each card takes its title from
                // PDictionary through GetValueOrDefault, receives the shared currency symbol as
                // curr, and formats its amount with Cards.CurrencyFormat. With a format of N2
                // under a culture that groups with commas, an amount of 1234.5 is passed as
                // "1,234.50".
                cards.AddAttribute(11, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "TOTAL CASH"));
                cards.AddAttribute(12, "curr", Cards.Currency);
                cards.AddAttribute(13, "Amount", Cards.Cash.ToString(Cards.CurrencyFormat) ?? "");
                cards.AddAttribute(14, "SubTitle", DictionaryExtension.GetValueOrDefault(PDictionary, "Balance"));
                cards.CloseComponent();
                cards.CloseElement();
                cards.AddMarkupContent(15, "\n                ");

                cards.OpenElement(16, "div");
                cards.AddAttribute(17, "class", "mcards");
                cards.AddAttribute(18, CssScope);
                cards.OpenComponent<DashboardCard>(19);
                // The receivables card adds a count line and a link button, which the other total
                // cards (cash and bank) do not have.
                cards.AddAttribute(20, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "TOTAL RECEIVABLES"));
                cards.AddAttribute(21, "curr", Cards.Currency);
                cards.AddAttribute(22, "Amount", Cards.Receivables.ToString(Cards.CurrencyFormat) ?? "");
                // The count label joins the translated word and the number with " #". A
                // translation of "Invoices" and a ReceivablesCount of 12 produce "Invoices #12".
                cards.AddAttribute(23, "Count", $"{DictionaryExtension.GetValueOrDefault(PDictionary, "Invoices")} #{Cards.ReceivablesCount}");
                // HaveMore, URL and ButtonTitle are handed to DashboardCard together. The relative
                // URL here points at VoucherDetails with Type=3, while the payables card further
                // down uses Type=9.
                cards.AddAttribute(24, "HaveMore", true);
                cards.AddAttribute(25, "URL", "VoucherDetails?Type=3");
                cards.AddAttribute(26, "ButtonTitle", DictionaryExtension.GetValueOrDefault(PDictionary, "More Details"));
                cards.CloseComponent();
                cards.CloseElement();
                cards.AddMarkupContent(27, "\n                ");

                cards.OpenElement(28, "div");
                cards.AddAttribute(29, "class", "mcards");
                cards.AddAttribute(30, CssScope);
                cards.OpenComponent<DashboardCard>(31);
                // The overdue receivables card passes no SubTitle and sets a fixed background
                // colour. Its URL sends IsDue=true to InvoiceEntries, and ReceivablesDueCount
                // fills its count line.
                cards.AddAttribute(32, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "OVERDUE RECEIVABLES"));
                cards.AddAttribute(33, "Amount", Cards.ReceivablesDue.ToString(Cards.CurrencyFormat));
                cards.AddAttribute(34, "HaveMore", true);
                cards.AddAttribute(35, "BackgroundColor", "#C23B22");
                cards.AddAttribute(36, "URL", "InvoiceEntries?IsDue=true");
                cards.AddAttribute(37, "curr", Cards.Currency);
                cards.AddAttribute(38, "Count", $"{DictionaryExtension.GetValueOrDefault(PDictionary, "Invoices")} #{Cards.ReceivablesDueCount}");
                cards.AddAttribute(39, "ButtonTitle", DictionaryExtension.GetValueOrDefault(PDictionary, "More Details"));
                cards.CloseComponent();
                cards.CloseElement();

                // The bills pie chart is added only when PieChartData exists and holds at least
                // one bill row; an empty list skips the chart entirely rather than drawing an
                // empty one. The short-circuit && keeps .Bills from being read when PieChartData
                // is null.
                if (PieChartData != null && PieChartData.Bills.Count > 0)
                {
                    cards.OpenElement(40, "div");
                    // Textalignment is added only for right-to-left languages, and every legend
                    // offset in the media-query style blocks is scoped to that class. The
                    // piechartar class keeps legend words on one line and lets them overflow
                    // visibly.
                    cards.AddAttribute(41, "class", "col chart piechartar " + (lang.IsRTL ? "Textalignment" : ""));
                    cards.AddAttribute(42, CssScope);
                    cards.OpenComponent<SfAccumulationChart>(43);
                    cards.AddAttribute(44, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "Bills"));
                    cards.AddAttribute(45, "Background", "transparent");
                    cards.AddAttribute(46, "ChildContent", (RenderFragment)(chart =>
                    {
                        chart.OpenComponent<AccumulationChartSeriesCollection>(47);
                        chart.AddAttribute(48, "ChildContent", (RenderFragment)(seriesList =>
                        {
                            seriesList.OpenComponent<AccumulationChartSeries>(49);
                            // Each slice comes from one Bills row: the Status field names the
                            // slice and its legend entry, and the Count field sizes it. For
                            // example, rows with counts 3 and 1 take 75% and 25% of the pie.
                            seriesList.AddAttribute(50, "DataSource", PieChartData.Bills);
                            seriesList.AddAttribute(51, "XName", "Status");
                            seriesList.AddAttribute(52, "YName", "Count");
                            seriesList.AddAttribute(53, "Name", DictionaryExtension.GetValueOrDefault(PDictionary, "Status"));
                            seriesList.AddAttribute(54, "Radius", "100%");
                            seriesList.AddAttribute(55, "ChildContent", (RenderFragment)(series =>
                            {
                                // Data labels on the slices are turned on and read the Count
                                // field, so each slice shows its raw number rather than a
                                // percentage.
                                series.OpenComponent<AccumulationDataLabelSettings>(56);
                                series.AddAttribute(57, "Visible", true);
                                series.AddAttribute(58, "Name", "Count");
                                series.CloseComponent();
                            }));
                            seriesList.CloseComponent();
                        }));
                        chart.CloseComponent();
                        chart.AddMarkupContent(59, "\n                            ");
                        // Tooltips are enabled so hovering a slice shows its values.
                        chart.OpenComponent<AccumulationChartTooltipSettings>(60);
                        chart.AddAttribute(61, "Enable", true);
                        chart.CloseComponent();
                        chart.AddMarkupContent(62, "\n                            ");
                        // The legend is limited to 44% of the chart width, with the library
                        // choosing its side, so the pie keeps the remaining space.
                        chart.OpenComponent<AccumulationChartLegendSettings>(63);
                        chart.AddAttribute(64, "Visible", true);
                        chart.AddAttribute(65, "Height", "100%");
                        chart.AddAttribute(66, "Width", "44%");
                        chart.AddAttribute(67, "Position", LegendPosition.Auto);
                        chart.CloseComponent();
                    }));
                    cards.CloseComponent();
                    cards.CloseElement();
                }

                // The second run of cards covers the bank balance, total payables and overdue
                // payables, built the same way as the first run. It ends with the invoices chart.
                cards.OpenElement(68, "div");
                cards.AddAttribute(69, "class", "mcards");
                cards.AddAttribute(70, CssScope);
                cards.OpenComponent<DashboardCard>(71);
                cards.AddAttribute(72, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "TOTAL BANK"));
                cards.AddAttribute(73, "curr", Cards.Currency);
                cards.AddAttribute(74, "Amount", Cards.Bank.ToString(Cards.CurrencyFormat) ?? "");
                cards.AddAttribute(75, "SubTitle", DictionaryExtension.GetValueOrDefault(PDictionary, "Balance"));
                cards.CloseComponent();
                cards.CloseElement();
                cards.AddMarkupContent(76, "\n                ");

                cards.OpenElement(77, "div");
                cards.AddAttribute(78, "class", "mcards");
                cards.AddAttribute(79, CssScope);
                cards.OpenComponent<DashboardCard>(80);
                // The payables card mirrors the receivables card. It uses the fixed background
                // colour, labels its count with the translation of "Bills", and links to
                // VoucherDetails with Type=9.
                cards.AddAttribute(81, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "TOTAL PAYABLES"));
                cards.AddAttribute(82, "curr", Cards.Currency);
                cards.AddAttribute(83, "Amount", Cards.Payables.ToString(Cards.CurrencyFormat) ?? "");
                cards.AddAttribute(84, "HaveMore", true);
                cards.AddAttribute(85, "BackgroundColor", "#C23B22");
                cards.AddAttribute(86, "Count", $"{DictionaryExtension.GetValueOrDefault(PDictionary, "Bills")} #{Cards.PayablesCount}");
                cards.AddAttribute(87, "URL", "VoucherDetails?Type=9");
                cards.AddAttribute(88, "ButtonTitle", DictionaryExtension.GetValueOrDefault(PDictionary, "More Details"));
                cards.CloseComponent();
                cards.CloseElement();
                cards.AddMarkupContent(89, "\n                ");

                cards.OpenElement(90, "div");
                cards.AddAttribute(91, "class", "mcards");
                cards.AddAttribute(92, CssScope);
                cards.OpenComponent<DashboardCard>(93);
                // Overdue payables link to BillEntries filtered by IsDue=true, with
                // PayablesDueCount as the count.
                cards.AddAttribute(94, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "OVERDUE PAYABLES"));
                cards.AddAttribute(95, "Amount", Cards.PayablesDue.ToString(Cards.CurrencyFormat));
                cards.AddAttribute(96, "HaveMore", true);
                cards.AddAttribute(97, "BackgroundColor", "#C23B22");
                cards.AddAttribute(98, "URL", "BillEntries?IsDue=true");
                cards.AddAttribute(99, "curr", Cards.Currency);
                cards.AddAttribute(100, "Count", $"{DictionaryExtension.GetValueOrDefault(PDictionary, "Bills")} #{Cards.PayablesDueCount}");
                cards.AddAttribute(101, "ButtonTitle", DictionaryExtension.GetValueOrDefault(PDictionary, "More Details"));
                cards.CloseComponent();
                cards.CloseElement();

                // The invoices pie appears only when PieChartData holds at least one invoice row.
                // It mirrors the bills chart but omits the piechartar class and places a spacer
                // div above the series.
                if (PieChartData != null && PieChartData.Invoices.Count > 0)
                {
                    cards.OpenElement(102, "div");
                    cards.AddAttribute(103, "class", "col chart  " + (lang.IsRTL ? "Textalignment" : ""));
                    cards.AddAttribute(104, CssScope);
                    cards.OpenComponent<SfAccumulationChart>(105);
                    cards.AddAttribute(106, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "Invoices"));
                    cards.AddAttribute(107, "Background", "transparent");
                    cards.AddAttribute(108, "ChildContent", (RenderFragment)(chart =>
                    {
                        // The spacer div carries the scope attribute written literally rather than
                        // through CssScope, so the two must be kept equal by hand.
                        chart.AddMarkupContent(109, "<div class=\"mb-1 pb-1\" b-c4v627cs3g></div>\n                            ");
                        chart.OpenComponent<AccumulationChartSeriesCollection>(110);
                        chart.AddAttribute(111, "ChildContent", (RenderFragment)(seriesList =>
                        {
                            seriesList.OpenComponent<AccumulationChartSeries>(112);
                            // Slices are built from Invoices rows with the same Status and Count
                            // mapping as the bills chart.
                            seriesList.AddAttribute(113, "DataSource", PieChartData.Invoices);
                            seriesList.AddAttribute(114, "XName", "Status");
                            seriesList.AddAttribute(115, "YName", "Count");
                            seriesList.AddAttribute(116, "Name", DictionaryExtension.GetValueOrDefault(PDictionary, "Status"));
                            seriesList.AddAttribute(117, "Radius", "100%");
                            seriesList.AddAttribute(118, "ChildContent", (RenderFragment)(series =>
                            {
                                series.OpenComponent<AccumulationDataLabelSettings>(119);
                                series.AddAttribute(120, "Visible", true);
                                series.AddAttribute(121, "Name", "Count");
                                series.CloseComponent();
                            }));
                            seriesList.CloseComponent();
                        }));
                        chart.CloseComponent();
                        chart.AddMarkupContent(122, "\n                            ");
                        chart.OpenComponent<AccumulationChartTooltipSettings>(123);
                        chart.AddAttribute(124, "Enable", true);
                        chart.CloseComponent();
                        chart.AddMarkupContent(125, "\n                            ");
                        // This legend has the same 44% width and automatic position as the bills
                        // chart, so both pies share a layout.
                        chart.OpenComponent<AccumulationChartLegendSettings>(126);
                        chart.AddAttribute(127, "Visible", true);
                        chart.AddAttribute(128, "Height", "100%");
                        chart.AddAttribute(129, "Width", "44%");
                        chart.AddAttribute(130, "Position", LegendPosition.Auto);
                        chart.CloseComponent();
                    }));
                    cards.CloseComponent();
                    cards.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(131, "\n        ");

            // The lower section uses Bootstrap row-cols classes: two panels sit side by side on
            // extra-large screens and stack into one column below that.
            builder.OpenElement(132, "div");
            builder.AddAttribute(133, "class", "row row-cols-xl-2 row-cols-lg-1   row-cols-sm-1  row-cols-md-1  dashboard");
            builder.AddAttribute(134, CssScope);

            builder.OpenElement(135, "div");
            builder.AddAttribute(136, "class", "col");
            builder.AddAttribute(137, CssScope);
            builder.OpenElement(138, "div");
            builder.AddAttribute(139, "class", "chart-card ");
            builder.AddAttribute(140, CssScope);
            builder.OpenElement(141, "div");
            builder.AddAttribute(142, "class", "d-flex justify-content-between");
            builder.AddAttribute(143, CssScope);
            builder.AddMarkupContent(144, "<div b-c4v627cs3g></div>\n                        ");
            builder.OpenElement(145, "div");
            builder.AddAttribute(146, CssScope);
            // The panel heading is the translated "Expenses vs Revenues" text, placed between an
            // empty div and the toggle button so the flex row spaces all three evenly.
            builder.AddContent(147, DictionaryExtension.GetValueOrDefault(PDictionary, "Expenses vs Revenues"));
            builder.CloseElement();
            builder.AddMarkupContent(148, "\n                        ");
            builder.OpenElement(149, "div");
            builder.AddAttribute(150, "class", "showhidechart ms-2 ps-2 me-2 pe-2");
            builder.AddAttribute(151, CssScope);
            // showamt decides which eye button is shown. While amounts are visible, the
            // slashed-eye button calls hideamount; otherwise the open-eye button calls showamount.
            // Both handlers live in the base class. The two branches use different sequence
            // numbers so the diff replaces one button with the other.
            if (showamt)
            {
                builder.OpenComponent<SfButton>(152);
                builder.AddAttribute(153, "IconCss", "fa fa-eye-slash");
                builder.AddAttribute(154, "EnableRtl", lang.IsRTL);
                builder.AddAttribute(155, "CssClass", " e-round");
                builder.AddAttribute(156, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, hideamount));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfButton>(157);
                builder.AddAttribute(158, "IconCss", "fa fa-eye");
                builder.AddAttribute(159, "EnableRtl", lang.IsRTL);
                builder.AddAttribute(160, "CssClass", "e-round ");
                builder.AddAttribute(161, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, showamount));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(162, "\n                    ");

            builder.OpenElement(163, "div");
            // The chart is rendered whether or not showamt is set. The flag only switches the
            // wrapper between unhide and hide, which the style block turns into no blur or a 20px
            // blur, so the figures stay in the page but become unreadable.
            builder.AddAttribute(164, "class", " " + (showamt ? "unhide" : "hide"));
            builder.AddAttribute(165, CssScope);
            // The chart takes a fixed element id of exVsRev. The inherited palettes list colours
            // the three series in order.
            builder.OpenComponent<SfChart>(166);
            builder.AddAttribute(167, "Width", "100%");
            builder.AddAttribute(168, "Height", "100%");
            builder.AddAttribute(169, "Palettes", palettes);
            builder.AddAttribute(170, "ID", "exVsRev");
            builder.AddAttribute(171, "EnableRtl", lang.IsRTL);
            builder.AddAttribute(172, "ChildContent", (RenderFragment)(chart =>
            {
                chart.OpenComponent<ChartArea>(173);
                chart.AddAttribute(174, "ChildContent", (RenderFragment)(area =>
                {
                    // A zero-width border removes the frame around the plot area.
                    area.OpenComponent<ChartAreaBorder>(175);
                    area.AddAttribute(176, "Width", 0d);
                    area.CloseComponent();
                }));
                chart.CloseComponent();
                chart.AddMarkupContent(177, "\n                            ");

                // The category axis with Interval 1 gives one label per Month value. Labels are
                // rotated -45 degrees, and the inherited Label value decides what happens when
                // labels still overlap.
                chart.OpenComponent<ChartPrimaryXAxis>(178);
                chart.AddAttribute(179, "ValueType", Syncfusion.Blazor.Charts.ValueType.Category);
                chart.AddAttribute(180, "Interval", 1d);
                chart.AddAttribute(181, "LabelIntersectAction", Label);
                chart.AddAttribute(182, "LabelRotation", -45d);
                chart.AddAttribute(183, "ChildContent", (RenderFragment)(axis =>
                {
                    // Major grid lines and tick lines are set to zero width, so only the axis
                    // labels remain.
                    axis.OpenComponent<ChartAxisMajorGridLines>(184);
                    axis.AddAttribute(185, "Width", 0d);
                    axis.CloseComponent();
                    axis.AddMarkupContent(186, "\n                                ");
                    axis.OpenComponent<ChartAxisMajorTickLines>(187);
                    axis.AddAttribute(188, "Width", 0d);
                    axis.CloseComponent();
                }));
                chart.CloseComponent();
                chart.AddMarkupContent(189, "\n                            ");

                chart.OpenComponent<ChartSeriesCollection>(190);
                chart.AddAttribute(191, "ChildContent", (RenderFragment)(seriesList =>
                {
                    // The three series all read ChartData and plot against the Month field.
                    // Expenses and Revenues are drawn as side-by-side columns.
                    seriesList.OpenComponent<ChartSeries>(192);
                    // TooltipMappingName points each point's tooltip text at the row's
                    // FullNameMonth. The shared tooltip header below shows it through
                    // ${point.tooltip}, so the full month name appears while the axis keeps the
                    // shorter Month value.
                    seriesList.AddAttribute(193, "TooltipMappingName", "FullNameMonth");
                    seriesList.AddAttribute(194, "DataSource", ChartData);
                    seriesList.AddAttribute(195, "XName", "Month");
                    seriesList.AddAttribute(196, "YName", "Expenses");
                    seriesList.AddAttribute(197, "Name", DictionaryExtension.GetValueOrDefault(PDictionary, "Expenses"));
                    // A ColumnSpacing of 0.1 leaves a small gap between the Expenses and Revenues
                    // columns of the same month.
                    seriesList.AddAttribute(198, "ColumnSpacing", 0.1);
                    seriesList.AddAttribute(199, "Type", ChartSeriesType.Column);
                    seriesList.AddAttribute(200, "ChildContent", (RenderFragment)(series =>
                    {
                        series.OpenComponent<ChartMarker>(201);
                        series.AddAttribute(202, "ChildContent", (RenderFragment)(marker =>
                        {
                            // Data labels are switched off. The white, bold font settings only
                            // take effect if Visible is changed to true.
                            marker.OpenComponent<ChartDataLabel>(203);
                            marker.AddAttribute(204, "Visible", false);
                            marker.AddAttribute(205, "ChildContent", (RenderFragment)(label =>
                            {
                                label.OpenComponent<ChartDataLabelFont>(206);
                                label.AddAttribute(207, "FontWeight", "600");
                                label.AddAttribute(208, "Color", "#ffffff");
                                label.CloseComponent();
                            }));
                            marker.CloseComponent();
                        }));
                        series.CloseComponent();
                    }));
                    seriesList.CloseComponent();
                    seriesList.AddMarkupContent(209, "\n                                ");

                    seriesList.OpenComponent<ChartSeries>(210);
                    seriesList.AddAttribute(211, "TooltipMappingName", "FullNameMonth");
                    seriesList.AddAttribute(212, "DataSource", ChartData);
                    seriesList.AddAttribute(213, "XName", "Month");
                    seriesList.AddAttribute(214, "YName", "Revenues");
                    seriesList.AddAttribute(215, "Name", DictionaryExtension.GetValueOrDefault(PDictionary, "Revenues"));
                    seriesList.AddAttribute(216, "ColumnSpacing", 0.1);
                    seriesList.AddAttribute(217, "Type", ChartSeriesType.Column);
                    seriesList.AddAttribute(218, "ChildContent", (RenderFragment)(series =>
                    {
                        series.OpenComponent<ChartMarker>(219);
                        series.AddAttribute(220, "ChildContent", (RenderFragment)(marker =>
                        {
                            marker.OpenComponent<ChartDataLabel>(221);
                            marker.AddAttribute(222, "Visible", false);
                            marker.AddAttribute(223, "ChildContent", (RenderFragment)(label =>
                            {
                                label.OpenComponent<ChartDataLabelFont>(224);
                                label.AddAttribute(225, "FontWeight", "600");
                                label.AddAttribute(226, "Color", "#ffffff");
                                label.CloseComponent();
                            }));
                            marker.CloseComponent();
                        }));
                        series.CloseComponent();
                    }));
                    seriesList.CloseComponent();
                    seriesList.AddMarkupContent(227, "\n                                ");

                    // Profit is the third series. It uses the ChartSeriesType whose underlying
                    // value is 7 and a width of 3, drawn over the same months as the two column
                    // series.
                    seriesList.OpenComponent<ChartSeries>(228);
                    seriesList.AddAttribute(229, "TooltipMappingName", "FullNameMonth");
                    seriesList.AddAttribute(230, "DataSource", ChartData);
                    seriesList.AddAttribute(231, "XName", "Month");
                    seriesList.AddAttribute(232, "YName", "Profit");
                    seriesList.AddAttribute(233, "Name", DictionaryExtension.GetValueOrDefault(PDictionary, "Profit"));
                    seriesList.AddAttribute(234, "Type", (ChartSeriesType)7);
                    seriesList.AddAttribute(235, "Width", 3d);
                    seriesList.AddAttribute(236, "ChildContent", (RenderFragment)(series =>
                    {
                        series.OpenComponent<ChartMarker>(237);
                        series.AddAttribute(238, "ChildContent", (RenderFragment)(marker =>
                        {
                            marker.OpenComponent<ChartDataLabel>(239);
                            marker.AddAttribute(240, "Visible", false);
                            marker.AddAttribute(241, "ChildContent", (RenderFragment)(label =>
                            {
                                label.OpenComponent<ChartDataLabelFont>(242);
                                label.AddAttribute(243, "FontWeight", "600");
                                label.AddAttribute(244, "Color", "#ffffff");
                                label.CloseComponent();
                            }));
                            marker.CloseComponent();
                        }));
                        series.CloseComponent();
                    }));
                    seriesList.CloseComponent();
                }));
                chart.CloseComponent();
                chart.AddMarkupContent(245, "\n                            ");

                // The legend is shown, and EnableHighlight lets a legend entry emphasise its
                // series.
                chart.OpenComponent<ChartLegendSettings>(246);
                chart.AddAttribute(247, "Visible", true);
                chart.AddAttribute(248, "EnableHighlight", true);
                chart.CloseComponent();
                chart.AddMarkupContent(249, "\n                            ");
                // The Header string has no $ prefix, so ${point.tooltip} is not C# interpolation
                // and reaches the chart unchanged as its own template. Shared makes one tooltip
                // list all three series for the hovered month.
                chart.OpenComponent<ChartTooltipSettings>(250);
                chart.AddAttribute(251, "Header", "<b>${point.tooltip}</b>");
                chart.AddAttribute(252, "Enable", true);
                chart.AddAttribute(253, "Shared", true);
                chart.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(254, "\n            ");

            builder.OpenElement(255, "div");
            builder.AddAttribute(256, "class", "col");
            builder.AddAttribute(257, CssScope);
            builder.OpenElement(258, "div");
            builder.AddAttribute(259, "class", "chart-card gridstyle");
            builder.AddAttribute(260, CssScope);
            builder.OpenElement(261, "div");
            builder.AddAttribute(262, "class", "recent-transactions ");
            builder.AddAttribute(263, CssScope);
            builder.OpenElement(264, "div");
            // The title wrapper gets the gridTitle class only for left-to-right languages;
            // right-to-left pages get an empty class.
            builder.AddAttribute(265, "class", lang.IsRTL ? "" : "gridTitle");
            builder.AddAttribute(266, CssScope);
            builder.OpenElement(267, "h1");
            builder.AddAttribute(268, CssScope);
            builder.AddContent(269, DictionaryExtension.GetValueOrDefault(PDictionary, "RECENT TRANSACTIONS"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(270, "\n\n                        ");

            builder.OpenElement(271, "div");
            builder.AddAttribute(272, "class", "d-flex flex-row");
            builder.AddAttribute(273, CssScope);
            builder.OpenElement(274, "div");
            builder.AddAttribute(275, "class", "showhidechart ms-2 ps-2 me-2 pe-2 ");
            builder.AddAttribute(276, CssScope);
            // showgrid works like showamt. The slashed-eye button calls hidegrd and the open-eye
            // button calls showgrd, both in the base class. The grid below stays rendered and is
            // only blurred by 7px through the hidegrd class.
            if (showgrid)
            {
                builder.OpenComponent<SfButton>(277);
                builder.AddAttribute(278, "IconCss", "fa fa-eye-slash");
                builder.AddAttribute(279, "EnableRtl", lang.IsRTL);
                builder.AddAttribute(280, "CssClass", " e-round");
                builder.AddAttribute(281, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, hidegrd));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfButton>(282);
                builder.AddAttribute(283, "IconCss", "fa fa-eye");
                builder.AddAttribute(284, "EnableRtl", lang.IsRTL);
                builder.AddAttribute(285, "CssClass", "e-round ");
                builder.AddAttribute(286, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, showgrd));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(287, "\n                            ");

            builder.OpenElement(288, "div");
            builder.AddAttribute(289, "class", "recent-transactions-switch");
            builder.AddAttribute(290, CssScope);
            builder.OpenElement(291, "h1");
            builder.AddAttribute(292, CssScope);
            builder.AddContent(293, DictionaryExtension.GetValueOrDefault(PDictionary, "Status"));
            builder.CloseElement();
            builder.AddMarkupContent(294, "\n                                ");
            // The status dropdown binds StatusId in both directions. Value supplies the current
            // id, ValueChanged writes the chosen byte back to StatusId, and ValueExpression hands
            // the component an expression for the bound member.
            builder.OpenComponent<SfDropDownList<byte, StatusView>>(295);
            builder.AddAttribute(296, "DataSource", StatusData);
            builder.AddAttribute(297, "EnableRtl", lang.IsRTL);
            builder.AddAttribute(298, "Value", StatusId);
            builder.AddAttribute(299, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => StatusId = value));
            builder.AddAttribute(300, "ValueExpression", (Expression<Func<byte>>)(() => StatusId));
            builder.AddAttribute(301, "ChildContent", (RenderFragment)(dropDown =>
            {
                // StatusView rows supply Id as the bound value and StatusName as the visible text.
                // Id has to be a byte to match the dropdown's first type argument.
                dropDown.OpenComponent<DropDownListFieldSettings>(302);
                dropDown.AddAttribute(303, "Value", "Id");
                dropDown.AddAttribute(304, "Text", "StatusName");
                dropDown.CloseComponent();
                dropDown.AddMarkupContent(305, "\n                                    ");
                // Besides updating StatusId, a new selection raises ValueChange, which goes to the
                // base-class Change handler.
                dropDown.OpenComponent<DropDownListEvents<byte, StatusView>>(306);
                dropDown.AddAttribute(307, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<byte, StatusView>>(this, Change));
                dropDown.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(308, "\n                    ");

            builder.OpenElement(309, "div");
            // The grid wrapper switches between unhide and hidegrd. hidegrd uses a lighter blur
            // than the chart's hide class.
            builder.AddAttribute(310, "class", " " + (showgrid ? "unhide" : "hidegrd"));
            builder.AddAttribute(311, CssScope);
            // The grid pages through RecentTransactionsView rows, and its columns can be resized.
            // With the adaptive UI in Mobile mode and vertical row rendering, each record is laid
            // out as a stacked block on small screens.
            builder.OpenComponent<SfGrid<RecentTransactionsView>>(312);
            builder.AddAttribute(313, "AllowResizing", true);
            builder.AddAttribute(314, "AllowPaging", true);
            builder.AddAttribute(315, "EnableRtl", lang.IsRTL);
            builder.AddAttribute(316, "EnableAdaptiveUI", true);
            builder.AddAttribute(317, "AdaptiveUIMode", Syncfusion.Blazor.Grids.AdaptiveMode.Mobile);
            builder.AddAttribute(318, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(319, "ChildContent", (RenderFragment)(grid =>
            {
                // Double-clicking a row passes that record to RecordDoubleClickHandler in the base
                // class.
                grid.OpenComponent<GridEvents<RecentTransactionsView>>(320);
                grid.AddAttribute(321, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<RecentTransactionsView>>(this, RecordDoubleClickHandler));
                grid.CloseComponent();
                grid.AddMarkupContent(322, "\n                            ");

                // Rows come through the CustomAdaptor path rather than a bound list.
                // CustomAdapterV2 receives the API path as URl and, as ObjectPatameter, an
                // anonymous object holding StatusId. That object is rebuilt on every render, so
                // the adaptor always holds the StatusId from the latest render.
                grid.OpenComponent<SfDataManager>(323);
                grid.AddAttribute(324, "Adaptor", Adaptors.CustomAdaptor);
                grid.AddAttribute(325, "ChildContent", (RenderFragment)(dataManager =>
                {
                    dataManager.OpenComponent<CustomAdapterV2<RecentTransactionsView>>(326);
                    dataManager.AddAttribute(327, "URl", "api/AccDashboard/RecentTransactions");
                    dataManager.AddAttribute(328, "ObjectPatameter", new { StatusId });
                    dataManager.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(329, "\n                            ");

                grid.OpenComponent<GridPageSettings>(330);
                // Ten rows are shown per page.
                grid.AddAttribute(331, "PageSize", 10);
                grid.CloseComponent();
                grid.AddMarkupContent(332, "\n                            ");

                grid.OpenComponent<GridColumns>(333);
                grid.AddAttribute(334, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(335);
                    columns.AddAttribute(336, "Field", "Date");
                    columns.AddAttribute(337, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Date"));
                    // Format "d" shows the current culture's short date pattern with no time part,
                    // in a narrow 60px column.
                    columns.AddAttribute(338, "Format", "d");
                    columns.AddAttribute(339, "Width", "60px");
                    columns.CloseComponent();
                    columns.AddMarkupContent(340, "\n                                ");

                    columns.OpenComponent<GridColumn>(341);
                    columns.AddAttribute(342, "Field", "Type");
                    columns.AddAttribute(343, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Type"));
                    columns.AddAttribute(344, "Width", "70px");
                    // The grid passes each row to the template as object, so it is cast back with
                    // as; a failed cast leaves transaction null and the fallback keeps the lookup
                    // from dereferencing it. The displayed text is whatever PDictionary holds for
                    // the row's Type value, read through the indexer rather than
                    // GetValueOrDefault.
                    columns.AddAttribute(345, "Template", (RenderFragment<object>)(context => typeCell =>
                    {
                        var transaction = context as RecentTransactionsView;
                        typeCell.AddContent(346, PDictionary[transaction?.Type ?? string.Empty]);
                    }));
                    columns.CloseComponent();
                    columns.AddMarkupContent(347, "\n                                ");

                    columns.OpenComponent<GridColumn>(348);
                    columns.AddAttribute(349, "Field", "ReferenceNumber");
                    columns.AddAttribute(350, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Reference Number"));
                    columns.AddAttribute(351, "Width", "100px");
                    columns.CloseComponent();
                    columns.AddMarkupContent(352, "\n                                ");

                    columns.OpenComponent<GridColumn>(353);
                    columns.AddAttribute(354, "Field", "Party");
                    columns.AddAttribute(355, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Party"));
                    columns.AddAttribute(356, "Width", "120px");
                    columns.CloseComponent();
                    columns.AddMarkupContent(357, "\n                                ");

                    columns.OpenComponent<GridColumn>(358);
                    columns.AddAttribute(359, "Field", "Status");
                    columns.AddAttribute(360, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Status"));
                    columns.AddAttribute(361, "Width", "70px");
                    // The status cell renders the shared Status component instead of plain text.
                    // It passes the translated status name, the numeric StatusId (0 when the cast
                    // gives null) and the fixed module code ACC.
                    columns.AddAttribute(362, "Template", (RenderFragment<object>)(context => statusCell =>
                    {
                        var transaction = context as RecentTransactionsView;
                        statusCell.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.Status>(363);
                        statusCell.AddAttribute(364, "StatusName", PDictionary[transaction?.Status ?? string.Empty]);
                        statusCell.AddAttribute(365, "StatusId", transaction?.StatusId ?? 0);
                        statusCell.AddAttribute(366, "ModuleCode", "ACC");
                        statusCell.CloseComponent();
                    }));
                    columns.CloseComponent();
                    columns.AddMarkupContent(367, "\n                                ");

                    columns.OpenComponent<GridColumn>(368);
                    // Total is shown without a Format attribute, unlike the card amounts, which go
                    // through CurrencyFormat.
                    columns.AddAttribute(369, "Field", "Total");
                    columns.AddAttribute(370, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, "Amount"));
                    columns.AddAttribute(371, "Width", "80px");
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            // The reference capture stores the rendered grid instance in the inherited SfGrid
            // member so base-class code can reach it. The assignment happens only after the grid
            // has rendered, which requires PDictionary to be non-null.
            builder.AddComponentReferenceCapture(372, value => SfGrid = (SfGrid<RecentTransactionsView>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // The style tags are emitted on every render, outside the PDictionary guard. The first
        // block maps hidegrd, hide and unhide to blurs of 7px, 20px and 0px. It also strips the
        // eye buttons' background and shadow, makes the grid panel scroll vertically, and forces
        // charts to left-to-right with a fixed height of 17.5rem.
        builder.AddMarkupContent(373, "<style b-c4v627cs3g>\n\n    .hidegrd {\n        filter: blur(7px);\n    }\n\n    .hide {\n        filter: blur(20px);\n    }\n\n    .unhide {\n        filter: blur(0px);\n    }\n\n    .showhidechart .e-control.e-btn.e-lib.e-round.e-icon-btn {\n        border: none;\n        background-color: transparent !important;\n        box-shadow: none !important;\n        color: black;\n    }\n\n    .e-panel-header {\n        background-color: rgba(0, 0, 0, .1);\n        text-align: center;\n    }\n\n    .e-panel-content {\n        text-align: center;\n        margin-top: 10px;\n        padding: 5px;\n    }\n\n    .dashboard-card h1 {\n    }\n\n    .e-grid .e-rowcell {\n        font-size: 13px !important;\n    }\n\n    .gridstyle {\n        overflow: hidden;\n        overflow-y: scroll;\n    }\n\n    .chart {\n        direction: ltr !important;\n        height: 17.5rem;\n    }\n\n    .Textalignment text {\n        width: 100%;\n        white-space: pre-wrap !important;\n        overflow: auto !important;\n        word-wrap: break-word !important;\n    }\n\n    .piechartar {\n        /* for thw word */\n        white-space: nowrap;\n        overflow: visible;\n    }\n</style>\n\n\n");
        // Media-query blocks move the first six pie legend labels, matched by ids ending in
        // legend_text_0 through legend_text_5, to the right by a percentage that depends on
        // viewport width. They apply only inside Textalignment, so only on right-to-left pages. At
        // 320px or narrower, the fifth label moves 18% and may wrap.
        builder.AddMarkupContent(374, "<style media=\"only screen and (max-width: 320px)\" b-c4v627cs3g>\n    /* Extra small devices (phones, up to 320px) */\n    .Textalignment [id$=\"legend_text_0\"] {\n        transform: translate(5%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_1\"] {\n        transform: translate(5%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_2\"] {\n        transform: translate(9%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_3\"] {\n        transform: translate(9%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_4\"] {\n        transform: translate(18%, 0px) !important;\n        white-space: pre-wrap;\n    }\n\n    .Textalignment [id$=\"legend_text_5\"] {\n        transform: translate(5%, 0px) !important;\n    }\n</style>\n\n\n");
        // From 321px to 420px, the offsets shrink by one point for the first five labels, with the
        // fifth label moving 17%.
        builder.AddMarkupContent(375, "<style media=\"only screen and (min-width: 321px) and (max-width: 420px)\" b-c4v627cs3g>\n    /* Small devices (portrait tablets and large phones, 321px to 420px) */\n    .Textalignment [id$=\"legend_text_0\"] {\n        transform: translate(4%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_1\"] {\n        transform: translate(4%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_2\"] {\n        transform: translate(8%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_3\"] {\n        transform: translate(8%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_4\"] {\n        transform: translate(17%, 0px) !important;\n        white-space: pre-wrap;\n    }\n\n    .Textalignment [id$=\"legend_text_5\"] {\n        transform: translate(5%, 0px) !important;\n    }\n</style>\n");
        // The 421px to 700px block repeats the offsets of the 321px to 420px block exactly.
        builder.AddMarkupContent(376, "<style media=\"only screen and (min-width: 421px) and (max-width: 700px)\" b-c4v627cs3g>\n    /* Medium devices (landscape tablets and medium-sized laptops, 421px to 700px) */\n    .Textalignment [id$=\"legend_text_0\"] {\n        transform: translate(4%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_1\"] {\n        transform: translate(4%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_2\"] {\n        transform: translate(8%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_3\"] {\n        transform: translate(8%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_4\"] {\n        transform: translate(17%, 0px) !important;\n        white-space: pre-wrap;\n    }\n\n    .Textalignment [id$=\"legend_text_5\"] {\n        transform: translate(5%, 0px) !important;\n    }\n</style>\n\n");
        // The 701px to 1200px block matches the previous one except that the fifth label moves
        // 18%.
        builder.AddMarkupContent(377, "<style media=\"only screen and (min-width: 701px) and (max-width: 1200px)\" b-c4v627cs3g>\n\n    /* Large devices (desktops and laptops, 701px to 1200px) */\n    .Textalignment [id$=\"legend_text_0\"] {\n        transform: translate(4%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_1\"] {\n        transform: translate(4%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_2\"] {\n        transform: translate(8%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_3\"] {\n        transform: translate(8%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_4\"] {\n        transform: translate(18%, 0px) !important;\n        white-space: pre-wrap;\n    }\n\n    .Textalignment [id$=\"legend_text_5\"] {\n        transform: translate(5%, 0px) !important;\n    }\n</style>\n\n\n");
        // From 1201px to 1500px, the first label moves 5% and the fifth only 11%.
        builder.AddMarkupContent(378, "<style media=\"only screen and (min-width: 1201px) and (max-width: 1500px)\" b-c4v627cs3g>\n\n    /* Extra large devices (large desktops and high-resolution displays, 1201px to 1500px)\n\n                                    */\n\n    .Textalignment [id$=\"legend_text_0\"] {\n        transform: translate(5%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_1\"] {\n        transform: translate(4%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_2\"] {\n        transform: translate(8%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_3\"] {\n        transform: translate(8%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_4\"] {\n        transform: translate(11%, 0px) !important;\n        white-space: pre-wrap;\n    }\n\n    .Textalignment [id$=\"legend_text_5\"] {\n        transform: translate(5%, 0px) !important;\n    }\n</style>\n\n\n");
        // From 1501px up, the first four labels return to 5% and 9%, and the fifth moves 14%.
        builder.AddMarkupContent(379, "<style media=\"only screen and (min-width: 1501px)\" b-c4v627cs3g>\n    /* Extremely large devices (large desktops and high-resolution displays, 1501px and up) */\n\n    .Textalignment [id$=\"legend_text_0\"] {\n        transform: translate(5%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_1\"] {\n        transform: translate(5%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_2\"] {\n        transform: translate(9%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_3\"] {\n        transform: translate(9%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_4\"] {\n        transform: translate(14%, 0px) !important;\n        white-space: pre-wrap;\n    }\n\n    .Textalignment [id$=\"legend_text_5\"] {\n        transform: translate(5%, 0px) !important;\n    }\n</style>\n");
        // The final block uses the same selectors as the previous one but moves legend_text_3 by
        // 10% instead of 9%.
        builder.AddMarkupContent(380, "<style media=\"only screen and (min-width: 1900)\" b-c4v627cs3g>\n    /* Extremely large devices (large desktops and high-resolution display ) */\n\n    .Textalignment [id$=\"legend_text_0\"] {\n        transform: translate(5%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_1\"] {\n        transform: translate(5%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_2\"] {\n        transform: translate(9%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_3\"] {\n        transform: translate(10%, 0px) !important;\n    }\n\n    .Textalignment [id$=\"legend_text_4\"] {\n        transform: translate(14%, 0px) !important;\n        white-space: pre-wrap;\n    }\n\n    .Textalignment [id$=\"legend_text_5\"] {\n        transform: translate(5%, 0px) !important;\n    }\n</style>");
    }
}
