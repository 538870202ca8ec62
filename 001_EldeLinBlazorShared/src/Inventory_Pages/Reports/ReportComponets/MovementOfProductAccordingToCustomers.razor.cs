/*
 * Renders a report page as a hand-written render tree: a header, then a row holding a result card
 * and a filter sidebar. BuildRenderTree draws the outer layout and picks between a pivot table and
 * a prompt card. BuildPivot draws the pivot table and BuildSideBar draws the filter controls. All
 * three read and write the shared ReportParameters object and look up display text through
 * PDictionary. The sidebar controls only write their choices into ReportParameters. The button
 * passes control to the inherited Filter method, while the pivot table reads the inherited
 * DataSource.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.PivotView;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public class MovementOfProductAccordingToCustomers : MovementOfProductAccordingToCustomersBase
    {
        /// <summary>
        /// Every plain element this component opens gets this as a valueless attribute, so all of
        /// them carry the same marker; components such as ReportHeader or SfButton do not get it.
        /// </summary>
        private const string CssScope = "b-uvlte703yr";

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        /// <summary>
        /// Every visible label that is translated goes through here and is looked up by key in
        /// PDictionary, so the dictionary must be loaded before any text is built.
        /// </summary>
        private string Text(string key) => DictionaryExtension.GetValueOrDefault(PDictionary, key);

        /// <summary>
        /// Sequence numbers are fixed literals, and each is unique across this method and both
        /// helpers: the pivot uses 9–42, the prompt card 43–57 and the sidebar 59–113. The diffing
        /// step matches nodes by these numbers, so reusing or reordering them makes updates compare
        /// the wrong nodes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing at all is rendered until PDictionary is set, because Text needs it. Once the
            // dictionary arrives and the component re-renders, the full page appears.
            if (PDictionary == null)
            {
                return;
            }

            builder.OpenComponent<ReportHeader>(0);
            builder.AddAttribute(1, "Title", Text("Movement Of Product According To Client"));
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n    ");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row con");
            builder.AddAttribute(5, CssScope);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-10 card");
            builder.AddAttribute(8, CssScope);
            // Only null counts as "no product chosen". A list with zero entries is not null, so it
            // still shows the pivot, bound to whatever DataSource currently holds.
            if (ReportParameters.ProductsId != null)
            {
                BuildPivot(builder);
            }
            else
            {
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "messagecard");
                builder.AddAttribute(45, CssScope);
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "messagecard-content");
                builder.AddAttribute(48, CssScope);
                builder.OpenElement(49, "p");
                builder.AddAttribute(50, "class", "messagecard-title");
                builder.AddAttribute(51, CssScope);
                builder.AddContent(52, Text("Product"));
                builder.CloseElement();
                builder.AddMarkupContent(53, "\n                        ");
                builder.OpenElement(54, "p");
                builder.AddAttribute(55, "class", "messagecard-para");
                builder.AddAttribute(56, CssScope);
                builder.AddContent(57, Text("Please select a product to view the report"));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            // This closes the col-10 card. The sidebar is then added as a sibling inside the "row
            // con" div, which is closed last.
            builder.CloseElement();
            builder.AddMarkupContent(58, "\n        ");
            BuildSideBar(builder);
            builder.CloseElement();
        }

        /// <summary>
        /// The pivot layout is fixed. ProductName becomes the columns and CustomerName the rows,
        /// and each cell shows Qty and Price for that pair. For example, two customers buying one
        /// product give two rows under one product column.
        /// </summary>
        private void BuildPivot(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfPivotView<MovementOfProductAccordingToCustomersView>>(9);
            builder.AddAttribute(10, "ShowFieldList", false);
            builder.AddAttribute(11, "Height", "auto");
            // Nested ChildContent lambdas run when the pivot renders its children, not now.
            // DataSource and Text are therefore read at that moment through the captured
            // component.
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(pivot =>
            {
                pivot.OpenComponent<PivotViewDataSourceSettings<MovementOfProductAccordingToCustomersView>>(13);
                pivot.AddAttribute(14, "ExpandAll", false);
                pivot.AddAttribute(15, "EnableSorting", true);
                pivot.AddAttribute(16, "DataSource", DataSource);
                pivot.AddAttribute(17, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<PivotViewColumns>(18);
                    settings.AddAttribute(19, "ChildContent", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<PivotViewColumn>(20);
                        columns.AddAttribute(21, "Name", "ProductName");
                        // The column and row captions are fixed English strings. Only the value
                        // captions further down go through the dictionary.
                        columns.AddAttribute(22, "Caption", "Product Name");
                        columns.CloseComponent();
                    }));
                    settings.CloseComponent();
                    settings.AddMarkupContent(23, "\n                        ");
                    settings.OpenComponent<PivotViewRows>(24);
                    settings.AddAttribute(25, "ChildContent", (RenderFragment)(rows =>
                    {
                        rows.OpenComponent<PivotViewRow>(26);
                        rows.AddAttribute(27, "Name", "CustomerName");
                        rows.AddAttribute(28, "Caption", "Customer Name");
                        rows.CloseComponent();
                    }));
                    settings.CloseComponent();
                    settings.AddMarkupContent(29, "\n                        ");
                    settings.OpenComponent<PivotViewValues>(30);
                    settings.AddAttribute(31, "ChildContent", (RenderFragment)(values =>
                    {
                        values.OpenComponent<PivotViewValue>(32);
                        values.AddAttribute(33, "Name", "Qty");
                        values.AddAttribute(34, "Caption", Text("Qty"));
                        values.CloseComponent();
                        values.AddMarkupContent(35, "\n                            ");
                        values.OpenComponent<PivotViewValue>(36);
                        values.AddAttribute(37, "Name", "Price");
                        values.AddAttribute(38, "Caption", Text("Price"));
                        values.CloseComponent();
                    }));
                    settings.CloseComponent();
                }));
                pivot.CloseComponent();
                pivot.AddMarkupContent(39, "\n                    ");
                pivot.OpenComponent<PivotViewGridSettings>(40);
                pivot.AddAttribute(41, "ColumnWidth", 120d);
                pivot.CloseComponent();
            }));
            // PivotData is assigned after the pivot renders, and only on renders where a product
            // list exists. On other renders it keeps whatever value it held before.
            builder.AddComponentReferenceCapture(42, value =>
                PivotData = (SfPivotView<MovementOfProductAccordingToCustomersView>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The sidebar gathers three filters: products, location and date period. Each one is bound
        /// two-way to a field of ReportParameters.
        /// </summary>
        private void BuildSideBar(RenderTreeBuilder builder)
        {
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "col-2 side-bar");
            builder.AddAttribute(61, CssScope);
            builder.OpenElement(62, "h4");
            builder.AddAttribute(63, CssScope);
            builder.AddContent(64, Text("Select Product"));
            builder.AddContent(65, ":");
            builder.CloseElement();
            builder.AddMarkupContent(66, "\n            ");

            // The first type argument is the bound value type, so every selection replaces
            // ProductsId with a list of the chosen product Ids.
            builder.OpenComponent<SfMultiSelect<List<int>, ProductDropDownView>>(67);
            builder.AddAttribute(68, "Placeholder", "Search Products By Name");
            builder.AddAttribute(69, "ShowDropDownIcon", true);
            builder.AddAttribute(70, "AllowFiltering", true);
            builder.AddAttribute(71, "Value", ReportParameters.ProductsId);
            // The callback assigns the whole list. Clearing all choices stores whatever the
            // control emits in that case, and the main area only switches back to the prompt card
            // if that value is null.
            builder.AddAttribute(72, "ValueChanged",
                EventCallback.Factory.Create<List<int>>(this, value => ReportParameters.ProductsId = value));
            // The expression identifies the bound field for the control's binding and validation
            // support and does not change the value itself.
            builder.AddAttribute(73, "ValueExpression",
                (Expression<Func<List<int>>>)(() => ReportParameters.ProductsId));
            builder.AddAttribute(74, "ChildContent", (RenderFragment)(select =>
            {
                select.OpenComponent<SfDataManager>(75);
                // With CustomAdaptor, options are loaded through the CustomAdaptor component
                // below, which is given the endpoint URL, instead of a list held in memory.
                select.AddAttribute(76, "Adaptor", Adaptors.CustomAdaptor);
                select.AddAttribute(77, "ChildContent", (RenderFragment)(manager =>
                {
                    manager.OpenComponent<CustomAdaptor<ProductDropDownView>>(78);
                    manager.AddAttribute(79, "Url", "api/Helper/ProductDropDown");
                    manager.CloseComponent();
                }));
                select.CloseComponent();
                select.AddMarkupContent(80, "\n            ");
                select.OpenComponent<MultiSelectFieldSettings>(81);
                // Each option shows ProductName and yields its Id. Those Ids are what end up in
                // ProductsId.
                select.AddAttribute(82, "Text", "ProductName");
                select.AddAttribute(83, "Value", "Id");
                select.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(84, value =>
                MultiSelect = (SfMultiSelect<List<int>, ProductDropDownView>)value);
            builder.CloseComponent();
            builder.AddMarkupContent(85, "\n        ");

            builder.OpenElement(86, "h4");
            builder.AddAttribute(87, CssScope);
            builder.AddContent(88, Text("Location"));
            builder.AddContent(89, ":");
            builder.CloseElement();
            builder.AddContent(90, " ");
            builder.OpenComponent<LocationSelector>(91);
            builder.AddAttribute(92, "LocationId", ReportParameters.LocationId);
            // Location is nullable short, so a selector that emits null leaves the location filter
            // unset in ReportParameters.
            builder.AddAttribute(93, "LocationIdChanged",
                EventCallback.Factory.Create<short?>(this, value => ReportParameters.LocationId = value));
            builder.CloseComponent();
            builder.AddMarkupContent(94, "\n        ");

            builder.OpenElement(95, "h4");
            builder.AddAttribute(96, CssScope);
            builder.AddContent(97, Text("Period"));
            builder.AddContent(98, ":");
            builder.CloseElement();
            builder.AddMarkupContent(99, "\n        ");
            // The date range is bound through two separate pairs for its start and end. DateFrom
            // and DateTo are updated independently, and nothing here checks that the start comes
            // before the end.
            builder.OpenComponent<SfDateRangePicker<DateTime>>(100);
            builder.AddAttribute(101, "Format", DateFormat);
            builder.AddAttribute(102, "StartDate", ReportParameters.DateFrom);
            builder.AddAttribute(103, "StartDateChanged",
                EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateFrom = value));
            builder.AddAttribute(104, "StartDateExpression",
                (Expression<Func<DateTime>>)(() => ReportParameters.DateFrom));
            builder.AddAttribute(105, "EndDate", ReportParameters.DateTo);
            builder.AddAttribute(106, "EndDateChanged",
                EventCallback.Factory.Create<DateTime>(this, value => ReportParameters.DateTo = value));
            builder.AddAttribute(107, "EndDateExpression",
                (Expression<Func<DateTime>>)(() => ReportParameters.DateTo));
            builder.CloseComponent();
            builder.AddMarkupContent(108, "\n        ");

            builder.OpenComponent<SfButton>(109);
            builder.AddAttribute(110, "IsPrimary", true);
            builder.AddAttribute(111, "class", "w-100 mt-3");
            // Changing a control only mutates ReportParameters. The inherited Filter method is
            // what acts on those values when the button is clicked.
            builder.AddAttribute(112, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
            builder.AddAttribute(113, "ChildContent", (RenderFragment)(button =>
            {
                button.AddContent(114, Text("Filter"));
            }));
            builder.CloseComponent();
            // This closes the col-2 sidebar div. The caller then closes the enclosing row.
            builder.CloseElement();
        }
    }
}
