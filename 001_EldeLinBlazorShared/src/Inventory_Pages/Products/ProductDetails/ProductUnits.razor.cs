/*
 * Builds a Blazor page entirely in code with RenderTreeBuilder. It shows a product's units of
 * measure in a Syncfusion grid. Each unit row has a detail area that lists the unit's retail
 * prices and, when ShowBarcode is set, its barcodes. Two modal dialogs, one for a barcode and one
 * for a retail price, sit beside the grid. Every list, flag, permission key, dialog-visibility
 * field, record being edited and event handler comes from ProductUnitsBase. This code reads that
 * state on each render and wires grid, button and dialog events back to the base handlers, so a
 * change in Perms, Disabled or a visibility field takes effect on the next render.
 */
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
    /// <summary>
    /// The router requires an authorized user before it renders this page at /ProductRetails. Every
    /// field, flag and handler used below is inherited from ProductUnitsBase.
    /// </summary>
    [Authorize]
    [Route("/ProductRetails")]
    public class ProductUnits : ProductUnitsBase
    {
        /// <summary>
        /// Icon markup placed before the label of all three add buttons: units toolbar, retail
        /// price and barcode. It is emitted through AddMarkupContent, so it goes into the page as
        /// raw HTML rather than escaped text.
        /// </summary>
        private const string AddIconMarkup = "<i class=\"e-add e-icons e-btn-icon e-icon-left\"></i>\n";

        /// <summary>
        /// Stylesheet emitted on every render. Many rules match the element IDs given to the grids
        /// below (UnitsGrid, RetailsGrid, BarcodesGrid, UnitsToolbar). The units grid loses its
        /// header row, border and shadow, its detail expand and collapse icons are hidden, and its
        /// rows are tinted. The retail grid keeps its header and detail icons visible. Renaming a
        /// grid ID silently drops these rules. The master-grid class lays out the retail dialog as
        /// two columns of at most 350px each.
        /// </summary>
        private const string PageStyles = @"<style>
    .e-grid.sf-grid .e-gridcontent .e-content, .e-grid.sf-grid .e-gridcontent .e-content .e-movablecontent {
        overflow-y: auto;
        overflow-x: hidden;
    }

    .grid-container {
        display: grid;
        grid-template-columns: auto auto;
        width: 100%;
    }

    td {
        text-align: inherit;
    }

    .e-grid .e-altrow {
        background-color: #ffffff !important;
    }

    .e-checkbox-wrapper.e-checkbox-disabled .e-label, .e-css.e-checkbox-wrapper.e-checkbox-disabled .e-label {
        color: black;
        font-weight: bold;
    }

    #UnitsGrid.e-grid .e-gridheader .e-columnheader {
        display: none;
    }

    #UnitsGrid.e-grid {
        box-shadow: none;
        border: none;
    }

    #UnitsToolbar.e-control.e-toolbar.e-lib.e-keyboard {
        border: none;
    }

    #UnitsGrid.e-grid .e-detailrowcollapse, #UnitsGrid.e-grid .e-detailrowexpand {
        border-style: solid;
        border-width: 1px 0 0;
        cursor: pointer;
        visibility: hidden;
    }

    #UnitsGrid.e-detail-intent {
        visibility: collapse;
    }

    #RetailsGrid.e-grid .e-detailrowcollapse, #RetailsGrid.e-grid .e-detailrowexpand {
        border-style: solid;
        border-width: 1px 0 0;
        cursor: pointer;
        visibility: visible;
    }

    #UnitsGrid.e-grid .e-altrow, #UnitsGrid.e-grid .e-row {
        background-color: #dbf0ff !important;
    }

    .e-bigger #BarcodesGrid.e-grid.e-row-responsive .e-gridcontent td[data-cell], .e-bigger #BarcodesGrid.e-grid.e-row-responsive .e-summarycontent td[data-cell], .e-bigger #BarcodesGrid.e-grid.e-row-responsive .e-gridcontent td[data-cell], .e-bigger #BarcodesGrid.e-grid.e-row-responsive .e-summarycontent td[data-cell] {
        padding-bottom: 5px;
        padding-left: 5%;
        padding-top: 5px;
        position: relative;
    }

    #RetailsGrid.e-grid .e-gridheader .e-columnheader {
        display: contents;
    }

    #RetailsGrid.e-grid .e-headercell {
        background-color: inherit;
    }

    .centerColContent {
        justify-content: flex-start;
        display: flex;
        flex-wrap: wrap;
        color: cornflowerblue;
    }

    .SeperatingBorder {
        border-left: 1px solid #B0DBFC;
        border-right: 1px solid #B0DBFC;
    }

    .FlexEnd {
        display: flex;
        justify-content: flex-end;
        align-items: center;
    }

    .FlexStart {
        display: flex;
        justify-content: flex-start;
        align-items: center;
    }

    .e-tooltip-wrap.e-popup {
        background-color: #ECBDB3;
        border: 1px solid #ECBDB3;
    }

    .e-tooltip-wrap .e-arrow-tip-outer.e-tip-top {
        border-bottom: 8px solid #ECBDB3;
        border-left: 8px solid #ECBDB3;
        border-right: 8px solid #ECBDB3;
    }

    .master-grid {
        white-space: nowrap;
        display: grid;
        grid-template-columns: repeat(2,minmax(min-content,350px));
        justify-content: space-between;
        gap: 0 1.5rem;
    }

    .add-button {
        height: fit-content;
        background-color: #2699FB;
        color: white;
        font-size: 1.4rem;
        border: 1px solid #2699FB;
        border-radius: 5px;
        padding: 0.4rem 0.8rem;
        font-weight: bold;
        display: flex;
        align-items: center;
    }

        .add-button:hover {
            background-color: #007FEB;
        }
</style>";

        /// <summary>
        /// Stylesheet limited by a media query to screens 900px wide or less, where master-grid
        /// drops to one column. It is emitted after PageStyles with the same selector, so it wins
        /// the cascade at those widths.
        /// </summary>
        private const string SmallScreenStyles = @"<style media=""only screen and (max-width: 900px)"">
    .master-grid {
        grid-template-columns: repeat(1,1fr);
    }
