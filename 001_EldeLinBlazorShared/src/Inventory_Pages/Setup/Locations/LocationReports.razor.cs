/*
 * Renders a read-only details page for one inventory location: its fields, activate/deactivate and
 * view-toggle buttons, a sticker settings dialog, and grids of the location's document headers.
 * Everything is built by hand on RenderTreeBuilder. Output starts inside the Perm component, whose
 * child content calls BuildPageContent with the permission dictionary it supplies. The page
 * content nests through BuildLocationCard, BuildLocationDetails, BuildDocumentsCard and
 * BuildDocumentGrids. State such as Location, POHeaders and the view flags comes from
 * LocationReportsBase and is only read here; the buttons hand clicks back to base-class handlers.
 */
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using System.Net.Http.Json;
using Syncfusion.Blazor.Popups;
using Microsoft.Extensions.Logging;
using EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Navigations = Syncfusion.Blazor.Navigations;
using Cards = Syncfusion.Blazor.Cards;
using Inputs = Syncfusion.Blazor.Inputs;
using Buttons = Syncfusion.Blazor.Buttons;
using DropDowns = Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations;

public class LocationReports : LocationReportsBase
{
    [Inject] private HttpClient Http { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Emitted as raw markup after the Perm component on every render, so these rules apply whether
    /// or not the page content itself is rendered.
    /// </summary>
    private const string PageStyle = "<style>\n\t.e-grid .e-filtered::before {\n\t\tcolor: red;\n\t\t// set the color to filtered icon font-size: medium;\n\t\t// set the font-size to filtered icon\n\t}\n\n\t.card-style {\n\t\tbackground-color: white;\n\t\tpadding: 2rem 1rem;\n\t\tbox-shadow: 0px 3px 6px #00000029;\n\t\tborder: 1px solid #BCE0FD;\n\t\tborder-radius: 10px;\n\t\tdisplay: flex;\n\t\tflex-direction: column;\n\t\tgap: 1rem;\n\t\tmargin-top: 1rem;\n\t}\n\n\n\t.e-grid .e-gridcontent {\n\t}\n\n\t.e-toast-content {\n\t\tbackground-color: #46aa5a91;\n\t}\n\n\t#unable .e-toast-content {\n\t\tbackground-color: #d4b0b0;\n\t}\n\n</style>";

    /// <summary>
    /// Perm is given only a screen code and a templated child. The child is a
    /// RenderFragment&lt;Dictionary&lt;string, string&gt;&gt;, so the page body is built only when
    /// Perm invokes that template with a dictionary, which is then passed through as perms.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "ScreenCode", "ILOC");
        builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content => BuildPageContent(content, perms)));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");
        builder.AddMarkupContent(4, PageStyle);
    }

    /// <summary>
    /// Renders nothing until the base-class Render flag is set. Beyond that point only the
    /// breadcrumb tolerates a null Location, through the ?. operator; the heading, the card and the
    /// sticker dialog all sit behind Location != null checks. The helpers below dereference
    /// Location freely because they are reached only through those checks.
    /// </summary>
    private void BuildPageContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        if (!Render)
        {
            return;
        }

        builder.OpenComponent<Navigations.SfBreadcrumb>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(crumbs =>
        {
            crumbs.OpenComponent<Navigations.BreadcrumbItems>(2);
            crumbs.AddAttribute(3, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<Navigations.BreadcrumbItem>(4);
                items.AddAttribute(5, "IconCss", "e-icons e-home");
                items.AddAttribute(6, "Url", "/");
                items.CloseComponent();
                items.OpenComponent<Navigations.BreadcrumbItem>(7);
                // Labels on this page are looked up by their English text in OPDictionary, and the
                // column headers in StockDictionary. A missing key therefore fails here during
                // rendering, not later.
                items.AddAttribute(8, "Text", OPDictionary["Locations"]);
                items.AddAttribute(9, "Url", "/Locations");
                items.CloseComponent();
                items.OpenComponent<Navigations.BreadcrumbItem>(10);
                items.AddAttribute(11, "Text", Location?.LocationName);
                items.AddAttribute(12, "Url", "./breadcrumb/default-functionalities");
                items.CloseComponent();
            }));
            crumbs.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "style", "margin: 1rem;");
        if (Location != null)
        {
            builder.OpenElement(15, "h3");
            builder.AddAttribute(16, "class", "title");
            builder.OpenElement(17, "span");
            builder.AddAttribute(18, "class", "title");
            builder.AddContent(19, Location.LocationName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<Cards.SfCard>(20);
            builder.AddAttribute(21, "CssClass", "card-style");
            // BuildLocationCard is passed as a method group cast to RenderFragment. It runs when
            // SfCard renders its child content, reading Location at that moment.
            builder.AddAttribute(22, "ChildContent", (RenderFragment)BuildLocationCard);
            builder.CloseComponent();
        }
        builder.CloseElement();

        if (Location != null)
        {
            builder.OpenComponent<ShowStickerSettingsDialog>(23);
            builder.AddAttribute(24, "HeaderTitle", OPDictionary["Barcode Sticker Settings"]);
            builder.AddAttribute(25, "LocationId", Location.Id);
            builder.AddAttribute(26, "Perms", perms);
            // After render the captured instance is stored in StickerSettings, so that field is
            // unset until the dialog has rendered once with a non-null Location.
            builder.AddComponentReferenceCapture(27, dialog => StickerSettings = (ShowStickerSettingsDialog)dialog);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Makes up the card body: a header showing the name, then two CardContent sections. The first
    /// holds the editable-looking details and buttons, the second holds the document grids.
    /// </summary>
    private void BuildLocationCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Cards.CardHeader>(0);
        builder.AddAttribute(1, "Title", Location.LocationName);
        builder.CloseComponent();

        builder.OpenComponent<Cards.CardContent>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildLocationDetails);
        builder.CloseComponent();

        builder.OpenComponent<Cards.CardContent>(4);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildDocumentsCard);
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out two tables: the first holds name, type and notes, the second holds address, email,
    /// phone and website. Every input is created with Enabled false, so the page only displays
    /// values. The ValueChanged and ValueExpression pairs keep the usual two-way binding shape with
    /// Location as the target.
    /// </summary>
    private void BuildLocationDetails(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "header");

        builder.OpenElement(2, "table");
        // AddTextRow wraps its output in a region, so the single sequence number passed here (3,
        // then 19, 22 to 25 below) stands in for all of its inner frames.
        AddTextRow(builder, 3, OPDictionary["Location"], Location.LocationName, value => Location.LocationName = value, () => Location.LocationName);

        builder.OpenElement(4, "tr");
        builder.OpenElement(5, "td");
        builder.OpenElement(6, "span");
        builder.AddContent(7, OPDictionary["Location Type"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(8, "td");
        // TValue is byte to match Location.LocationTypeId. The dropdown displays the
        // LocationTypeDto whose Id equals that value, with its TypeName as text, per the field
        // settings below.
        builder.OpenComponent<DropDowns.SfDropDownList<byte, LocationTypeDto>>(9);
        builder.AddAttribute(10, "Enabled", false);
        builder.AddAttribute(11, "DataSource", LocationTypes);
        builder.AddAttribute(12, "Value", Location.LocationTypeId);
        builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => Location.LocationTypeId = value));
        builder.AddAttribute(14, "ValueExpression", (Expression<Func<byte>>)(() => Location.LocationTypeId));
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(fields =>
        {
            fields.OpenComponent<DropDowns.DropDownListFieldSettings>(16);
            fields.AddAttribute(17, "Text", "TypeName");
            fields.AddAttribute(18, "Value", "Id");
            fields.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        AddTextRow(builder, 19, OPDictionary["Notes"], Location.Notes, value => Location.Notes = value, () => Location.Notes);
        builder.CloseElement();

        builder.OpenElement(20, "table");
        // Adds an empty row before the contact fields, which appears to offset the second table's
        // rows against the first.
        builder.AddMarkupContent(21, "<tr><td></td></tr>");
        AddTextRow(builder, 22, OPDictionary["Address"], Location.Address, value => Location.Address = value, () => Location.Address);
        AddTextRow(builder, 23, OPDictionary["Email"], Location.EmailAddress, value => Location.EmailAddress = value, () => Location.EmailAddress);
        AddTextRow(builder, 24, OPDictionary["Phone Number"], Location.PhoneNumber, value => Location.PhoneNumber = value, () => Location.PhoneNumber);
        AddTextRow(builder, 25, OPDictionary["Website"], Location.Website, value => Location.Website = value, () => Location.Website);
        builder.CloseElement();

        builder.CloseElement();

        builder.AddMarkupContent(26, "\n");
        builder.OpenComponent<Buttons.SfButton>(27);
        // The two buttons take opposite hidden values from IsActive, so only one of them is shown.
        // An active location shows Deactivate, an inactive one shows Activate. Both call the same
        // ActivateToggle handler with the current Location.
        builder.AddAttribute(28, "hidden", !Location.IsActive);
        builder.AddAttribute(29, "style", "float:right; background-color: rgba(191, 64, 64, 0.7) !important");
        builder.AddAttribute(30, "IconCss", "fas fa-save");
        builder.AddAttribute(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActivateToggle(Location)));
        builder.AddAttribute(32, "ChildContent", (RenderFragment)(text => text.AddContent(33, OPDictionary["Deactivate Location"])));
        builder.CloseComponent();

        builder.AddMarkupContent(34, "\n");
        builder.OpenComponent<Buttons.SfButton>(35);
        builder.AddAttribute(36, "hidden", Location.IsActive);
        builder.AddAttribute(37, "style", "float:right; background-color: rgba(67, 167, 69, 0.7) !important ");
        builder.AddAttribute(38, "IconCss", "fas fa-save");
        builder.AddAttribute(39, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActivateToggle(Location)));
        builder.AddAttribute(40, "ChildContent", (RenderFragment)(text => text.AddContent(41, OPDictionary["Activate Location"])));
        builder.CloseComponent();

        builder.AddMarkupContent(42, "\n");
        builder.OpenComponent<Buttons.SfButton>(43);
        // Same pairing driven by LocationViewDefault: true shows "Show All Documents", false shows
        // "Show Documents By Group". Which grid container is visible is decided separately, by
        // ShowGroupedReports and ShowAllReports in BuildDocumentGrids.
        builder.AddAttribute(44, "hidden", !LocationViewDefault);
        builder.AddAttribute(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAllTOggle));
        builder.AddAttribute(46, "ChildContent", (RenderFragment)(text => text.AddContent(47, OPDictionary["Show All Documents"])));
        builder.CloseComponent();

        builder.AddMarkupContent(48, "\n");
        builder.OpenComponent<Buttons.SfButton>(49);
        builder.AddAttribute(50, "hidden", LocationViewDefault);
        builder.AddAttribute(51, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowGroupedTOggle));
        builder.AddAttribute(52, "ChildContent", (RenderFragment)(text => text.AddContent(53, OPDictionary["Show Documents By Group"])));
        builder.CloseComponent();

        builder.AddMarkupContent(54, "\n");
        builder.OpenComponent<Buttons.SfButton>(55);
        builder.AddAttribute(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenStickerSettings));
        builder.AddAttribute(57, "ChildContent", (RenderFragment)(text => text.AddContent(58, OPDictionary["Custom Barcode Sticker"])));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one label/text-box table row. OpenRegion gives the row its own sequence space, so
    /// the inner numbers 0 to 9 can repeat across calls without confusing Blazor's diff. For
    /// example, the Email row at sequence 23 and the Phone row at 24 both use inner 0 to 9, yet
    /// their frames stay distinct.
    /// </summary>
    private void AddTextRow(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.OpenElement(1, "td");
        builder.OpenElement(2, "span");
        builder.AddContent(3, label);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(4, "td");
        builder.OpenComponent<Inputs.SfTextBox>(5);
        builder.AddAttribute(6, "Enabled", false);
        builder.AddAttribute(7, "Value", value);
        // setValue is wrapped as the box's ValueChanged callback. Because the box is disabled,
        // this only matters if Enabled is ever changed.
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.AddAttribute(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps the document grids in a second styled card nested inside the outer card's content.
    /// </summary>
    private void BuildDocumentsCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Cards.SfCard>(0);
        builder.AddAttribute(1, "CssClass", "card-style");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<Cards.CardContent>(3);
            card.AddAttribute(4, "ChildContent", (RenderFragment)BuildDocumentGrids);
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Always renders both views, grouped and all-documents, and toggles only their hidden
    /// attributes. Switching views therefore shows or hides grids that already exist rather than
    /// creating new ones. Both views read the same POHeaders collection.
    /// </summary>
    private void BuildDocumentGrids(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "hidden", !ShowGroupedReports);
        // Emits one grid per distinct DocumentTypeId. For example, headers with type ids 1, 1 and
        // 2 produce two grids, the first with two rows and the second with one. An empty POHeaders
        // produces no grouped grids, leaving this container empty. The same sequence numbers are
        // reused on each iteration without keys, so grids are matched by position between renders.
        foreach (var group in POHeaders.GroupBy(v => v.DocumentTypeId))
        {
            builder.OpenComponent<SfGrid<DocumentHeaderForReportsViewModel>>(2);
            builder.AddAttribute(3, "DataSource", group);
            builder.AddAttribute(4, "AllowPaging", true);
            builder.AddAttribute(5, "AllowSorting", true);
            builder.AddAttribute(6, "AllowFiltering", true);
            builder.AddAttribute(7, "GridLines", GridLine.Both);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<Navigations.SfToolbar>(9);
                grid.AddAttribute(10, "ChildContent", (RenderFragment)(toolbar =>
                {
                    toolbar.OpenComponent<Navigations.ToolbarItems>(11);
                    toolbar.AddAttribute(12, "ChildContent", (RenderFragment)(items =>
                    {
                        items.OpenComponent<Navigations.ToolbarItem>(13);
                        // The foreach variable is fresh on each iteration, so each toolbar
                        // template reads its own group. First() always finds an element because
                        // GroupBy never yields an empty group; the title is that first header's
                        // DocumentTypeName.
                        items.AddAttribute(14, "Template", (RenderFragment)(title =>
                        {
                            title.OpenElement(15, "h3");
                            title.AddContent(16, group.First().DocumentTypeName);
                            title.CloseElement();
                        }));
                        items.CloseComponent();
                    }));
                    toolbar.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridFilterSettings>(17);
                // Grouped grids use the menu filter, while the combined grid below uses the
                // Excel-style filter. Both share the same column set via AddDocumentColumns.
                grid.AddAttribute(18, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                grid.CloseComponent();

                AddDocumentColumns(grid, 19);
            }));
            // Every grouped grid assigns the same DocumentsGrid field, so after a render it holds
            // whichever grid's reference capture ran last.
            builder.AddComponentReferenceCapture(20, grid => DocumentsGrid = (SfGrid<DocumentHeaderForReportsViewModel>)grid);
            builder.CloseComponent();
            builder.AddMarkupContent(21, "\n<br>");
        }
        builder.CloseElement();

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "hidden", !ShowAllReports);
        builder.OpenComponent<SfGrid<DocumentHeaderForReportsViewModel>>(24);
        // Binds the full ungrouped POHeaders list, so rows of every document type appear together
        // in this grid.
        builder.AddAttribute(25, "DataSource", POHeaders);
        builder.AddAttribute(26, "AllowPaging", true);
        builder.AddAttribute(27, "AllowSorting", true);
        builder.AddAttribute(28, "AllowFiltering", true);
        builder.AddAttribute(29, "GridLines", GridLine.Both);
        builder.AddAttribute(30, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridFilterSettings>(31);
            grid.AddAttribute(32, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
            grid.CloseComponent();

            grid.OpenComponent<GridEvents<DocumentHeaderForReportsViewModel>>(33);
            grid.CloseComponent();

            AddDocumentColumns(grid, 34);
        }));
        // The combined grid is kept separately in PurchaseOrderHeaderGrid, distinct from the
        // grouped grids' field.
        builder.AddComponentReferenceCapture(35, grid => PurchaseOrderHeaderGrid = (SfGrid<DocumentHeaderForReportsViewModel>)grid);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Adds the three shared columns (reference number, date and status) inside a region. Callers
    /// can then place them at any sequence number, 19 in the grouped grids and 34 in the combined
    /// grid, without clashing with their own numbering.
    /// </summary>
    private void AddDocumentColumns(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<GridColumns>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
        {
            columns.OpenComponent<GridColumn>(2);
            columns.AddAttribute(3, "Field", "ReferenceNumber");
            columns.AddAttribute(4, "HeaderText", StockDictionary["Reference Number"]);
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(5);
            columns.AddAttribute(6, "Field", "DocumentDate");
            // "d" is the standard short date format, so only the date part of DocumentDate is
            // shown, formatted for the current culture.
            columns.AddAttribute(7, "Format", "d");
            columns.AddAttribute(8, "HeaderText", StockDictionary["Date"]);
            columns.AddAttribute(9, "Type", ColumnType.Date);
            columns.AddAttribute(10, "TextAlign", TextAlign.Center);
            columns.AddAttribute(11, "AllowSearching", false);
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(12);
            columns.AddAttribute(13, "Field", "DocumentStatusId");
            columns.AddAttribute(14, "HeaderText", StockDictionary["Status"]);
            columns.AddAttribute(15, "TextAlign", TextAlign.Center);
            // The grid hands the row to the template as object. The template casts it back to the
            // view model and renders the status as an InventoryStatus component keyed by
            // DocumentStatusId, not as the raw id.
            columns.AddAttribute(16, "Template", (RenderFragment<object>)(context => status =>
            {
                var document = context as DocumentHeaderForReportsViewModel;
                status.OpenComponent<InventoryStatus>(17);
                status.AddAttribute(18, "StatusId", document.DocumentStatusId);
                status.CloseComponent();
            }));
            // Template for each entry in the status column's filter list. It shows the raw filter
            // value from FilterItemTemplateContext as the item's text.
            columns.AddAttribute(19, "FilterItemTemplate", (RenderFragment<object>)(context => filter =>
            {
                filter.OpenComponent<GridFilterSettings>(20);
                filter.AddAttribute(21, "Type", Syncfusion.Blazor.Grids.FilterType.CheckBox);
                filter.CloseComponent();
                filter.AddContent(22, (context as FilterItemTemplateContext).Value);
            }));
            columns.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
