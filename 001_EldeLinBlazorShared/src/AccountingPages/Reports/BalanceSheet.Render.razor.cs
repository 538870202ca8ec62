/*
 * Builds the report screen's markup by hand in BuildRenderTree instead of Razor markup, and shows
 * it only while dic is true. The screen has a main area with a print/Excel toolbar and two
 * FinancialAccountsGrid panels side by side, plus a sidebar of filters. Every filter control
 * writes straight into the shared ReportParameters object, and the two grids and the Excel export
 * read from that same object. The Run button hands control to Filter. The style block at the end
 * is emitted on every render, whatever the value of dic.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    public partial class BalanceSheet : ComponentBase
    {
        /// <summary>
        /// Filled in by Blazor's dependency injection when the component is created, like the other
        /// [Inject] properties below.
        /// </summary>
        [Inject]
        FinancialReportViewModel financialReportViewModel { get; set; }
        [Inject]
        LanguageHelper _languageHelper { get; set; }

        [Inject]
        NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Sequence numbers are hard-coded literals, unique and rising from 0 to 128. Blazor's diff
        /// matches frames by these numbers between renders, so they must not be computed or reused.
        /// Every Open call needs a matching Close in the same order, or the tree becomes
        /// unbalanced.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // When dic is false, none of the screen below is built and the render produces only
            // the trailing style block.
            if (dic)
            {
                builder.OpenComponent<ScreenExplantionComp>(0);
                builder.AddAttribute(1, "Screenid", 75);
                // custId is cast to int? so the attribute value matches a nullable parameter on
                // the receiving component.
                builder.AddAttribute(2, "Customid", (int?)custId);
                builder.CloseComponent();

                builder.OpenComponent<PageTitle>(3);
                // PageTitle takes its text as a RenderFragment, so the localized report name is
                // wrapped in a lambda rather than passed as a string.
                builder.AddAttribute(4, "ChildContent", (RenderFragment)(title => title.AddContent(5, BDictionary[ReportName])));
                builder.CloseComponent();

                builder.OpenElement(6, "h1");
                builder.AddContent(7, BDictionary[ReportName]);
                builder.CloseElement();

                // The layout nests as grid, then row, then col-10 for the main area, with a col-2
                // sidebar added later in the same row.
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "grid");
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "row");

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "col-10");

                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "row");
                builder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(16);
                builder.AddAttribute(17, "ChildContent", (RenderFragment)(toolbar =>
                {
                    toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(18);
                    toolbar.AddAttribute(19, "ChildContent", (RenderFragment)(items =>
                    {
                        items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(20);
                        items.AddAttribute(21, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Left);
                        items.AddAttribute(22, "Template", (RenderFragment)(template =>
                        {
                            template.OpenComponent<EldeLin.Blazor.Shared.Components.PrintReport>(23);
                            // Passing this as the receiver means that after PrintReport runs, this
                            // component re-renders.
                            template.AddAttribute(24, "OnOpenPrintDialog", EventCallback.Factory.Create(this, PrintReport));
                            // PDF.Data is read on each render, so the print component receives
                            // whatever document data is current at that moment.
                            template.AddAttribute(25, "Base64", PDF.Data);
                            template.CloseComponent();

                            template.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<FinancialReportView>>(26);
                            template.AddAttribute(27, "URL", "api/FinancialReports/FinancialReport");
                            // The export is sent the same ReportParameters instance the sidebar
                            // edits, so it uses the current filter values.
                            template.AddAttribute(28, "ObjectPatameter", ReportParameters);
                            template.AddAttribute(29, "FileName", "IncomeStatement");
                            template.CloseComponent();
                        }));
                        items.CloseComponent();
                    }));
                    toolbar.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "row");

                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "col-6");
                builder.OpenElement(34, "h2");
                builder.AddContent(35, BDictionary[FirstGridTitle]);
                builder.CloseElement();
                // Both grids are given the same CompanyLangCode and the same two display flags, so
                // they differ only in GridRef and SubReport.
                builder.OpenComponent<FinancialAccountsGrid>(36);
                builder.AddAttribute(37, "GridRef", FirstGridRef);
                builder.AddAttribute(38, "CompanyLangCode", CompanyLangCode);
                builder.AddAttribute(39, "SubReport", FirstReport);
                builder.AddAttribute(40, "IncludeDebitAndCredit", ReportParameters.IncludeDebitAndCredit);
                builder.AddAttribute(41, "IncludeForeignNames", ReportParameters.IncludeForeignNames);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "col-6");
                builder.OpenElement(44, "h2");
                builder.AddContent(45, BDictionary[SecondGridTitle]);
                builder.CloseElement();
                builder.OpenComponent<FinancialAccountsGrid>(46);
                builder.AddAttribute(47, "GridRef", SecondGridRef);
                builder.AddAttribute(48, "CompanyLangCode", CompanyLangCode);
                builder.AddAttribute(49, "SubReport", SecondReport);
                builder.AddAttribute(50, "IncludeDebitAndCredit", ReportParameters.IncludeDebitAndCredit);
                builder.AddAttribute(51, "IncludeForeignNames", ReportParameters.IncludeForeignNames);
                builder.CloseComponent();
                builder.CloseElement();

                // Closes the inner row that holds the two grids, then the col-10 column.
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(52, "div");
                builder.AddAttribute(53, "class", "col-2 side-bar");

                builder.OpenElement(54, "h4");
                builder.AddContent(55, BDictionary["Cost Centre"]);
                builder.CloseElement();
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "d-inline-flex");
                // A value type of int? lets the combo hold no cost centre, which is written back
                // as null into ReportParameters.CostCentreId.
                builder.OpenComponent<SfComboBox<int?, CostCenterView>>(58);
                builder.AddAttribute(59, "EnablePersistence", true);
                builder.AddAttribute(60, "Autofill", true);
                builder.AddAttribute(61, "DataSource", CostCenters);
                builder.AddAttribute(62, "Value", ReportParameters.CostCentreId);
                // Value, ValueChanged and ValueExpression together are the hand-written form of
                // two-way binding. The callback only stores the new value; nothing here reloads
                // the report.
                builder.AddAttribute(63, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { ReportParameters.CostCentreId = value; }));
                builder.AddAttribute(64, "ValueExpression", (Expression<Func<int?>>)(() => ReportParameters.CostCentreId));
                builder.AddAttribute(65, "ChildContent", (RenderFragment)(combo =>
                {
                    combo.OpenComponent<ComboBoxEvents<int?, CostCenterView>>(66);
                    // On top of the value write above, a selection also passes the chosen
                    // CostCenterView item to HandleCostCenterSelected.
                    combo.AddAttribute(67, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<CostCenterView>>(this, args => { HandleCostCenterSelected(args.ItemData); }));
                    combo.CloseComponent();
                    combo.OpenComponent<ComboBoxFieldSettings>(68);
                    // These strings are property names on CostCenterView. Items are grouped under
                    // DivisionName, show CostCentreName, and use Id as the bound value.
                    combo.AddAttribute(69, "GroupBy", "DivisionName");
                    combo.AddAttribute(70, "Text", "CostCentreName");
                    combo.AddAttribute(71, "Value", "Id");
                    combo.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(72, "div");
                builder.OpenElement(73, "h4");
                // The "for" attribute is placed on an h4 rather than a label element.
                builder.AddAttribute(74, "for", "switch1");
                builder.AddContent(75, BDictionary["Include Foreign Names"]);
                builder.CloseElement();
                // Like the other sidebar controls, the switch is bound through a
                // Checked/CheckedChanged/CheckedExpression triple. Toggling it changes the flags
                // that both grids receive on the next render.
                builder.OpenComponent<SfSwitch<bool>>(76);
                builder.AddAttribute(77, "EnablePersistence", true);
                builder.AddAttribute(78, "Checked", ReportParameters.IncludeForeignNames);
                builder.AddAttribute(79, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => { ReportParameters.IncludeForeignNames = value; }));
                builder.AddAttribute(80, "CheckedExpression", (Expression<Func<bool>>)(() => ReportParameters.IncludeForeignNames));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(81, "div");
                builder.OpenElement(82, "h4");
                builder.AddAttribute(83, "for", "switch2");
                builder.AddContent(84, BDictionary["Debit/Credit"]);
                builder.CloseElement();
                builder.OpenComponent<SfSwitch<bool>>(85);
                builder.AddAttribute(86, "EnablePersistence", true);
                builder.AddAttribute(87, "Checked", ReportParameters.IncludeDebitAndCredit);
                builder.AddAttribute(88, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => { ReportParameters.IncludeDebitAndCredit = value; }));
                builder.AddAttribute(89, "CheckedExpression", (Expression<Func<bool>>)(() => ReportParameters.IncludeDebitAndCredit));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(90, "h4");
                builder.AddContent(91, BDictionary["Template"]);
                builder.CloseElement();
                builder.OpenElement(92, "div");
                builder.AddAttribute(93, "class", "d-inline-flex");
                // The value type is short to match ReportParameters.ReportTemplateId, and items
                // map Name to text and Id to value.
                builder.OpenComponent<SfDropDownList<short, ReportTemplate>>(94);
                builder.AddAttribute(95, "EnablePersistence", true);
                builder.AddAttribute(96, "DataSource", Templates);
                builder.AddAttribute(97, "Value", ReportParameters.ReportTemplateId);
                builder.AddAttribute(98, "ValueChanged", EventCallback.Factory.Create<short>(this, value => { ReportParameters.ReportTemplateId = value; }));
                builder.AddAttribute(99, "ValueExpression", (Expression<Func<short>>)(() => ReportParameters.ReportTemplateId));
                builder.AddAttribute(100, "ChildContent", (RenderFragment)(list =>
                {
                    list.OpenComponent<DropDownListFieldSettings>(101);
                    list.AddAttribute(102, "Text", "Name");
                    list.AddAttribute(103, "Value", "Id");
                    list.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();

                // A balance sheet needs one cut-off date, so it gets a single picker bound to
                // DateTo. Any other report type gets a range picker that writes both DateFrom and
                // DateTo.
                if (FinancialReportTypeParam == FinancialReportType.BalanceSheet)
                {
                    builder.OpenElement(104, "h4");
                    builder.AddContent(105, BDictionary["As of Date"]);
                    builder.CloseElement();
                    // Unlike most sidebar controls, this picker does not set EnablePersistence.
                    builder.OpenComponent<SfDatePicker<DateTime>>(106);
                    builder.AddAttribute(107, "Format", DateFormat);
                    builder.AddAttribute(108, "Value", ReportParameters.DateTo);
                    builder.AddAttribute(109, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => { ReportParameters.DateTo = value; }));
                    builder.AddAttribute(110, "ValueExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                    builder.CloseComponent();
                }
                else
                {
                    // This branch uses sequence numbers 111–121 and the other uses 104–110.
                    // Switching report type is therefore seen by the diff as new content rather
                    // than an update of the old picker.
                    builder.OpenElement(111, "h4");
                    builder.AddContent(112, BDictionary["Period"]);
                    builder.CloseElement();
                    builder.OpenComponent<SfDateRangePicker<DateTime>>(113);
                    builder.AddAttribute(114, "EnablePersistence", true);
                    builder.AddAttribute(115, "Format", DateFormat);
                    builder.AddAttribute(116, "StartDate", ReportParameters.DateFrom);
                    builder.AddAttribute(117, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, value => { ReportParameters.DateFrom = value; }));
                    builder.AddAttribute(118, "StartDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
                    builder.AddAttribute(119, "EndDate", ReportParameters.DateTo);
                    // The end of the range and the single as-of date share DateTo, so a value
                    // chosen in one mode carries over if the report type changes.
                    builder.AddAttribute(120, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, value => { ReportParameters.DateTo = value; }));
                    builder.AddAttribute(121, "EndDateExpression", (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
                    builder.CloseComponent();
                }

                builder.OpenComponent<SfButton>(122);
                // Run is the control on this screen that hands the filters to Filter. The other
                // controls only store their values in ReportParameters.
                builder.AddAttribute(123, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
                builder.AddAttribute(124, "IsPrimary", true);
                builder.AddAttribute(125, "class", "w-100 mt-3");
                builder.AddAttribute(126, "ChildContent", (RenderFragment)(button => button.AddContent(127, BDictionary["Run"])));
                builder.CloseComponent();

                // Closes, in order, the col-2 sidebar, the outer row and the grid container opened
                // before the toolbar.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            // Placed outside the dic check, so this style is emitted even when the rest of the
            // screen is not. It defines the group-account class with a light background and bold
            // text, and !important lets it override other background rules.
            builder.AddMarkupContent(128, "<style>\n\t.group-account {\n\t\tbackground-color: #dbf0ff !important;\n\t\tfont-weight: bold;\n\t}\n</style>");
        }
    }

}
