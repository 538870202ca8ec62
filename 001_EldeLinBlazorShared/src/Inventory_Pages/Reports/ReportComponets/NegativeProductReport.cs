/*
 * Builds a Blazor report page directly in the render tree. The page has a header with print and
 * Excel export, a paged grid loaded through a custom data adaptor, a side panel of filters and a
 * product history modal. The filter inputs write into the single ReportParameters object, which
 * the print, export and grid adaptor components all receive, so each reads the same filter values.
 * Nothing renders until PDictionary is set, and the grid renders only when Render is true. Grid
 * and ProductHistoryModal are filled by component reference captures after render.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using PrintReport = EldeLin.Blazor.Shared.Components.PrintReport;
using ReportHeader = EldeLin.Blazor.Shared.Components.Utilities.ReportHeader;
using InputField = EldeLin.Blazor.Shared.Components.Utilities.InputField;
using LocationSelector = EldeLin.Blazor.Shared.Components.Utilities.LocationSelector;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;

public class NegativeProductReport : NegativeProductReportBase
{
    /// <summary>
    /// The print button, the Excel export and the grid's data adaptor all get this one URL, so they
    /// query the same endpoint.
    /// </summary>
    private const string ReportUrl = "api/InventoryReports/NegativeProductReport";
    /// <summary>
    /// Added as a valueless attribute to every HTML element this class opens, the same way Blazor
    /// CSS isolation marks elements for scoped styles.
    /// </summary>
    private const string ScopeAttribute = "b-8f5ehjk1rz";

    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Returning here renders nothing, not even the header, because every title and header text
        // is looked up in this dictionary.
        if (PDictionary == null)
        {
            return;
        }

        // Sequence numbers are fixed literals that Blazor's diff uses to match frames between
        // renders, so new calls need numbers not already used in this tree; gaps such as 6 or 32
        // are harmless.
        builder.OpenComponent<ReportHeader>(0);
        builder.AddAttribute(1, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "Negative Product Report"));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<PrintReport>(3);
            header.AddAttribute(4, "URL", ReportUrl);
            header.AddAttribute(5, "ObjectPatameter", ReportParameters);
            header.CloseComponent();

            header.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<NegativeProductReportView>>(7);
            header.AddAttribute(8, "URL", ReportUrl);
            header.AddAttribute(9, "ObjectPatameter", ReportParameters);
            header.AddAttribute(10, "FileName", "NegativeProductReport");
            // A delegate is passed instead of the grid itself because Grid is only set by the
            // reference capture after the grid renders, and the header renders before it; the
            // lambda reads the field when it is called.
            header.AddAttribute(11, "GetGrid", new Func<SfGrid<NegativeProductReportView>>(() => Grid));
            header.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "row");
        builder.AddAttribute(14, ScopeAttribute);

        builder.OpenElement(15, "div");
        // Below the md breakpoint order-2 moves the grid after the next item in the row; from md
        // up order-md-1 puts it first.
        builder.AddAttribute(16, "class", "col-12 col-md-10 order-2 order-md-1");
        builder.AddAttribute(17, ScopeAttribute);
        // When Render is false the column div is still emitted but stays empty, so the row layout
        // and the side panel keep their place.
        if (Render)
        {
            BuildGrid(builder);
        }
        builder.CloseElement();

        builder.OpenComponent<SidePanel>(80);
        builder.AddAttribute(81, "ChildContent", (RenderFragment)BuildFilters);
        builder.CloseComponent();

        builder.CloseElement();

        // The modal sits outside the row div, and ProductHistoryModal stays null until this
        // component has rendered once.
        builder.OpenComponent<ProductHistoryComponent<ProductForSearch>>(111);
        builder.AddAttribute(112, "OnProductSelected", EventCallback.Factory.Create(this, ProductHistoryClosed));
        builder.AddComponentReferenceCapture(113, value => ProductHistoryModal = (ProductHistoryComponent<ProductForSearch>)value);
        builder.CloseComponent();
    }

    private void BuildGrid(RenderTreeBuilder builder)
    {
        // The grid is created only inside BuildGrid, so with Render false there is no grid and no
        // Grid reference to capture.
        builder.OpenComponent<SfGrid<NegativeProductReportView>>(18);
        builder.AddAttribute(19, "Width", "auto");
        builder.AddAttribute(20, "EnableAltRow", true);
        builder.AddAttribute(21, "AllowResizing", true);
        builder.AddAttribute(22, "AllowPaging", true);
        builder.AddAttribute(23, "ShowColumnChooser", true);
        builder.AddAttribute(24, "AllowSorting", true);
        builder.AddAttribute(25, "Toolbar", new string[] { "ColumnChooser" });
        builder.AddAttribute(26, "EnableAdaptiveUI", true);
        builder.AddAttribute(27, "AdaptiveUIMode", AdaptiveMode.Mobile);
        builder.AddAttribute(28, "RowRenderingMode", RowDirection.Vertical);
        builder.AddAttribute(29, "ChildContent", (RenderFragment)(grid =>
        {
            // Double-clicking a row goes to RecordDoubleClickHandler with the clicked record in
            // the event args.
            grid.OpenComponent<GridEvents<NegativeProductReportView>>(30);
            grid.AddAttribute(31, "OnRecordDoubleClick",
                EventCallback.Factory.Create<RecordDoubleClickEventArgs<NegativeProductReportView>>(this, RecordDoubleClickHandler));
            grid.CloseComponent();

            // With CustomAdaptor the grid holds no data of its own and asks the nested
            // CustomAdapterV2 for each page and sort; passing the same ReportParameters instance
            // makes the current filter values part of each request.
            grid.OpenComponent<SfDataManager>(33);
            grid.AddAttribute(34, "Adaptor", Adaptors.CustomAdaptor);
            grid.AddAttribute(35, "ChildContent", (RenderFragment)(dataManager =>
            {
                dataManager.OpenComponent<CustomAdapterV2<NegativeProductReportView>>(36);
                dataManager.AddAttribute(37, "ObjectPatameter", ReportParameters);
                dataManager.AddAttribute(38, "URl", ReportUrl);
                dataManager.CloseComponent();
            }));
            grid.CloseComponent();

            // Five page-number buttons are shown at a time, and the page size starts at 20, one of
            // the sizes offered in the dropdown.
            grid.OpenComponent<GridPageSettings>(40);
            grid.AddAttribute(41, "PageCount", 5);
            grid.AddAttribute(42, "PageSize", 20);
            grid.AddAttribute(43, "PageSizes", new string[] { "5", "10", "20", "50" });
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(45);
            grid.AddAttribute(46, "ChildContent", (RenderFragment)BuildColumns);
            grid.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(78, value => Grid = (SfGrid<NegativeProductReportView>)value);
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder columns)
    {
        // Each AddColumn call uses three sequence numbers (sequence, +1, +2), so starts step by
        // four: 47 takes 47, 48 and 49, and the next column starts at 51.
        AddColumn(columns, 47, "SKU", "SKU");
        AddColumn(columns, 51, "Category", "Category Name");
        AddColumn(columns, 55, "ProductName", "Product Name");
        AddColumn(columns, 59, "Unit", "Unit");
        AddColumn(columns, 63, "Qty", "Qty");

        // The history button column has no field, cannot be edited, keeps a fixed 40px width and
        // is hidden from the column chooser so it cannot be turned off.
        columns.OpenComponent<GridColumn>(67);
        columns.AddAttribute(68, "AllowEditing", false);
        columns.AddAttribute(69, "MinWidth", "40");
        columns.AddAttribute(70, "Width", "40");
        columns.AddAttribute(71, "ShowInColumnChooser", false);
        columns.AddAttribute(72, "Template", (RenderFragment<object>)(context => cell =>
        {
            // The template context is typed object; the as-cast gives null for any other type, and
            // ShowProductHistory then gets an empty string instead of a SKU.
            var detail = context as NegativeProductReportView;
            cell.OpenElement(73, "button");
            cell.AddAttribute(74, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowProductHistory(detail?.SKU ?? string.Empty)));
            cell.AddAttribute(75, "class", "fa-solid fa-clock-rotate-left");
            cell.AddAttribute(76, "style", "border: none;");
            cell.AddAttribute(77, ScopeAttribute);
            cell.CloseElement();
        }));
        columns.CloseComponent();
    }

    /// <summary>
    /// Adds a plain bound column whose header text comes from PDictionary under the given key.
    /// </summary>
    private void AddColumn(RenderTreeBuilder columns, int sequence, string field, string headerKey)
    {
        columns.OpenComponent<GridColumn>(sequence);
        columns.AddAttribute(sequence + 1, "Field", field);
        columns.AddAttribute(sequence + 2, "HeaderText", DictionaryExtension.GetValueOrDefault(PDictionary, headerKey));
        columns.CloseComponent();
    }

    private void BuildFilters(RenderTreeBuilder panel)
    {
        panel.OpenComponent<InputField>(82);
        panel.AddAttribute(83, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "Search by"));
        panel.AddAttribute(84, "ChildContent", (RenderFragment)(field =>
        {
            field.OpenComponent<SfTextBox>(85);
            field.AddAttribute(86, "Placeholder", DictionaryExtension.GetValueOrDefault(PDictionary, "barcode, SKU, Supplier Code"));
            // Value, ValueChanged and ValueExpression are the three parameters that @bind-Value
            // expands to; the callback writes the typed text straight into ReportParameters.SKU.
            field.AddAttribute(87, "Value", ReportParameters.SKU);
            field.AddAttribute(88, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => ReportParameters.SKU = value));
            field.AddAttribute(89, "ValueExpression", (Expression<Func<string>>)(() => ReportParameters.SKU));
            field.CloseComponent();
        }));
        panel.CloseComponent();

        panel.OpenComponent<InputField>(91);
        panel.AddAttribute(92, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "Tag"));
        panel.AddAttribute(93, "ChildContent", (RenderFragment)(field =>
        {
            field.OpenComponent<TagMultiSelection>(94);
            field.AddAttribute(95, "Tags", ReportParameters.TagsId);
            // The callback replaces TagsId with the list it receives instead of editing the
            // existing one.
            field.AddAttribute(96, "TagsChanged",
                EventCallback.Factory.Create<List<int>>(this, value => ReportParameters.TagsId = value));
            field.CloseComponent();
        }));
        panel.CloseComponent();

        panel.OpenComponent<InputField>(98);
        panel.AddAttribute(99, "Title", DictionaryExtension.GetValueOrDefault(PDictionary, "Location"));
        panel.AddAttribute(100, "ChildContent", (RenderFragment)(field =>
        {
            field.OpenComponent<LocationSelector>(101);
            field.AddAttribute(102, "LocationId", ReportParameters.LocationId);
            // LocationId is a nullable short, so the selector can pass null back into the
            // parameters.
            field.AddAttribute(103, "LocationIdChanged",
                EventCallback.Factory.Create<short?>(this, value => ReportParameters.LocationId = value));
            field.CloseComponent();
        }));
        panel.CloseComponent();

        panel.OpenComponent<SfButton>(105);
        panel.AddAttribute(106, "IsPrimary", true);
        panel.AddAttribute(107, "class", "w-100 mt-3");
        // Pressing Filter calls the inherited Filter method; the inputs above only change
        // ReportParameters.
        panel.AddAttribute(108, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Filter));
        panel.AddAttribute(109, "ChildContent", (RenderFragment)(button =>
        {
            button.AddContent(110, DictionaryExtension.GetValueOrDefault(PDictionary, "Filter"));
        }));
        panel.CloseComponent();
    }
}