</style>";

        /// <summary>
        /// Renders the units grid first, then both modal dialogs as siblings of it. The dialogs are
        /// always in the tree and are shown or hidden only through their Visible parameters. The
        /// two style blocks use sequence numbers 471 and 472, which no other frame in this builder
        /// uses, so the diff matches them to the same positions on every render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            BuildUnitsGrid(builder);
            BuildBarcodeDialog(builder);
            BuildRetailDialog(builder);
            builder.AddMarkupContent(471, PageStyles);
            builder.AddMarkupContent(472, SmallScreenStyles);
        }

        /// <summary>
        /// Builds the top-level units grid. Sequence numbers are fixed literals so Blazor's diff
        /// can pair frames between renders. Each nested lambda writes into its own builder scope,
        /// but numbers inside one scope must not repeat. The grid sorts by PackUnits ascending,
        /// follows the language helper's RTL setting, and switches to a vertical row layout on
        /// mobile through adaptive UI.
        /// </summary>
        private void BuildUnitsGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<ProductUnitsDto>>(0);
            builder.AddAttribute(1, "ID", "UnitsGrid");
            // The grid receives the list reference held by the base class and shows whatever that
            // list contains at render time.
            builder.AddAttribute(2, "DataSource", UnitsListDto);
            builder.AddAttribute(3, "AllowSorting", true);
            builder.AddAttribute(4, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(5, "EnableAdaptiveUI", true);
            builder.AddAttribute(6, "AdaptiveUIMode", AdaptiveMode.Mobile);
            builder.AddAttribute(7, "RowRenderingMode", RowDirection.Vertical);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEvents<ProductUnitsDto>>(9);
                // RowDataBound fires as each row is bound. OnActionBegin fires when grid actions
                // such as add, save or delete begin. Both go to base-class handlers. Creating the
                // callbacks with this as receiver makes the component re-render after each handler
                // completes.
                grid.AddAttribute(10, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<ProductUnitsDto>>(this, OnDataBound));
                grid.AddAttribute(11, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<ProductUnitsDto>>(this, UnitsActionBeginHandler));
                grid.CloseComponent();

                // Normal mode edits a row inline. Because double-click editing is off, editing
                // starts from the toolbar button or the Edit command button rather than a double
                // click.
                grid.OpenComponent<GridEditSettings>(13);
                grid.AddAttribute(14, "AllowEditOnDblClick", false);
                grid.AddAttribute(15, "AllowEditing", true);
                grid.AddAttribute(16, "AllowAdding", true);
                grid.AddAttribute(17, "AllowDeleting", true);
                grid.AddAttribute(18, "Mode", EditMode.Normal);
                grid.CloseComponent();

                // A single sort column makes the grid order units by pack size, smallest first,
                // whenever it binds the data.
                grid.OpenComponent<GridSortSettings>(20);
                grid.AddAttribute(21, "ChildContent", (RenderFragment)(sortSettings =>
                {
                    sortSettings.OpenComponent<GridSortColumns>(22);
                    sortSettings.AddAttribute(23, "ChildContent", (RenderFragment)(sortColumns =>
                    {
                        sortColumns.OpenComponent<GridSortColumn>(24);
                        sortColumns.AddAttribute(25, "Field", "PackUnits");
                        sortColumns.AddAttribute(26, "Direction", SortDirection.Ascending);
                        sortColumns.CloseComponent();
                    }));
                    sortSettings.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(28);
                grid.AddAttribute(29, "ID", "UnitsToolbar");
                grid.AddAttribute(30, "ChildContent", (RenderFragment)(toolbar =>
                {
                    toolbar.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(31);
                    toolbar.AddAttribute(32, "ChildContent", (RenderFragment)(toolbarItems =>
                    {
                        // The Add Unit button is rendered only when Perms contains the ADD key and
                        // Disabled is false. The check runs on every render, so a later change to
                        // either value appears after the next re-render.
                        if (Perms.ContainsKey("ADD") && !Disabled)
                        {
                            toolbarItems.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(33);
                            toolbarItems.AddAttribute(34, "Template", (RenderFragment)(itemTemplate =>
                            {
                                itemTemplate.OpenComponent<SfButton>(35);
                                itemTemplate.AddAttribute(36, "CssClass", "e-primary");
                                // UnitsGrid is the reference captured at sequence 263 after the
                                // grid renders. It is set before the button can be clicked, and
                                // the click asks that grid to insert a new row in inline edit
                                // mode.
                                itemTemplate.AddAttribute(37, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { UnitsGrid.AddRecordAsync(); }));
                                itemTemplate.AddAttribute(38, "ChildContent", (RenderFragment)(buttonContent =>
                                {
                                    buttonContent.AddMarkupContent(39, AddIconMarkup);
                                    buttonContent.AddContent(40, PDictionary["Add Unit"]);
                                }));
                                itemTemplate.CloseComponent();
                            }));
                            toolbarItems.CloseComponent();
                        }
                    }));
                    toolbar.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(42);
                // The method group converts to a RenderFragment, so BuildUnitColumns runs with the
                // GridColumns component's child builder as its argument.
                grid.AddAttribute(43, "ChildContent", (RenderFragment)BuildUnitColumns);
                grid.CloseComponent();

                grid.OpenComponent<GridTemplates>(119);
                // The detail template runs for each expanded unit row. Context arrives as object;
                // if it is not a ProductUnitsDto, a fresh empty DTO is used instead of null, so
                // BuildUnitDetails never dereferences a null row.
                grid.AddAttribute(120, "DetailTemplate", (RenderFragment<object>)(context => detail =>
                    BuildUnitDetails(detail, context as ProductUnitsDto ?? new ProductUnitsDto())));
                grid.CloseComponent();
            }));
            // Stores the rendered grid instance in UnitsGrid. The toolbar button's click handler
            // relies on this reference.
            builder.AddComponentReferenceCapture(263, reference => UnitsGrid = (SfGrid<ProductUnitsDto>)reference);
            builder.CloseComponent();
        }

        private void BuildUnitColumns(RenderTreeBuilder columns)
        {
            // The key column uses sequences 44 through 47 inside AddHiddenKeyColumn, so the next
            // literal here is 49. The grid needs a primary-key column to identify rows for edit
            // and delete.
            AddHiddenKeyColumn(columns, 44);

            columns.OpenComponent<GridColumn>(49);
            columns.AddAttribute(50, "Field", "UnitOfMeasureId");
            columns.AddAttribute(51, "HeaderText", PDictionary["Unit"]);
            columns.AddAttribute(52, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The unit name is shown in bold even though the column's Field is
                // UnitOfMeasureId. The template displays UoMName from the row rather than the
                // bound id.
                var unit = context as ProductUnitsDto ?? new ProductUnitsDto();
                cell.OpenElement(53, "b");
                cell.AddContent(54, unit.UoMName);
                cell.CloseElement();
            }));
            columns.AddAttribute(55, "EditTemplate", (RenderFragment<object>)(context => cell =>
            {
                var unit = context as ProductUnitsDto ?? new ProductUnitsDto();
                // The dropdown's value type is byte, so the row's UnitOfMeasureId is a byte. The
                // field settings below map each available unit's Id to that value and its UnitName
                // to the shown text.
                cell.OpenComponent<SfDropDownList<byte, UnitOfMeasureDto>>(56);
                cell.AddAttribute(57, "DataSource", AvaliableUnits);
                // CanEditUnit alone decides whether the unit can be picked. The pack units box
                // below also requires the row's own AllowChanging flag.
                cell.AddAttribute(58, "Enabled", CanEditUnit);
                cell.AddAttribute(59, "Value", unit.UnitOfMeasureId);
                // ValueChanged writes the chosen id into the row DTO. OnValueSelect separately
                // passes the selection event and the same row object to UnitChange, so the binding
                // and the base-class reaction both act on one DTO instance.
                cell.AddAttribute(60, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => unit.UnitOfMeasureId = value));
                cell.AddAttribute(61, "ValueExpression", (Expression<Func<byte>>)(() => unit.UnitOfMeasureId));
                cell.AddAttribute(62, "ChildContent", (RenderFragment)(dropDown =>
                {
                    dropDown.OpenComponent<DropDownListEvents<byte, UnitOfMeasureDto>>(63);
                    dropDown.AddAttribute(64, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<UnitOfMeasureDto>>(this, e => UnitChange(e, unit)));
                    dropDown.CloseComponent();

                    dropDown.OpenComponent<DropDownListFieldSettings>(66);
                    dropDown.AddAttribute(67, "Text", "UnitName");
                    dropDown.AddAttribute(68, "Value", "Id");
                    dropDown.CloseComponent();
                }));
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(70);
            columns.AddAttribute(71, "Field", "PackUnits");
            columns.AddAttribute(72, "HeaderText", PDictionary["Pack Units"]);
            columns.AddAttribute(73, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The displayed value is rounded with Math.Round(decimal, int). This uses banker's
                // rounding and throws ArgumentOutOfRangeException if decimalplaces is below 0 or
                // above 28. With 2 places, 12.345 shows as 12.34 and 12.355 as 12.36, because a
                // midpoint goes to the even digit.
                var packUnits = Math.Round((context as ProductUnitsDto ?? new ProductUnitsDto()).PackUnits, decimalplaces);
                cell.OpenElement(74, "b");
                cell.AddContent(75, PDictionary["Packing"]);
                // The two U+00A0 characters are non-breaking spaces, which HTML does not collapse.
                // They keep a visible gap between the colon and the number.
                cell.AddContent(76, " : \u00A0\u00A0 ");
                cell.AddContent(77, packUnits);
                cell.CloseElement();
            }));
            columns.AddAttribute(78, "EditTemplate", (RenderFragment<object>)(context => cell =>
            {
                var unit = context as ProductUnitsDto ?? new ProductUnitsDto();
                // The title attribute with CannotEditMessage is attached whether the box is
                // enabled or not, so the hover text appears in both states.
                var titleAttributes = new Dictionary<string, object> { { "title", CannotEditMessage } };
                // The edit box uses the same decimalplaces as the display template, so view and
                // edit precision match.
                int? decimals = decimalplaces;
                cell.OpenComponent<SfNumericTextBox<decimal>>(79);
                cell.AddAttribute(80, "Decimals", decimals);
                cell.AddAttribute(81, "HtmlAttributes", titleAttributes);
                cell.AddAttribute(82, "Placeholder", PDictionary["Pack Units"]);
                // Pack units can be changed only when the row's AllowChanging and the page-wide
                // CanEditUnit are both true. If either is false, the box is rendered disabled but
                // still shows the current value.
                cell.AddAttribute(83, "Enabled", unit.AllowChanging && CanEditUnit);
                cell.AddAttribute(84, "Value", unit.PackUnits);
                cell.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => unit.PackUnits = value));
                cell.AddAttribute(86, "ValueExpression", (Expression<Func<decimal>>)(() => unit.PackUnits));
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(88);
            columns.AddAttribute(89, "Field", "IsDisabled");
            columns.AddAttribute(90, "Template", (RenderFragment<object>)(context => cell =>
            {
                // Disabled units show red "Disabled" text; any other unit gets an empty cell. The
                // column has no HeaderText, and the stylesheet hides this grid's header row in any
                // case.
                if ((context as ProductUnitsDto ?? new ProductUnitsDto()).IsDisabled)
                {
                    cell.OpenElement(91, "b");
                    cell.AddAttribute(92, "style", "color:red;");
                    cell.AddContent(93, PDictionary["Disabled"]);
                    cell.CloseElement();
                }
            }));
            columns.AddAttribute(94, "EditTemplate", (RenderFragment<object>)(context => cell =>
            {
                var unit = context as ProductUnitsDto ?? new ProductUnitsDto();
                // The checkbox is bound to the row's IsDisabled like the other edit templates.
                // Unlike the pack units box, it has no enable condition, so any row in edit mode
                // can toggle it.
                cell.OpenComponent<SfCheckBox<bool>>(95);
                cell.AddAttribute(96, "Label", PDictionary["Disabled"]);
                cell.AddAttribute(97, "Checked", unit.IsDisabled);
                cell.AddAttribute(98, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => unit.IsDisabled = value));
                cell.AddAttribute(99, "CheckedExpression", (Expression<Func<bool>>)(() => unit.IsDisabled));
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(101);
            columns.AddAttribute(102, "ChildContent", (RenderFragment)(column =>
            {
                // Save and Cancel are always added because the grid shows them only while a row is
                // being edited. Edit and Delete also require Disabled to be false and,
                // respectively, the EDIT or DELETE key in Perms.
                column.OpenComponent<GridCommandColumns>(103);
                column.AddAttribute(104, "ChildContent", (RenderFragment)(commands =>
                {
                    // Each AddCommandColumn call uses three consecutive sequence numbers. The
                    // literals 105, 109, 112 and 115 leave each call its full range without
                    // overlapping the next one.
                    AddCommandColumn(commands, 105, CommandButtonType.Save, "fas fa-save colorBlue");
                    AddCommandColumn(commands, 109, CommandButtonType.Cancel, "e-icons e-cancel-icon colorRed");
                    if (!Disabled)
                    {
                        if (Perms.ContainsKey("EDIT"))
                        {
                            AddCommandColumn(commands, 112, CommandButtonType.Edit, "e-icons e-edit colorBlue");
                        }
                        if (Perms.ContainsKey("DELETE"))
                        {
                            AddCommandColumn(commands, 115, CommandButtonType.Delete, "e-icons e-delete colorRed");
                        }
                    }
                }));
                column.CloseComponent();
            }));
            columns.CloseComponent();
        }

        private void BuildUnitDetails(RenderTreeBuilder detail, ProductUnitsDto units)
        {
            // A unit whose Id is 0 gets an empty detail area. Every button and grid handler in the
            // sections below passes units.Id on, so they are wired only for rows with a non-zero
            // Id.
            if (units.Id == 0)
            {
                return;
            }

            detail.OpenElement(121, "div");
            detail.AddAttribute(122, "class", "row");
            detail.AddAttribute(123, "style", "margin-bottom: 1rem;");
            BuildRetailSection(detail, units);
            // The barcode block is optional and depends on ShowBarcode. The retail block always
            // renders for a unit with an Id, and being col-sm-6 it keeps half the row width even
            // when barcodes are hidden.
            if (ShowBarcode)
            {
                BuildBarcodeSection(detail, units);
            }
            detail.CloseElement();
        }

        /// <summary>
        /// Builds the retail half of a unit's detail area. It has a heading row with an optional
        /// add button, then a grid of the unit's ProductRetails that edits in dialog mode.
        /// </summary>
        private void BuildRetailSection(RenderTreeBuilder detail, ProductUnitsDto units)
        {
            detail.OpenElement(124, "div");
            detail.AddAttribute(125, "class", "col-sm-6");

            detail.OpenElement(126, "div");
            detail.AddAttribute(127, "class", "row");
            detail.OpenElement(128, "div");
            detail.AddAttribute(129, "class", "col-sm-6 FlexStart");
            detail.OpenElement(130, "h3");
            detail.AddAttribute(131, "class", "centerColContent");
            detail.AddAttribute(132, "style", "margin: 1rem;");
            detail.AddContent(133, PDictionary["Retail Price"]);
            detail.CloseElement();
            detail.CloseElement();

            detail.OpenElement(135, "div");
            detail.AddAttribute(136, "class", "col-sm-6 FlexEnd");
            // Adding a price requires the ADDPRICE key, Disabled to be false, and
            // AllowEditingPrice. This is a different permission key from the ADD check that guards
            // adding units and barcodes.
            if (Perms.ContainsKey("ADDPRICE") && !Disabled && AllowEditingPrice)
            {
                detail.OpenElement(137, "button");
                detail.AddAttribute(138, "class", "add-button");
                detail.AddAttribute(139, "type", "submit");
                // The lambda captures this detail's units object. Each expanded unit's button
                // therefore calls OpenRetailEditDialog with its own unit Id, passing null as the
                // second argument.
                detail.AddAttribute(140, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenRetailEditDialog(units.Id, null)));
                detail.AddMarkupContent(141, AddIconMarkup);
                detail.AddContent(142, PDictionary["Add Retail Price"]);
                detail.CloseElement();
            }
            detail.CloseElement();
            detail.CloseElement();

            detail.OpenComponent<SfGrid<RetailDto>>(144);
            detail.AddAttribute(145, "DataSource", units.ProductRetails);
            // The query filters the in-memory ProductRetails to rows whose CompanyId equals
            // companyid. The two false arguments turn off ignore-case and ignore-accent, so
            // matching is exact. Prices for other companies stay in the list but are not
            // displayed.
            detail.AddAttribute(146, "Query", new Syncfusion.Blazor.Data.Query().Where("CompanyId", "equal", companyid, false, false));
            detail.AddAttribute(147, "EnableAdaptiveUI", true);
            detail.AddAttribute(148, "AdaptiveUIMode", AdaptiveMode.Mobile);
            detail.AddAttribute(149, "RowRenderingMode", RowDirection.Vertical);
            detail.AddAttribute(150, "ChildContent", (RenderFragment)(retailsGrid =>
            {
                retailsGrid.OpenComponent<GridEvents<RetailDto>>(151);
                // The unit's Id is captured and passed with every action, so the single
                // RetailsGridEventHandler can tell which unit a retail row belongs to.
                retailsGrid.AddAttribute(152, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<RetailDto>>(this, args => RetailsGridEventHandler(args, units.Id)));
                retailsGrid.CloseComponent();

                retailsGrid.OpenComponent<GridEditSettings>(154);
                retailsGrid.AddAttribute(155, "AllowAdding", true);
                retailsGrid.AddAttribute(156, "AllowDeleting", true);
                retailsGrid.AddAttribute(157, "AllowEditOnDblClick", false);
                retailsGrid.AddAttribute(158, "AllowEditing", true);
                // Dialog mode edits a row in a popup form rather than inline.
                // ShowDeleteConfirmDialog makes the grid ask for confirmation before a delete goes
                // ahead.
                retailsGrid.AddAttribute(159, "Mode", EditMode.Dialog);
                retailsGrid.AddAttribute(160, "ShowDeleteConfirmDialog", true);
                retailsGrid.CloseComponent();

                retailsGrid.OpenComponent<GridColumns>(162);
                retailsGrid.AddAttribute(163, "ChildContent", (RenderFragment)(retailColumns =>
                {
                    // The hidden key column takes sequences 164 through 167 in this builder scope,
                    // so the next column starts at 169.
                    AddHiddenKeyColumn(retailColumns, 164);

                    retailColumns.OpenComponent<GridColumn>(169);
                    retailColumns.AddAttribute(170, "Field", "PriceGroupName");
                    retailColumns.AddAttribute(171, "HeaderText", PDictionary["Price Group"]);
                    retailColumns.CloseComponent();

                    retailColumns.OpenComponent<GridColumn>(173);
                    retailColumns.AddAttribute(174, "Field", "Retail");
                    retailColumns.AddAttribute(175, "HeaderText", PDictionary["Price"]);
                    // Retail is the only retail column with a validation rule. Required makes the
                    // grid's edit form reject an empty price.
                    retailColumns.AddAttribute(176, "ValidationRules", new ValidationRules { Required = true });
                    retailColumns.CloseComponent();

                    retailColumns.OpenComponent<GridColumn>(178);
                    retailColumns.AddAttribute(179, "Field", "PrevRetail");
                    retailColumns.AddAttribute(180, "HeaderText", PDictionary["Previous Retail"]);
                    retailColumns.CloseComponent();

                    retailColumns.OpenComponent<GridColumn>(182);
                    retailColumns.AddAttribute(183, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<GridCommandColumns>(184);
                        column.AddAttribute(185, "ChildContent", (RenderFragment)(commands =>
                        {
                            if (!Disabled)
                            {
                                // Editing a price needs AllowEditingPrice as well as EDIT, but
                                // deleting needs only DELETE. A user without price editing can
                                // therefore still remove a price.
                                if (AllowEditingPrice && Perms.ContainsKey("EDIT"))
                                {
                                    AddCommandColumn(commands, 186, CommandButtonType.Edit, "e-icons e-edit colorBlue");
                                }
                                if (Perms.ContainsKey("DELETE"))
                                {
                                    AddCommandColumn(commands, 189, CommandButtonType.Delete, "e-icons e-delete colorRed");
                                }
                            }
                        }));
                        column.CloseComponent();
                    }));
                    retailColumns.CloseComponent();
                }));
                retailsGrid.CloseComponent();
            }));
            // Every expanded unit renders its own retail grid with this same ID, and the
            // #RetailsGrid style rules apply to each of them.
            detail.AddAttribute(153, "ID", "RetailsGrid");
            // Each retail grid assigns itself to RetailsGrid when it renders. With several units
            // expanded, the field holds whichever instance assigned last, which need not belong to
            // the unit being acted on.
            detail.AddComponentReferenceCapture(192, reference => RetailsGrid = (SfGrid<RetailDto>)reference);
            detail.CloseComponent();

            detail.CloseElement();
        }

        /// <summary>
        /// Builds the barcode half of a unit's detail area in the same layout as the retail half.
        /// The add button is guarded by ADD and Disabled, and the grid shows ProductBarcodes with
        /// no company filter.
        /// </summary>
        private void BuildBarcodeSection(RenderTreeBuilder detail, ProductUnitsDto units)
        {
            detail.OpenElement(193, "div");
            detail.AddAttribute(194, "class", "col-sm-6");

            detail.OpenElement(195, "div");
            detail.AddAttribute(196, "class", "row");
            detail.OpenElement(197, "div");
            detail.AddAttribute(198, "class", "col-sm-6 FlexStart");
            detail.OpenElement(199, "h3");
            detail.AddAttribute(200, "class", "centerColContent");
            detail.AddAttribute(201, "style", "margin: 1rem;");
            detail.AddContent(202, PDictionary["Barcode"]);
            detail.CloseElement();
            detail.CloseElement();

            detail.OpenElement(204, "div");
            detail.AddAttribute(205, "class", "col-sm-6 FlexEnd");
            if (Perms.ContainsKey("ADD") && !Disabled)
            {
                detail.OpenElement(206, "button");
                detail.AddAttribute(207, "class", "add-button");
                detail.AddAttribute(208, "type", "submit");
                // The barcode dialog opener receives the unit's Id, its name with null replaced by
                // an empty string, and null as the third argument.
                detail.AddAttribute(209, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenBarcodeEditDialog(units.Id, units.UoMName ?? string.Empty, null)));
                detail.AddMarkupContent(210, AddIconMarkup);
                detail.AddContent(211, PDictionary["Add Barcode"]);
                detail.CloseElement();
            }
            detail.CloseElement();
            detail.CloseElement();

            detail.OpenComponent<SfGrid<BarcodeDto>>(213);
            detail.AddAttribute(214, "ID", "BarcodesGrid");
            detail.AddAttribute(215, "DataSource", units.ProductBarcodes);
            detail.AddAttribute(216, "EnableAdaptiveUI", true);
            detail.AddAttribute(217, "AdaptiveUIMode", AdaptiveMode.Mobile);
            detail.AddAttribute(218, "RowRenderingMode", RowDirection.Vertical);
            detail.AddAttribute(219, "ChildContent", (RenderFragment)(barcodesGrid =>
            {
                barcodesGrid.OpenComponent<GridEvents<BarcodeDto>>(220);
                barcodesGrid.AddAttribute(221, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<BarcodeDto>>(this, args => BarcodeGridEventHandler(args, units.Id)));
                barcodesGrid.CloseComponent();

                barcodesGrid.OpenComponent<GridEditSettings>(223);
                barcodesGrid.AddAttribute(224, "AllowEditOnDblClick", false);
                barcodesGrid.AddAttribute(225, "AllowAdding", true);
                barcodesGrid.AddAttribute(226, "AllowEditing", true);
                barcodesGrid.AddAttribute(227, "AllowDeleting", true);
                barcodesGrid.AddAttribute(228, "Mode", EditMode.Dialog);
                barcodesGrid.AddAttribute(229, "ShowDeleteConfirmDialog", true);
                barcodesGrid.CloseComponent();

                barcodesGrid.OpenComponent<GridColumns>(231);
                barcodesGrid.AddAttribute(232, "ChildContent", (RenderFragment)(barcodeColumns =>
                {
                    AddHiddenKeyColumn(barcodeColumns, 233);

                    barcodeColumns.OpenComponent<GridColumn>(238);
                    barcodeColumns.AddAttribute(239, "Width", "70%");
                    barcodeColumns.AddAttribute(240, "Template", (RenderFragment<object>)(barcodeContext => cell =>
                    {
                        var barcode = barcodeContext as BarcodeDto ?? new BarcodeDto();
                        // The expiry line appears only when the product Expires and this barcode
                        // has a date. In a .NET custom format the slash is replaced by the current
                        // culture's date separator, so a culture that uses dots shows dots. The
                        // dialog's picker uses dd-MM-yyyy instead.
                        if (Expires && barcode.ExpiryDate.HasValue)
                        {
                            cell.OpenElement(241, "div");
                            cell.OpenElement(242, "b");
                            cell.AddContent(243, PDictionary["Expiry Date"]);
                            cell.AddContent(244, " : ");
                            cell.AddContent(245, barcode.ExpiryDate.Value.ToString("dd/MM/yyyy"));
                            cell.CloseElement();
                            cell.CloseElement();
                        }
                        // Each row passes its type id, code text and system-generated flag to
                        // BarcodePrintComponent. This column takes 70% of the width and the
                        // command column the remaining 30%.
                        cell.OpenComponent<BarcodePrintComponent>(246);
                        cell.AddAttribute(247, "barcodeType", barcode.BarcodeTypeId);
                        cell.AddAttribute(248, "Barcode", barcode.Barcode);
                        cell.AddAttribute(249, "IsSystemGenerated", barcode.IsSystemGenerated);
                        cell.CloseComponent();
                    }));
                    barcodeColumns.CloseComponent();

                    barcodeColumns.OpenComponent<GridColumn>(251);
                    barcodeColumns.AddAttribute(252, "Width", "30%");
                    barcodeColumns.AddAttribute(253, "ChildContent", (RenderFragment)(column =>
                    {
                        column.OpenComponent<GridCommandColumns>(254);
                        column.AddAttribute(255, "ChildContent", (RenderFragment)(commands =>
                        {
                            // Barcode rows follow the same rules as unit rows: Edit needs EDIT,
                            // Delete needs DELETE, and neither appears while the page is Disabled.
                            if (!Disabled)
                            {
                                if (Perms.ContainsKey("EDIT"))
                                {
                                    AddCommandColumn(commands, 256, CommandButtonType.Edit, "e-icons e-edit colorBlue");
                                }
                                if (Perms.ContainsKey("DELETE"))
                                {
                                    AddCommandColumn(commands, 259, CommandButtonType.Delete, "e-icons e-delete colorRed");
                                }
                            }
                        }));
                        column.CloseComponent();
                    }));
                    barcodeColumns.CloseComponent();
                }));
                barcodesGrid.CloseComponent();
            }));
            // As with RetailsGrid, each expanded unit's barcode grid overwrites BarcodesGrid when
            // it renders, so the last one to assign wins.
            detail.AddComponentReferenceCapture(262, reference => BarcodesGrid = (SfGrid<BarcodeDto>)reference);
            detail.CloseComponent();

            detail.CloseElement();
        }

        /// <summary>
        /// Builds the barcode dialog, which is modal, 400px wide, draggable and resizable. It can
        /// be closed with the icon or Escape. Its Save button calls SaveBarcode, and the header
        /// shows BarcodeEditDialogHeader as it stands at render time.
        /// </summary>
        private void BuildBarcodeDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(265);
            builder.AddAttribute(266, "IsModal", true);
            builder.AddAttribute(267, "ShowCloseIcon", true);
            builder.AddAttribute(268, "CloseOnEscape", true);
            builder.AddAttribute(269, "AllowDragging", true);
            builder.AddAttribute(270, "EnableResize", true);
            builder.AddAttribute(271, "Width", "400px");
            builder.AddAttribute(272, "Visible", BarcodeEditDialog);
            // When the user closes the dialog, VisibleChanged writes false back to
            // BarcodeEditDialog. Without this, the field would stay true and the next render would
            // pass Visible true again.
            builder.AddAttribute(273, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => BarcodeEditDialog = value));
            builder.AddAttribute(274, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(275);
                dialog.AddAttribute(276, "Header", (RenderFragment)(header =>
                {
                    header.OpenElement(277, "h1");
                    header.AddContent(278, BarcodeEditDialogHeader);
                    header.CloseElement();
                }));
                dialog.AddAttribute(279, "Content", (RenderFragment)BuildBarcodeDialogContent);
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(385);
                dialog.AddAttribute(386, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(387);
                    buttons.AddAttribute(388, "IsPrimary", true);
                    buttons.AddAttribute(389, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveBarcode));
                    buttons.AddAttribute(390, "Content", PDictionary["Save"]);
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the barcode form fields. EditBarcode is dereferenced throughout, so it must be
        /// non-null whenever this content is built.
        /// </summary>
        private void BuildBarcodeDialogContent(RenderTreeBuilder content)
        {
            content.OpenElement(280, "div");

            content.OpenComponent<GridItem>(281);
            content.AddAttribute(282, "Name", PDictionary["Barcode Type"]);
            content.AddAttribute(283, "ChildContent", (RenderFragment)(item =>
            {
                // The barcode type can be chosen only when EditBarcode.Id is 0. For any other Id,
                // the type's print name is shown read-only, looked up through
                // DictionaryExtension.GetValueOrDefault rather than the indexer used elsewhere.
                if (EditBarcode.Id == 0)
                {
                    item.OpenComponent<SfDropDownList<byte, BarcodeTypeDto>>(284);
                    item.AddAttribute(285, "Value", EditBarcode.BarcodeTypeId);
                    item.AddAttribute(286, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => EditBarcode.BarcodeTypeId = value));
                    item.AddAttribute(287, "ValueExpression", (Expression<Func<byte>>)(() => EditBarcode.BarcodeTypeId));
                    item.AddAttribute(288, "ChildContent", (RenderFragment)(dropDown =>
                    {
                        dropDown.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(289);
                        // SfDataManager with WebApiAdaptor loads the type list from the relative
                        // path api/BarcodeSetup/BarcodeTypes, resolved against the app's base
                        // address. Items bind BarcodePrintType as text and Id as the byte value.
                        dropDown.AddAttribute(290, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                        dropDown.AddAttribute(291, "Url", "api/BarcodeSetup/BarcodeTypes");
                        dropDown.CloseComponent();

                        dropDown.OpenComponent<DropDownListFieldSettings>(293);
                        dropDown.AddAttribute(294, "Text", "BarcodePrintType");
                        dropDown.AddAttribute(295, "Value", "Id");
                        dropDown.CloseComponent();

                        dropDown.OpenComponent<DropDownListEvents<byte, BarcodeTypeDto>>(297);
                        // ValueChange hands the change to BarcodeTypeSelect in addition to the
                        // ValueChanged binding, so the base class can react to a new type.
                        dropDown.AddAttribute(298, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, BarcodeTypeDto>>(this, BarcodeTypeSelect));
                        dropDown.CloseComponent();
                    }));
                    item.CloseComponent();
                    // Returning here skips the read-only heading, so exactly one of the two type
                    // displays is rendered.
                    return;
                }
                item.OpenElement(299, "h3");
                item.OpenElement(300, "b");
                item.AddContent(301, DictionaryExtension.GetValueOrDefault(PDictionary, EditBarcode.BarcodePrintType));
                item.CloseElement();
                item.CloseElement();
            }));
            content.CloseComponent();

            content.OpenComponent<GridItem>(303);
            content.AddAttribute(304, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(305, "span");
                name.AddAttribute(306, "style", "font-size: 1.4rem; font-weight: bold;");
                name.AddContent(307, PDictionary["Barcode"]);
                name.AddMarkupContent(308, ":\n");
                name.CloseElement();
            }));
            content.AddAttribute(309, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(310, "div");
                item.AddAttribute(311, "style", "width: 100%");
                item.OpenComponent<SfTooltip>(312);
                item.AddAttribute(313, "ID", "bartooltip");
                // Tooltip placement is mirrored for right-to-left layouts: bottom-left when RTL,
                // bottom-right otherwise. With OpensOn set to Custom, hovering does not open it;
                // code must open it through the BarcodeTooltip reference. It closes 1000 ms after
                // being told to close.
                item.AddAttribute(314, "Position", _languageHelper.IsRTL ? Syncfusion.Blazor.Popups.Position.BottomLeft : Syncfusion.Blazor.Popups.Position.BottomRight);
                item.AddAttribute(315, "Target", "#bardiv");
                // The d suffix makes the boxed value a double. AddAttribute passes values as
                // object, and they are not converted to the parameter's declared type.
                item.AddAttribute(316, "CloseDelay", 1000d);
                item.AddAttribute(317, "OpensOn", "Custom");
                item.AddAttribute(318, "Content", BarcodeTooltipMsg);
                item.AddAttribute(319, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenElement(320, "div");
                    tooltip.AddAttribute(321, "id", "bardiv");
                    tooltip.OpenComponent<SfTextBox>(322);
                    // The box is enabled only when enableBarcodeEdit is true and BarcodeTypeId is
                    // not 2. The same comparison picks the placeholder key, so choosing a type in
                    // the dropdown changes both on the next render.
                    tooltip.AddAttribute(323, "Enabled", enableBarcodeEdit && EditBarcode.BarcodeTypeId != 2);
                    // MaxBarcodeChars is a base-class dictionary of extra HTML attributes copied
                    // onto the input element.
                    tooltip.AddAttribute(324, "HtmlAttributes", MaxBarcodeChars);
                    tooltip.AddAttribute(325, "Placeholder", DictionaryExtension.GetValueOrDefault(PDictionary, EditBarcode.BarcodeTypeId == 2 ? "Will be Auto-Generated" : "Barcodes with less than 4 digits will be auto generated"));
                    tooltip.AddAttribute(326, "Value", EditBarcode.Barcode);
                    tooltip.AddAttribute(327, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditBarcode.Barcode = value));
                    tooltip.AddAttribute(328, "ValueExpression", (Expression<Func<string>>)(() => EditBarcode.Barcode));
                    // The captured BarcodeTextBox gives base-class code direct access to this text
                    // box instance.
                    tooltip.AddComponentReferenceCapture(329, reference => BarcodeTextBox = (SfTextBox)reference);
                    tooltip.CloseComponent();
                    tooltip.CloseElement();
                }));
                item.AddComponentReferenceCapture(330, reference => BarcodeTooltip = (SfTooltip)reference);
                item.CloseComponent();
                item.CloseElement();
            }));
            content.CloseComponent();

            // The system-generated checkbox appears only when the flag is already true. It is
            // rendered disabled, so it serves as a display and cannot be toggled by the user.
            if (EditBarcode.IsSystemGenerated)
            {
                content.OpenComponent<GridItem>(331);
                content.AddAttribute(332, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<SfCheckBox<bool>>(333);
                    item.AddAttribute(334, "Disabled", true);
                    item.AddAttribute(335, "Label", PDictionary["System Generated"]);
                    item.AddAttribute(336, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                    item.AddAttribute(337, "Checked", EditBarcode.IsSystemGenerated);
                    item.AddAttribute(338, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => EditBarcode.IsSystemGenerated = value));
                    item.AddAttribute(339, "CheckedExpression", (Expression<Func<bool>>)(() => EditBarcode.IsSystemGenerated));
                    item.CloseComponent();
                }));
                content.CloseComponent();
            }

            content.OpenComponent<GridItem>(340);
            content.AddAttribute(341, "Name", PDictionary["Description"]);
            content.AddAttribute(342, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<SfTextBox>(343);
                item.AddAttribute(344, "Enabled", true);
                item.AddAttribute(345, "HtmlAttributes", MaxBarcodeDescriptionChars);
                item.AddAttribute(346, "Placeholder", PDictionary["Leave empty to autogenerate"]);
                item.AddAttribute(347, "Value", EditBarcode.ShortDescription);
                item.AddAttribute(348, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditBarcode.ShortDescription = value));
                item.AddAttribute(349, "ValueExpression", (Expression<Func<string>>)(() => EditBarcode.ShortDescription));
                item.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenComponent<GridItem>(351);
            content.AddAttribute(352, "Name", PDictionary["Foreign Description"]);
            content.AddAttribute(353, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<SfTextBox>(354);
                item.AddAttribute(355, "Enabled", true);
                item.AddAttribute(356, "HtmlAttributes", MaxBarcodeDescriptionChars);
                item.AddAttribute(357, "Placeholder", PDictionary["Leave empty to autogenerate"]);
                item.AddAttribute(358, "Value", EditBarcode.ForeignDescription);
                item.AddAttribute(359, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditBarcode.ForeignDescription = value));
                item.AddAttribute(360, "ValueExpression", (Expression<Func<string>>)(() => EditBarcode.ForeignDescription));
                item.CloseComponent();
            }));
            content.CloseComponent();

            // The expiry picker appears only for products that Expires. It is wrapped in an extra
            // row div, and its tooltip opens only from code through the ExpiryDateTooltip
            // reference.
            if (Expires)
            {
                content.OpenElement(361, "div");
                content.AddAttribute(362, "class", "row");
                content.OpenComponent<GridItem>(363);
                content.AddAttribute(364, "Name", PDictionary["Expiry Date"]);
                content.AddAttribute(365, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenElement(366, "div");
                    item.AddAttribute(367, "style", "width: 100%");
                    item.OpenComponent<SfTooltip>(368);
                    item.AddAttribute(369, "ID", "bartooltip");
                    item.AddAttribute(370, "Target", "#bardiv");
                    item.AddAttribute(371, "CloseDelay", 1000d);
                    item.AddAttribute(372, "OpensOn", "Custom");
                    item.AddAttribute(373, "Content", PDictionary["Expiry Date is Required"]);
                    item.AddAttribute(374, "ChildContent", (RenderFragment)(tooltip =>
                    {
                        tooltip.OpenElement(375, "div");
                        tooltip.AddAttribute(376, "id", "bardiv");
                        tooltip.OpenComponent<SfDatePicker<DateTime?>>(377);
                        tooltip.AddAttribute(378, "Format", "dd-MM-yyyy");
                        // Min is today's local date at midnight, built from the parts of
                        // DateTime.Now, which is the same as DateTime.Today. Past days cannot be
                        // selected but today can.
                        tooltip.AddAttribute(379, "Min", new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day));
                        tooltip.AddAttribute(380, "Value", EditBarcode.ExpiryDate);
                        tooltip.AddAttribute(381, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => EditBarcode.ExpiryDate = value));
                        tooltip.AddAttribute(382, "ValueExpression", (Expression<Func<DateTime?>>)(() => EditBarcode.ExpiryDate));
                        tooltip.CloseComponent();
                        tooltip.CloseElement();
                    }));
                    item.AddComponentReferenceCapture(383, reference => ExpiryDateTooltip = (SfTooltip)reference);
                    item.CloseComponent();
                    item.CloseElement();
                }));
                content.CloseComponent();
                content.CloseElement();
            }

            content.CloseElement();
        }

        /// <summary>
        /// Builds the retail price dialog. It works like the barcode dialog but has no header and
        /// no resizing. Its visibility is bound to RetailEditDialog with the same write-back on
        /// close, and its Save button calls SaveRetailPrice.
        /// </summary>
        private void BuildRetailDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(392);
            builder.AddAttribute(393, "IsModal", true);
            builder.AddAttribute(394, "ShowCloseIcon", true);
            builder.AddAttribute(395, "CloseOnEscape", true);
            builder.AddAttribute(396, "AllowDragging", true);
            builder.AddAttribute(397, "Width", "400px");
            builder.AddAttribute(398, "Visible", RetailEditDialog);
            builder.AddAttribute(399, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => RetailEditDialog = value));
            builder.AddAttribute(400, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(401);
                dialog.AddAttribute(402, "Content", (RenderFragment)BuildRetailDialogContent);
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(464);
                dialog.AddAttribute(465, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(466);
                    buttons.AddAttribute(467, "IsPrimary", true);
                    buttons.AddAttribute(468, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveRetailPrice));
                    buttons.AddAttribute(469, "Content", PDictionary["Save"]);
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the retail form inside a master-grid div, which the stylesheets lay out as two
        /// columns or as one below 900px. EditingRetail is dereferenced throughout, so it must be
        /// non-null when this content is built.
        /// </summary>
        private void BuildRetailDialogContent(RenderTreeBuilder content)
        {
            content.OpenElement(403, "div");
            content.AddAttribute(404, "class", "master-grid");

            content.OpenComponent<GridItem>(405);
            content.AddAttribute(406, "Name", PDictionary["Price Group"]);
            // Price group and unit are bold read-only text taken from EditingRetail; the dialog
            // offers no way to change them.
            content.AddAttribute(407, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(408, "b");
                item.AddContent(409, EditingRetail.PriceGroupName);
                item.CloseElement();
            }));
            content.CloseComponent();

            content.OpenComponent<GridItem>(411);
            content.AddAttribute(412, "Name", PDictionary["Unit"]);
            content.AddAttribute(413, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(414, "b");
                item.AddContent(415, EditingRetail.UnitName);
                item.CloseElement();
            }));
            content.CloseComponent();

            content.OpenComponent<GridItem>(417);
            content.AddAttribute(418, "NameTemplate", (RenderFragment)(name =>
            {
                // When TaxPolicy is true, the label says the price includes tax; otherwise it says
                // the price excludes tax.
                string taxLabel = TaxPolicy ? "(" + PDictionary["Tax Inclusive"] + ")" : "(" + PDictionary["Tax Exclusive"] + ")";
                name.OpenElement(419, "b");
                name.AddAttribute(420, "style", "font-size:1.5rem;");
                name.AddContent(421, PDictionary["Retail Price"]);
                name.AddContent(422, " ");
                name.AddContent(423, taxLabel);
                name.AddContent(424, ": ");
                name.CloseElement();
            }));
            content.AddAttribute(425, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<SfNumericTextBox<decimal?>>(426);
                // Price and profit percentage update each other. A change to the price calls
                // ProfitFromPrice, and a change to the percentage calls PriceFromProfit. Each box
                // also stores its own typed value in EditingRetail through ValueChanged.
                item.AddAttribute(427, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ProfitFromPrice));
                item.AddAttribute(428, "Enabled", true);
                item.AddAttribute(429, "Placeholder", PDictionary["Retail Price"]);
                item.AddAttribute(430, "FloatLabelType", FloatLabelType.Never);
                item.AddAttribute(431, "Value", EditingRetail.Retail);
                item.AddAttribute(432, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => EditingRetail.Retail = value));
                item.AddAttribute(433, "ValueExpression", (Expression<Func<decimal?>>)(() => EditingRetail.Retail));
                item.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenComponent<GridItem>(435);
            content.AddAttribute(436, "Name", PDictionary["Cost"]);
            content.AddAttribute(437, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(438, "b");
                // ProductCost is shown as it is. It is nullable, and a null value renders as empty
                // text.
                item.AddContent(439, ProductCost);
                item.CloseElement();
            }));
            content.CloseComponent();

            content.OpenComponent<GridItem>(441);
            content.AddAttribute(442, "NameTemplate", (RenderFragment)(name =>
            {
                name.OpenElement(443, "b");
                name.AddAttribute(444, "style", "font-size:1.5rem;");
                name.AddContent(445, PDictionary["Profit Percentage"]);
                name.AddMarkupContent(446, " (%)\n");
                // The after-tax marker is added inside the profit label whenever SalesTax is not
                // null.
                if (SalesTax != null)
                {
                    name.OpenElement(447, "b");
                    name.AddContent(448, "[");
                    name.AddContent(449, PDictionary["after tax"]);
                    name.AddContent(450, "]");
                    name.CloseElement();
                }
                name.CloseElement();
            }));
            content.AddAttribute(451, "ChildContent", (RenderFragment)(item =>
            {
                // The profit box is rendered only when ProductCost has a value greater than zero.
                // A null, zero or negative cost shows a red message instead, so PriceFromProfit
                // cannot be triggered without a positive cost. The percentage is a double, while
                // the price box holds a nullable decimal.
                if (ProductCost.HasValue && ProductCost > 0)
                {
                    item.OpenComponent<SfNumericTextBox<double>>(452);
                    item.AddAttribute(453, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, PriceFromProfit));
                    item.AddAttribute(454, "Enabled", true);
                    item.AddAttribute(455, "Placeholder", PDictionary["Retail Price"]);
                    item.AddAttribute(456, "FloatLabelType", FloatLabelType.Never);
                    item.AddAttribute(457, "Value", EditingRetail.profitPercent);
                    item.AddAttribute(458, "ValueChanged", EventCallback.Factory.Create<double>(this, value => EditingRetail.profitPercent = value));
                    item.AddAttribute(459, "ValueExpression", (Expression<Func<double>>)(() => EditingRetail.profitPercent));
                    item.CloseComponent();
                    return;
                }
                item.OpenElement(460, "label");
                item.AddAttribute(461, "style", "color:red;");
                item.AddContent(462, PDictionary["No Available Cost to calculate profit percentage"]);
                item.CloseElement();
            }));
            content.CloseComponent();

            content.CloseElement();
        }

        /// <summary>
        /// Adds an invisible Id column marked as primary key. It uses sequence through sequence +
        /// 3, so each caller must leave four numbers free before its next literal.
        /// </summary>
        private static void AddHiddenKeyColumn(RenderTreeBuilder columns, int sequence)
        {
            columns.OpenComponent<GridColumn>(sequence);
            columns.AddAttribute(sequence + 1, "IsPrimaryKey", true);
            columns.AddAttribute(sequence + 2, "Field", "Id");
            columns.AddAttribute(sequence + 3, "Visible", false);
            columns.CloseComponent();
        }

        /// <summary>
        /// Adds one command button of the given type with the given icon classes and the flat
        /// button style. It uses sequence through sequence + 2, so calls in the same scope must be
        /// at least three numbers apart.
        /// </summary>
        private static void AddCommandColumn(RenderTreeBuilder commands, int sequence, CommandButtonType type, string iconCss)
        {
            commands.OpenComponent<GridCommandColumn>(sequence);
            commands.AddAttribute(sequence + 1, "Type", type);
            commands.AddAttribute(sequence + 2, "ButtonOption", new CommandButtonOptions { IconCss = iconCss, CssClass = "e-flat" });
            commands.CloseComponent();
        }
    }
}
