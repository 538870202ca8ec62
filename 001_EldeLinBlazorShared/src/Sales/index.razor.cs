/*
 * Renders the sales dashboard page for signed-in users: a Syncfusion dashboard layout holding four
 * two-by-two panels for latest updated prices, stagnant products, latest created products and top
 * sold products. Each panel checks its own permission dictionary for a "VIEW" key twice. The
 * header check decides whether a "Show More" button calls Link with a report key. The body check
 * chooses between a data grid and a "You Do Not Have Permission!" message. Each grid loads its
 * rows through an SfDataManager in custom-adaptor mode, whose child CustomAdapterV2 is given a
 * dashboard API URL. Every label is looked up in PDictionary, so the dashboard is built only once
 * that dictionary is non-null, while the trailing style block is emitted on every render.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using System;
using System.Net.Http.Json;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Sales
{
    /// <summary>
    /// Authorize makes the router refuse unauthenticated users before anything renders, SalesLayout
    /// wraps the page output, and the page answers only the /SAL route. The class is not partial
    /// and declares none of PDictionary, the four *_Perms dictionaries, Link or _languageHelper, so
    /// all of these are inherited from SalesDashboardBase.
    /// </summary>
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL")]
    public class SalesDashboard : SalesDashboardBase
    {
        /// <summary>
        /// Blazor runs this on every render of the component, so permissions, PDictionary lookups
        /// and IsRTL are read again each time. The integer first argument of each builder call is a
        /// sequence number that Blazor's diff uses to match frames between renders. Each number
        /// must stay a fixed constant for its call site and grow in source order, so new calls need
        /// fresh numbers rather than reused or computed ones.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // All panel titles, column headers and button texts index into PDictionary, so nothing
            // of the dashboard is built while it is null. The style block at the end sits outside
            // this check and is still written. The panels appear on a later render, once
            // PDictionary has been set and the component renders again.
            if (PDictionary != null)
            {
                // The outer div stretches to the full width of its container, so the layout's four
                // columns divide the whole page area.
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "style", "width:100%");
                // The ID gives the layout a stable identity. Persistence of the panel arrangement
                // keys its saved state on it, so changing the ID discards what users have already
                // arranged.
                __builder.OpenComponent<global::Syncfusion.Blazor.Layouts.SfDashboardLayout>(2);
                __builder.AddAttribute(3, "ID", "SaleDashboard");
                // Two values are given, spacing between cells horizontally and vertically, both 10
                // pixels. TypeCheck only fixes the static type as double[]; the array passes
                // through unchanged.
                __builder.AddAttribute(4, "CellSpacing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<double[]>(new double[]{10d, 10d}));
                // Cell width divided by cell height is 2. For example, a layout about 1000 pixels
                // wide with four columns and 10-pixel gaps gives cells of roughly 240 by 120
                // pixels. A two-by-two panel then covers about 490 by 250 pixels.
                __builder.AddAttribute(5, "CellAspectRatio", 2D);
                // With four columns and four panels of SizeX 2, two panels fit side by side in
                // each row, giving two rows of two panels. No panel sets Row or Col, so the layout
                // itself decides where each one goes.
                __builder.AddAttribute(6, "Columns", 4);
                // While this media query matches, at 700 pixels wide or less, the layout stacks
                // its panels in a single column instead of the four-column grid.
                __builder.AddAttribute(7, "MediaQuery", "max-width:700px");
                // Panels can be dragged only by their header element. Dragging from inside a grid
                // therefore stays free for scrolling and selecting rows.
                __builder.AddAttribute(8, "DraggableHandle", ".e-panel-header");
                // The layout and every grid below receive the same IsRTL value, so they all switch
                // to right-to-left together.
                __builder.AddAttribute(9, "EnableRtl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(_languageHelper.IsRTL));
                // With persistence on, positions that users set by dragging are kept across visits
                // under the layout's ID. Saved state can therefore differ from the order in which
                // the panels are declared here.
                __builder.AddAttribute(10, "EnablePersistence", true);
                __builder.AddAttribute(11, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    // DashboardLayoutPanels is the container the layout reads its panel list from.
                    // All four panels must be opened inside this fragment, in the order they
                    // should be placed.
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Layouts.DashboardLayoutPanels>(12);
                    __builder2.AddAttribute(13, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // First panel: latest updated prices, gated by LUPR_Perms.
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(14);
                        __builder3.AddAttribute(15, "SizeX", 2);
                        __builder3.AddAttribute(16, "SizeY", 2);
                        // The header is a flex row with space-between alignment. It always holds
                        // three children: an empty span, the title, and either the button or
                        // another empty span.
                        __builder3.AddAttribute(17, "HeaderTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenElement(18, "div");
                            __builder4.AddAttribute(19, "class", "d-flex align-items-center justify-content-between");
                            // The leading empty span balances the trailing button or placeholder.
                            // Under space-between, this keeps the title in the middle of the
                            // header.
                            __builder4.AddMarkupContent(20, "<span></span>\r\n                        ");
                            __builder4.OpenElement(21, "span");
                            // The title text comes from PDictionary with its English phrase as the
                            // key, so renaming the phrase here also changes the lookup key.
                            __builder4.AddContent(22, this.PDictionary["Latest Updated Prices"]);
                            __builder4.CloseElement();
                            // ContainsKey checks only that the key is present. The value stored
                            // under "VIEW" is never read, so any entry with that key grants the
                            // button.
                            if (LUPR_Perms.ContainsKey("VIEW"))
                            {
                                __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(23);
                                __builder4.AddAttribute(24, "IconClass", "fa-solid fa-chevron-circle-down");
                                __builder4.AddAttribute(25, "IsBold", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder4.AddAttribute(26, "IsWhite", true);
                                // Creating the EventCallback with this as the receiver makes
                                // Blazor re-render this component after the handler returns. The
                                // lambda passes Link a fixed report key and ignores the click
                                // event arguments.
                                __builder4.AddAttribute(27, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
() =>{Link("LatestUpdatedPricesReport");}
                                )));
                                // The button caption is supplied as its child content and also
                                // goes through PDictionary.
                                __builder4.AddAttribute(28, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(29, this.PDictionary["Show More"]);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                // Without permission, an empty span takes the button's place. This
                                // keeps three children in the flex row, so the title stays
                                // centered.
                                __builder4.AddMarkupContent(30, "<span></span>");
                            }
                            __builder4.CloseElement();
                        }
                        ));
                        // The body repeats the header's check on the same key, so a user without
                        // "VIEW" sees neither the button nor the grid.
                        __builder3.AddAttribute(31, "ContentTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {

                            if (LUPR_Perms.ContainsKey("VIEW"))
                            {
                                // The grid's row type is LatestUpdatedPricesView. Each column
                                // Field below names a property of that type by string, so renaming
                                // a property also requires changing the matching Field.
                                __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LatestUpdatedPricesView>>(32);
                                // With auto width and height, the grid sizes to its content
                                // instead of filling a fixed box. This grid is the only one that
                                // also sets Height.
                                __builder4.AddAttribute(33, "Width", "auto");
                                __builder4.AddAttribute(34, "Height", "auto");
                                __builder4.AddAttribute(35, "AllowResizing", true);
                                __builder4.AddAttribute(36, "EnableAdaptiveUI", true);
                                // On phone-sized screens, adaptive UI is enabled in Phone mode and
                                // rows are laid out vertically. Each record then shows as a
                                // stacked block of label and value pairs rather than a wide table
                                // row.
                                __builder4.AddAttribute(37, "AdaptiveUIMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.AdaptiveMode>(global::Syncfusion.Blazor.Grids.AdaptiveMode.Phone));
                                __builder4.AddAttribute(38, "RowRenderingMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.RowDirection>(global::Syncfusion.Blazor.Grids.RowDirection.Vertical));
                                __builder4.AddAttribute(39, "EnableRtl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(_languageHelper.IsRTL));
                                __builder4.AddAttribute(40, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // In CustomAdaptor mode, the data manager fetches nothing
                                    // itself. Its child adaptor component, set up below, supplies
                                    // the rows the grid asks for.
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Data.SfDataManager>(41);
                                    __builder5.AddAttribute(42, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Adaptors>(global::Syncfusion.Blazor.Adaptors.CustomAdaptor));
                                    __builder5.AddAttribute(43, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::EldeLin.Blazor.Shared.helper.CustomAdapterV2<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LatestUpdatedPricesView>>(44);
                                        // This URL already carries a query string (Take=6), and
                                        // ExtraParamsIncluded is set to true alongside it. The
                                        // Stagnant Products grid uses a URL without a query string
                                        // and leaves this flag unset, so the flag goes with URLs
                                        // that carry their own parameters.
                                        __builder6.AddAttribute(45, "URl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("api/Dashboard/LatestUpdatedPrices?Take=6"));
                                        __builder6.AddAttribute(46, "ExtraParamsIncluded", true);
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(47, "\r\n                                ");
                                    // The page settings give a page size of 3. This grid is the
                                    // only one of the four with a GridPageSettings child.
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridPageSettings>(48);
                                    __builder5.AddAttribute(49, "PageSize", 3);
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(50, "\r\n                                ");
                                    // Columns render in the order they are declared here, and each
                                    // HeaderText is translated through PDictionary.
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(51);
                                    __builder5.AddAttribute(52, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(53);
                                        // Product name, shown as delivered by the data source
                                        // without a format or template.
                                        __builder6.AddAttribute(54, "Field", "ProductName");
                                        __builder6.AddAttribute(55, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Product Name"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(56, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(57);
                                        __builder6.AddAttribute(58, "Field", "UnitName");
                                        __builder6.AddAttribute(59, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Unit Name"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(60, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(61);
                                        __builder6.AddAttribute(62, "Field", "Date");
                                        // Format "d" shows the value in the current culture's
                                        // short date pattern, without the time part.
                                        __builder6.AddAttribute(63, "Format", "d");
                                        __builder6.AddAttribute(64, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Date"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(65, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(66);
                                        // Old and new prices have no Format or Template, so they
                                        // appear as the grid's default text of the raw numbers,
                                        // with no currency name, unlike the Price column in the
                                        // Stagnant Products panel.
                                        __builder6.AddAttribute(67, "Field", "OldPrice");
                                        __builder6.AddAttribute(68, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Old Price"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(69, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(70);
                                        __builder6.AddAttribute(71, "Field", "NewPrice");
                                        __builder6.AddAttribute(72, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["New Price"]));
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                // Without permission, the body shows a centered heading with the
                                // translated permission message in place of the grid. The line
                                // break pushes it below the panel header.
                                __builder4.AddMarkupContent(73, "<br>\r\n                            ");
                                __builder4.OpenElement(74, "label");
                                __builder4.AddAttribute(75, "style", "text-align: center;");
                                __builder4.OpenElement(76, "h1");
                                __builder4.AddContent(77, this.PDictionary["You Do Not Have Permission!"]);
                                __builder4.CloseElement();
                                __builder4.CloseElement();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(78, "\r\n                ");
                        // Second panel: stagnant products, built the same way as the first but
                        // gated by AAZIF_Perms.
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(79);
                        __builder3.AddAttribute(80, "SizeX", 2);
                        __builder3.AddAttribute(81, "SizeY", 2);
                        __builder3.AddAttribute(82, "HeaderTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenElement(83, "div");
                            __builder4.AddAttribute(84, "class", "d-flex align-items-center justify-content-between");
                            __builder4.AddMarkupContent(85, "<span></span>\r\n                        ");
                            __builder4.OpenElement(86, "span");
                            __builder4.AddContent(87, this.PDictionary["Stagnant Products"]);
                            __builder4.CloseElement();
                            // AAZIF_Perms alone controls this panel's button and grid. Permission
                            // in another panel's dictionary has no effect here.
                            if (AAZIF_Perms.ContainsKey("VIEW"))
                            {
                                __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(88);
                                __builder4.AddAttribute(89, "IconClass", "fa-solid fa-chevron-circle-down");
                                __builder4.AddAttribute(90, "IsBold", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder4.AddAttribute(91, "IsWhite", true);
                                // The "Show More" button hands Link the key of the stagnant
                                // products report.
                                __builder4.AddAttribute(92, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
() =>{Link("ReportOfStagnantProducts");}
                                )));
                                __builder4.AddAttribute(93, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(94, this.PDictionary["Show More"]);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                __builder4.AddMarkupContent(95, "<span></span>");
                            }
                            __builder4.CloseElement();
                        }
                        ));
                        __builder3.AddAttribute(96, "ContentTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {

                            // Header and body check the same dictionary again, so both parts of
                            // this panel always agree.
                            if (AAZIF_Perms.ContainsKey("VIEW"))
                            {
                                // This grid has no Height attribute and no page settings. Its size
                                // depends on how many rows the data source returns.
                                __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.StagnantProductsView>>(97);
                                __builder4.AddAttribute(98, "Width", "auto");
                                __builder4.AddAttribute(99, "AllowResizing", true);
                                __builder4.AddAttribute(100, "EnableRtl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(_languageHelper.IsRTL));
                                __builder4.AddAttribute(101, "EnableAdaptiveUI", true);
                                __builder4.AddAttribute(102, "AdaptiveUIMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.AdaptiveMode>(global::Syncfusion.Blazor.Grids.AdaptiveMode.Phone));
                                __builder4.AddAttribute(103, "RowRenderingMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.RowDirection>(global::Syncfusion.Blazor.Grids.RowDirection.Vertical));
                                __builder4.AddAttribute(104, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Data.SfDataManager>(105);
                                    __builder5.AddAttribute(106, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Adaptors>(global::Syncfusion.Blazor.Adaptors.CustomAdaptor));
                                    __builder5.AddAttribute(107, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::EldeLin.Blazor.Shared.helper.CustomAdapterV2<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.StagnantProductsView>>(108);
                                        // The endpoint has no Take parameter and
                                        // ExtraParamsIncluded is not set, unlike the other three
                                        // panels.
                                        __builder6.AddAttribute(109, "URl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("api/Dashboard/StagnantProducts"));
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(110, "\r\n                                ");
                                    // No GridPageSettings is declared here, so the grid keeps its
                                    // default paging settings.
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(111);
                                    __builder5.AddAttribute(112, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(113);
                                        __builder6.AddAttribute(114, "Field", "SKU");
                                        __builder6.AddAttribute(115, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["SKU"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(116, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(117);
                                        __builder6.AddAttribute(118, "Field", "ProductName");
                                        __builder6.AddAttribute(119, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Product Name"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(120, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(121);
                                        __builder6.AddAttribute(122, "Field", "Price");
                                        __builder6.AddAttribute(123, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Price"]));
                                        // A column Template replaces the default cell text. The
                                        // grid hands each row to the template as a plain object,
                                        // named context.
                                        __builder6.AddAttribute(124, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<global::System.Object>)((context) => (__builder7) => {
// The object is cast back to StagnantProductsView so that typed properties can be read. The cast
// with as yields null for any other type, so this column relies on the grid being bound to
// StagnantProductsView rows.
var currency = (context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.StagnantProductsView);
                                                  // The price is formatted with the row's own
                                                  // CurrencyFormat string, then a space and
                                                  // CurrencyName are appended inside one span. For
                                                  // example, under an en-US culture, a Price of 1500
                                                  // with format "N2" and a currency named "USD" shows
                                                  // "1,500.00 USD". Rows can therefore each use a
                                                  // different currency format.
                                                  __builder7.OpenElement(125, "span"); __builder7.AddContent(126, currency.Price.ToString(currency.CurrencyFormat)); __builder7.AddContent(127, " "); __builder7.AddContent(128, currency.CurrencyName); __builder7.CloseElement();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(129, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(130);
                                        __builder6.AddAttribute(131, "Field", "Qty");
                                        __builder6.AddAttribute(132, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Qty"]));
                                        // Quantity also gets a template, again casting the row
                                        // back to StagnantProductsView.
                                        __builder6.AddAttribute(133, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<global::System.Object>)((context) => (__builder7) => {
var currency = (context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.StagnantProductsView);
                                                  // "N2" gives group separators and exactly two
                                                  // decimals in the current culture. Under en-US, 12.5
                                                  // shows as "12.50" and 1234 as "1,234.00".
                                                  __builder7.OpenElement(134, "span"); __builder7.AddContent(135, currency.Qty.ToString("N2")); __builder7.CloseElement();
                                        }
                                        ));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(136, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(137);
                                        // The movement count has no format or template and is
                                        // shown as delivered.
                                        __builder6.AddAttribute(138, "Field", "NumberOfMovement");
                                        __builder6.AddAttribute(139, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Number Of Movement"]));
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                // Same permission-denied fallback as in the first panel, here
                                // driven by AAZIF_Perms.
                                __builder4.AddMarkupContent(140, "<br>\r\n                            ");
                                __builder4.OpenElement(141, "label");
                                __builder4.AddAttribute(142, "style", "text-align: center;");
                                __builder4.OpenElement(143, "h1");
                                __builder4.AddContent(144, this.PDictionary["You Do Not Have Permission!"]);
                                __builder4.CloseElement();
                                __builder4.CloseElement();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(145, "    \r\n              \r\n                ");
                        // Third panel: latest created products, gated by LCPR_Perms.
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(146);
                        __builder3.AddAttribute(147, "SizeX", 2);
                        __builder3.AddAttribute(148, "SizeY", 2);
                        __builder3.AddAttribute(149, "HeaderTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenElement(150, "div");
                            __builder4.AddAttribute(151, "class", "d-flex align-items-center justify-content-between");
                            __builder4.AddMarkupContent(152, "<span></span>\r\n                        ");
                            __builder4.OpenElement(153, "span");
                            __builder4.AddContent(154, this.PDictionary["Latest Created Products"]);
                            __builder4.CloseElement();
                            // LCPR_Perms decides whether the header gets the "Show More" button.
                            // The attribute order on the button differs from the other panels,
                            // which has no effect because attributes are matched by name.
                            if (LCPR_Perms.ContainsKey("VIEW"))
                            {
                                __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(155);
                                __builder4.AddAttribute(156, "IsBold", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder4.AddAttribute(157, "IconClass", "fa-solid fa-chevron-circle-down");
                                __builder4.AddAttribute(158, "IsWhite", true);
                                __builder4.AddAttribute(159, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
() =>{Link("LatestCreatedProductsReport");}
                                )));
                                __builder4.AddAttribute(160, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(161, this.PDictionary["Show More"]);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                __builder4.AddMarkupContent(162, "<span></span>");
                            }
                            __builder4.CloseElement();
                        }
                        ));
                        __builder3.AddAttribute(163, "ContentTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {

                            // Same key checked again for the body, keeping header and grid in
                            // step.
                            if (LCPR_Perms.ContainsKey("VIEW"))
                            {
                                // Grid of LatestProductsView rows with the same adaptive and
                                // right-to-left settings as the others.
                                __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LatestProductsView>>(164);
                                __builder4.AddAttribute(165, "Width", "auto");
                                __builder4.AddAttribute(166, "EnableAdaptiveUI", true);
                                __builder4.AddAttribute(167, "AdaptiveUIMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.AdaptiveMode>(global::Syncfusion.Blazor.Grids.AdaptiveMode.Phone));
                                __builder4.AddAttribute(168, "RowRenderingMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.RowDirection>(global::Syncfusion.Blazor.Grids.RowDirection.Vertical));
                                __builder4.AddAttribute(169, "AllowResizing", true);
                                __builder4.AddAttribute(170, "EnableRtl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(_languageHelper.IsRTL));
                                __builder4.AddAttribute(171, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Data.SfDataManager>(172);
                                    __builder5.AddAttribute(173, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Adaptors>(global::Syncfusion.Blazor.Adaptors.CustomAdaptor));
                                    __builder5.AddAttribute(174, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::EldeLin.Blazor.Shared.helper.CustomAdapterV2<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LatestProductsView>>(175);
                                        // This panel requests seven rows (Take=7) where the price
                                        // and top-sold panels ask for six. ExtraParamsIncluded is
                                        // true, as for the other URLs that carry a query string.
                                        __builder6.AddAttribute(176, "URl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("api/Dashboard/LatestProducts?Take=7"));
                                        __builder6.AddAttribute(177, "ExtraParamsIncluded", true);
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(178, "\r\n                                ");
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(179);
                                    __builder5.AddAttribute(180, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(181);
                                        __builder6.AddAttribute(182, "Field", "ProductName");
                                        __builder6.AddAttribute(183, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Product Name"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(184, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(185);
                                        __builder6.AddAttribute(186, "Field", "CategoryName");
                                        __builder6.AddAttribute(187, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Category Name"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(188, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(189);
                                        __builder6.AddAttribute(190, "Field", "SKU");
                                        __builder6.AddAttribute(191, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["SKU"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(192, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(193);
                                        // Created dates use the culture's short date pattern.
                                        // Format is set after HeaderText here, which changes
                                        // nothing because attributes are matched by name.
                                        __builder6.AddAttribute(194, "Field", "CreatedDate");
                                        __builder6.AddAttribute(195, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Created Date"]));
                                        __builder6.AddAttribute(196, "Format", "d");
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(197, "\r\n                                    ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(198);
                                        // The creator is shown as delivered, with no template.
                                        __builder6.AddAttribute(199, "Field", "CreatedBy");
                                        __builder6.AddAttribute(200, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Created By"]));
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                // Same permission-denied fallback, driven by LCPR_Perms.
                                __builder4.AddMarkupContent(201, "<br>\r\n                            ");
                                __builder4.OpenElement(202, "label");
                                __builder4.AddAttribute(203, "style", "text-align: center;");
                                __builder4.OpenElement(204, "h1");
                                __builder4.AddContent(205, this.PDictionary["You Do Not Have Permission!"]);
                                __builder4.CloseElement();
                                __builder4.CloseElement();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(206, "  \r\n           \r\n\r\n            ");
                        // Fourth panel: top sold products, gated by TSPR_Perms. With the layout's
                        // four columns, it falls beside the third panel in the second row.
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Layouts.DashboardLayoutPanel>(207);
                        __builder3.AddAttribute(208, "SizeX", 2);
                        __builder3.AddAttribute(209, "SizeY", 2);
                        __builder3.AddAttribute(210, "HeaderTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenElement(211, "div");
                            __builder4.AddAttribute(212, "class", "d-flex align-items-center justify-content-between");
                            __builder4.AddMarkupContent(213, "<span></span>\r\n                        ");
                            __builder4.OpenElement(214, "span");
                            __builder4.AddContent(215, this.PDictionary["Top Sold Products"]);
                            __builder4.CloseElement();
                            // TSPR_Perms controls the button for this panel only.
                            if (TSPR_Perms.ContainsKey("VIEW"))
                            {
                                __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(216);
                                __builder4.AddAttribute(217, "IsBold", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder4.AddAttribute(218, "IconClass", "fa-solid fa-chevron-circle-down");
                                __builder4.AddAttribute(219, "IsWhite", true);
                                __builder4.AddAttribute(220, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
() =>{Link("TopSoldProductsReport");}
                                )));
                                __builder4.AddAttribute(221, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(222, this.PDictionary["Show More"]);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                __builder4.AddMarkupContent(223, "<span></span>");
                            }
                            __builder4.CloseElement();
                        }
                        ));
                        __builder3.AddAttribute(224, "ContentTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {

                            // The body checks TSPR_Perms again, so the grid shows only when the
                            // button would too.
                            if (TSPR_Perms.ContainsKey("VIEW"))
                            {
                                // Grid of TopProductsView rows. Like the stagnant products grid,
                                // it sets no Height.
                                __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.TopProductsView>>(225);
                                __builder4.AddAttribute(226, "Width", "auto");
                                __builder4.AddAttribute(227, "AllowResizing", true);
                                __builder4.AddAttribute(228, "EnableRtl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(_languageHelper.IsRTL));
                                __builder4.AddAttribute(229, "EnableAdaptiveUI", true);
                                __builder4.AddAttribute(230, "AdaptiveUIMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.AdaptiveMode>(global::Syncfusion.Blazor.Grids.AdaptiveMode.Phone));
                                __builder4.AddAttribute(231, "RowRenderingMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Grids.RowDirection>(global::Syncfusion.Blazor.Grids.RowDirection.Vertical));
                                __builder4.AddAttribute(232, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Data.SfDataManager>(233);
                                    __builder5.AddAttribute(234, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Syncfusion.Blazor.Adaptors>(global::Syncfusion.Blazor.Adaptors.CustomAdaptor));
                                    __builder5.AddAttribute(235, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::EldeLin.Blazor.Shared.helper.CustomAdapterV2<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.TopProductsView>>(236);
                                        // Six rows are requested (Take=6) and ExtraParamsIncluded
                                        // is true, matching the first panel's setup.
                                        __builder6.AddAttribute(237, "URl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("api/Dashboard/TopSoldProducts?Take=6"));
                                        __builder6.AddAttribute(238, "ExtraParamsIncluded", true);
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(239, "\r\n                                    ");
                                    __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(240);
                                    __builder5.AddAttribute(241, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(242);
                                        __builder6.AddAttribute(243, "Field", "SKU");
                                        __builder6.AddAttribute(244, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["SKU"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(245, "\r\n                                        ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(246);
                                        __builder6.AddAttribute(247, "Field", "ProductName");
                                        __builder6.AddAttribute(248, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Product Name"]));
                                        __builder6.CloseComponent();
                                        __builder6.AddMarkupContent(249, "\r\n                                        ");
                                        __builder6.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(250);
                                        // Qty here has no template, so it is shown as delivered,
                                        // unlike the "N2" formatting in the Stagnant Products
                                        // panel.
                                        __builder6.AddAttribute(251, "Field", "Qty");
                                        __builder6.AddAttribute(252, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.PDictionary["Qty"]));
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                // Same permission-denied fallback, driven by TSPR_Perms.
                                __builder4.AddMarkupContent(253, "<br>\r\n                            ");
                                __builder4.OpenElement(254, "label");
                                __builder4.AddAttribute(255, "style", "text-align: center;");
                                __builder4.OpenElement(256, "h1");
                                __builder4.AddContent(257, this.PDictionary["You Do Not Have Permission!"]);
                                __builder4.CloseElement();
                                __builder4.CloseElement();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    // The closes unwind in reverse order of the opens: panels container, then
                    // layout, then the wrapper div. Every Open call must be matched in this
                    // nesting, or the render tree will be invalid.
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            // The style block is written whether or not PDictionary is set. It pins the layout's
            // z-index at 9, colors and centers panel headers, and lets panel content fit its
            // height and scroll vertically. It also lets grid header and row cells wrap text at
            // 13px. Because these selectors target the library's class names globally, they affect
            // every dashboard layout and grid on the page while this component is shown.
            __builder.AddMarkupContent(258, "<style>\r\n    .e-dashboardlayout\r\n    {\r\n        z-index: 9!important;\r\n    }\r\n    p{\r\n        color: currentColor;\r\n        white-space: normal;\r\n    }\r\n    .e-panel-header {\r\n        background-color: rgba(0, 0, 0, .1);\r\n        text-align: center;\r\n    }\r\n    .e-dashboardlayout.e-control .e-panel .e-panel-header\r\n    {\r\n        height: fit-content;\r\n        font-size: 15px;\r\n        font-weight: 500;\r\n        background-color: #cee0f5 !important;\r\n    }\r\n\r\n    .e-panel-content {\r\n        text-align: center;\r\n        margin-top: -.1rem;\r\n    }\r\n    .e-panel::deep .e-panel-transition::deep{\r\n            height: fit-content;           \r\n    }\r\n     .e-dashboardlayout.e-control .e-panel .e-panel-content\r\n    {\r\n        height: fit-content;\r\n        overflow:hidden;\r\n        overflow-y: auto;\r\n       /* position: sticky;\r\n        z-index: 98 !important;*/\r\n    }\r\n    .e-grid .e-headercelldiv {\r\n            height: auto;\r\n        white-space: normal !important;\r\n    }\r\n    .e-grid .e-rowcell {\r\n        font-size: 13px !important;\r\n        white-space: normal !important;\r\n    }\r\n\r\n    .e-grid .e-emptyrow td {\r\n        font-size: 13px;\r\n    }\r\n    /*.e-panel .e-panel-transition .e-lib .e-draggable{\r\n        z-index: 99;\r\n    }*/\r\n    \r\n</style>");
        }

    /// <summary>
    /// Blazor's dependency injection fills this private property when the component is created,
    /// before its first render.
    /// </summary>
    [Inject] LanguageHelper lang { get; set; }
    /// <summary>
    /// The public parameterless constructor lets Blazor's component activator create the page. It
    /// does no work itself, and injected members are not yet set while it runs.
    /// </summary>
    public SalesDashboard()
    {
    }
    }
}
