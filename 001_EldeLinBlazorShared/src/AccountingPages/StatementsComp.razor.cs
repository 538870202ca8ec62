/*
 * Renders a permission-gated accounting statements page by building the Blazor render tree by
 * hand. A Perm component wraps a PageTemplate whose title, search bar and tab content come from
 * separate builder methods. The tab holds a Syncfusion grid of Statement rows bound to the
 * statements list. The grid has summed footers for Credit, Debit and AccBalance, and amount
 * columns rounded to the company's decimal places and followed by its currency name. Below the
 * grid, an intersection observer calls GetNextSet when its marker div scrolls into view, so more
 * rows load as the user reaches the bottom.
 */
using System;
using System.Collections.Generic;
using Blazored.LocalStorage;
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    [Layout(typeof(AccountsLayout))]
    public class StatementsComp : StatementsCompBase
    {
        /// <summary>
        /// Valueless attribute added to every raw element this class emits, so scoped CSS rules
        /// that target it also match these hand-built elements.
        /// </summary>
        private const string ScopeAttribute = "b-5slciwi9x8";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers only need to be unique and stable within the builder they are
            // passed to; the helper methods below continue the numbering of the frame that calls
            // them.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", ScreenCode);
            // Perm passes a permissions dictionary to this fragment; whether the page renders at
            // all depends only on the Render flag.
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => page =>
            {
                if (!Render)
                {
                    return;
                }

                page.OpenComponent<PageTemplate>(3);
                page.AddAttribute(4, "Tabs", new List<string> { DictionaryExtension.GetValueOrDefault(langDictionary, "Statements") });
                page.AddAttribute(5, "TopLeft", (RenderFragment)BuildTitle);
                page.AddAttribute(9, "TopRight", (RenderFragment)BuildSearch);
                page.AddAttribute(16, "ChildContent", (RenderFragment)BuildStatementsTab);
                page.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildTitle(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Title>(6);
            // The resource key is built by concatenation, so a partnerType of "Customer" looks up
            // "Customer Statements". This uses the indexer rather than GetValueOrDefault.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(title =>
                title.AddContent(8, langDictionary[partnerType + " Statements"])));
            builder.CloseComponent();
        }

        private void BuildSearch(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(10);
            // The form is bound to paginationParams; the search bar shows the current SearchString
            // and hands each changed value to HandleSearch.
            builder.AddAttribute(11, "Model", paginationParams);
            builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<SearchBar2>(13);
                form.AddAttribute(14, "Value", paginationParams.SearchString);
                form.AddAttribute(15, "OnChange", EventCallback.Factory.Create<string>(this, HandleSearch));
                form.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildStatementsTab(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MdTab>(17);
            builder.AddAttribute(18, "Tab", DictionaryExtension.GetValueOrDefault(langDictionary, "Statements"));
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(tab =>
            {
                tab.OpenComponent<SfGrid<Statement>>(20);
                tab.AddAttribute(21, "DataSource", statements);
                tab.AddAttribute(22, "ShowColumnChooser", true);
                tab.AddAttribute(23, "Toolbar", new List<string> { "ColumnChooser" });
                tab.AddAttribute(24, "ChildContent", (RenderFragment)BuildGridContent);
                // Stores the rendered grid instance in Grid once the component is created; Grid is
                // unset before the first render.
                tab.AddComponentReferenceCapture(99, grid => Grid = (SfGrid<Statement>)grid);
                tab.CloseComponent();

                // The observer is only added after statements is non-null, so the next set is not
                // requested before the first data has arrived.
                if (statements != null)
                {
                    tab.OpenComponent<IntersectionObserve>(100);
                    tab.AddAttribute(101, "ChildContent", (RenderFragment<IntersectionObserverContext>)(context => observer =>
                    {
                        observer.OpenElement(102, "div");
                        observer.AddAttribute(103, ScopeAttribute);
                        // The div is registered with the observer context; that is what lets
                        // IsIntersecting change when the div enters the viewport.
                        observer.AddElementReferenceCapture(104, element => context.Ref.Current = element);
                        // AsyncOperation exists only while the marker is visible, so GetNextSet is
                        // tied to scrolling the marker into view rather than to every render.
                        if (context.IsIntersecting)
                        {
                            observer.OpenComponent<AsyncOperation>(105);
                            observer.AddAttribute(106, "AsyncOpertaion", EventCallback.Factory.Create(this, GetNextSet));
                            observer.CloseComponent();
                        }
                        observer.CloseElement();
                    }));
                    tab.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<Statement>>(25);
            // Clicking any grid row passes its record to ViewStatement.
            builder.AddAttribute(26, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<Statement>>(this, ViewStatement));
            builder.CloseComponent();

            builder.OpenComponent<GridAggregates>(28);
            builder.AddAttribute(29, "ChildContent", (RenderFragment)(aggregates =>
            {
                aggregates.OpenComponent<GridAggregate>(30);
                aggregates.AddAttribute(31, "ChildContent", (RenderFragment)(aggregate =>
                {
                    aggregate.OpenComponent<GridAggregateColumns>(32);
                    aggregate.AddAttribute(33, "ChildContent", (RenderFragment)(columns =>
                    {
                        // Each AddSumColumn call uses sequence through sequence+8, so starting
                        // values spaced ten apart (34, 44, 54) cannot overlap, and GridColumns
                        // continues at 64.
                        AddSumColumn(columns, 34, "Credit");
                        AddSumColumn(columns, 44, "Debit");
                        AddSumColumn(columns, 54, "AccBalance");
                    }));
                    aggregate.CloseComponent();
                }));
                aggregates.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(64);
            builder.AddAttribute(65, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(66);
                columns.AddAttribute(67, "Field", "PartnerName");
                columns.AddAttribute(68, "HeaderText", langDictionary[partnerType]);
                columns.CloseComponent();

                // Each amount column also uses sequence through sequence+8, hence 70, 80, 90. For
                // example, a Debit of 12.3456 with DecimalPlaces 2 is shown as 12.35.
                AddAmountColumn(columns, 70, "Debit", langDictionary["Debit"], s => Math.Round(s.Debit, company.DecimalPlaces));
                AddAmountColumn(columns, 80, "Credit", langDictionary["Credit"], s => Math.Round(s.Credit, company.DecimalPlaces));
                AddAmountColumn(columns, 90, "AccBalance", langDictionary["Balance"], s => Math.Round(s.AccBalance, company.DecimalPlaces));
            }));
            builder.CloseComponent();
        }

        private static void AddSumColumn(RenderTreeBuilder builder, int sequence, string field)
        {
            // Adds a footer aggregate that sums the given field across the grid's rows.
            builder.OpenComponent<GridAggregateColumn>(sequence);
            builder.AddAttribute(sequence + 1, "Field", field);
            builder.AddAttribute(sequence + 2, "Type", AggregateType.Sum);
            builder.AddAttribute(sequence + 3, "FooterTemplate", (RenderFragment<object>)(context => footer =>
            {
                // The footer shows Sum as it comes from the grid, so totals are neither rounded to
                // DecimalPlaces nor followed by the currency name, unlike the cells.
                var aggregate = context as AggregateTemplateContext;
                footer.OpenElement(sequence + 4, "div");
                footer.AddAttribute(sequence + 5, ScopeAttribute);
                footer.OpenElement(sequence + 6, "p");
                footer.AddAttribute(sequence + 7, ScopeAttribute);
                footer.AddContent(sequence + 8, aggregate.Sum);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.CloseComponent();
        }

        private void AddAmountColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, Func<Statement, object> roundedAmount)
        {
            // Field stays set so the grid still maps the column to its property, while the
            // Template only changes how each cell is displayed.
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddAttribute(sequence + 1, "Field", field);
            builder.AddAttribute(sequence + 2, "HeaderText", headerText);
            builder.AddAttribute(sequence + 3, "Template", (RenderFragment<object>)(context => cell =>
            {
                var statement = context as Statement;
                cell.OpenElement(sequence + 4, "span");
                cell.AddAttribute(sequence + 5, ScopeAttribute);
                // The cell shows the rounded amount, a space, then the company's currency name,
                // for example "12.35 EUR".
                cell.AddContent(sequence + 6, roundedAmount(statement));
                cell.AddContent(sequence + 7, " ");
                cell.AddContent(sequence + 8, company.CurrencyName);
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
