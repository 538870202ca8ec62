/*
 * Renders a paged, server-backed list of document headers inside a TransactionHeadersParent
 * wrapper, followed by a delete-confirmation modal and a transaction-details modal that are
 * emitted whether or not the list itself renders. The wrapper receives the screen identifiers and
 * a Filter callback, and hands a permission dictionary to the GridDiv template. That template
 * builds an SfGrid of PurchaseOrderHeader rows that an SfDataManager loads from the
 * ListDocumentHeaders endpoint. Which columns appear depends on DocumentTypeId, CallerId and
 * whether the permissions contain DELETE. Grid events, button clicks and modal results go to
 * handlers on the base class, and captured references to the grid and both modals let those
 * handlers drive them after the first render.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Application.Shared.Helpers;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor;
using System.Net.Http;
using EldeLin.Blazor.Shared.Components.Modals;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Only the render tree is built here. Every data source, filter object, flag and handler it
    /// references is a member of DocumentListBase, so renaming one of those members means changing
    /// this method too, or the class stops compiling.
    /// </summary>
    public class DocumentsList : DocumentListBase
    {
        /// <summary>
        /// Blazor calls this on every render and diffs the new frames against the previous ones by
        /// sequence number (the first integer argument). Each number must stay fixed and unique,
        /// including inside the if/else branches, so that switching branches does not make the
        /// renderer reuse the wrong frames.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // When Render is false, the wrapper and the grid are left out entirely, but both
            // modals and the style block below are still emitted, so their captured references
            // exist either way.
            if (Render)
            {
                // The wrapper component receives the identifying values for this screen and
                // decides when and how to show the grid markup passed in through GridDiv.
                __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.TransactionHeadersParent>(0);
                __builder.AddAttribute(1, "ScreenCode", 
                         ScreenCode
                );
                __builder.AddAttribute(2, "BaseRoute", 
                         BaseRoute
                );
                __builder.AddAttribute(3, "DocumentTypeId", 
                                DocumentTypeId
                );
                // Filter is wrapped as an EventCallback taking a Syncfusion Query, so the wrapper
                // can push a query back to this component. Being an EventCallback, it also
                // triggers a re-render of this component after Filter runs.
                __builder.AddAttribute(4, "Query", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Data.Query>(this, 
                                                                Filter
                ));
                __builder.AddAttribute(5, "CallerId", 
                          CallerId
                );
                __builder.AddAttribute(6, "FilteredDocStatusesId", 
                                    FilteredDocStatusesId
                );
                // GridDiv is a template the wrapper invokes with a string dictionary named Perms.
                // Only the presence of the "DELETE" key is read from it further down; its values
                // are never used here.
                __builder.AddAttribute(7, "GridDiv", (Microsoft.AspNetCore.Components.RenderFragment<System.Collections.Generic.Dictionary<string, string>>)((Perms) => (__builder2) => {
                    // The grid is typed to PurchaseOrderHeader, so every row context cast below
                    // (Label, Voucher, PODetail) is to that same type.
                    __builder2.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader>>(8);
                    __builder2.AddAttribute(9, "ShowColumnChooser", true);
                    // If GetGridId returns null, the grid gets an empty ID instead. The ID matters
                    // here because persistence is switched on and saved grid state is tied to it.
                    __builder2.AddAttribute(10, "ID", 
                             GetGridId()?? ""
                    );
                    __builder2.AddAttribute(11, "Height", "100%");
                    __builder2.AddAttribute(12, "AllowFiltering", true);
                    __builder2.AddAttribute(13, "AllowResizing", true);
                    __builder2.AddAttribute(14, "AllowPaging", true);
                    __builder2.AddAttribute(15, "AllowReordering", true);
                    __builder2.AddAttribute(16, "AllowGrouping", true);
                    // With persistence on, user choices such as page, sort, filters, column order
                    // and visibility from the column chooser survive reloads. Giving two lists the
                    // same GetGridId value would make them share that saved state.
                    __builder2.AddAttribute(17, "EnablePersistence", true);
                    // GridQuery is applied to every data request the grid makes. It is separate
                    // from the Query callback on the wrapper, which flows the other way.
                    __builder2.AddAttribute(18, "Query", 
                                GridQuery
                    );
                    __builder2.AddAttribute(19, "AllowTextWrap", 
                                    true
                    );
                    // Right-to-left layout follows languageHelper.IsRTL on each render, so a
                    // language change that re-renders this component flips the grid direction.
                    __builder2.AddAttribute(20, "EnableRtl", 
                               languageHelper.IsRTL
                    );
                    __builder2.AddAttribute(21, "AllowSorting", 
                                 true
                    );
                    // The grid's child content declares its settings, events, data source and
                    // columns. Columns appear in the grid in the order they are declared below.
                    __builder2.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridTextWrapSettings>(23);
                        __builder3.AddAttribute(24, "WrapMode", Syncfusion.Blazor.Grids.WrapMode.Content);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(25, "\n\n                ");
                        // Pager settings: 10 rows per page by default, at most 5 numbered page
                        // buttons in the pager, and a page-size dropdown offering 5, 10, 20 or 50.
                        // For example, 47 records at size 10 give 5 pages, so all of their buttons
                        // fit.
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(26);
                        __builder3.AddAttribute(27, "PageCount", 
                                  5
                        );
                        __builder3.AddAttribute(28, "PageSize", 
                                            10
                        );
                        __builder3.AddAttribute(29, "PageSizes", new string[] { "5", "10", "20", "50" });
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(30, "\n\n                ");
                        // Rows cannot be edited in place, but deleting is allowed. The delete
                        // command column rendered further down depends on deleting being enabled.
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(31);
                        __builder3.AddAttribute(32, "AllowEditing", 
                                   false
                        );
                        __builder3.AddAttribute(33, "AllowDeleting", 
                                                                    true
                        );
                        __builder3.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // Menu filtering opens a popup per column. Where a column sets a
                            // FilterTemplate, that template's control is shown in the popup
                            // instead of the default input.
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridFilterSettings>(35);
                            __builder4.AddAttribute(36, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(37, "\n                ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader>>(38);
                        // RowBound runs for each row as it is bound, before display, which lets
                        // the base class adjust individual rows (for example their CSS classes).
                        __builder3.AddAttribute(39, "RowDataBound", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowDataBoundEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader>>(this, 
                                                                     RowBound
                        ));
                        // Double-clicking a row passes only its Id and ReferenceNumber on. The
                        // CallerId 4 check button below makes the same call, so both gestures
                        // behave identically.
                        __builder3.AddAttribute(40, "OnRecordDoubleClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader>>(this, (Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader> args) => {
                                                                                 RowDoubleClick(args.RowData.Id, args.RowData.ReferenceNumber);
                        }
                        ));
                        // Clicks on command buttons, which here can only be the delete command,
                        // are routed to OnCommandClicked with the row data attached.
                        __builder3.AddAttribute(41, "CommandClicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.CommandClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader>>(this, 
                                                                 OnCommandClicked
                        ));
                        // OnActionBegin fires before grid actions such as paging, sorting,
                        // filtering or deleting start, so the base class can inspect or cancel
                        // them.
                        __builder3.AddAttribute(42, "OnActionBegin", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader>>(this, 
                                                      OnActionBegin
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(43, "\n\n                ");
                        // Offline is false, so paging, sorting and filtering are not done in the
                        // browser: each such action sends a new request to the Url below.
                        __builder3.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(44);
                        __builder3.AddAttribute(45, "Offline", false);
                        __builder3.AddAttribute(46, "Data", 
                         POHeaders
                        );
                        // WebApiAdaptor sends OData-style query string parameters for skip, take,
                        // sort and filter, and expects a JSON response carrying the page's Items
                        // and the total Count for the pager.
                        __builder3.AddAttribute(47, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
                        // The type and caller are baked into the URL when the tree is built. For
                        // example, DocumentTypeId 21 with CallerId 4 requests
                        // api/PurchaseOrder/ListDocumentHeaders?typeId=21&callerId=4, and the
                        // adaptor appends its paging and filter parameters to that.
                        __builder3.AddAttribute(48, "Url", 
                                                       $"api/PurchaseOrder/ListDocumentHeaders?typeId={DocumentTypeId}&callerId={CallerId}"
                        );
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(49, "\n                ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(50);
                        __builder3.AddAttribute(51, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // The reference number column is excluded from grouping, as are the
                            // amount, item count, status and button columns.
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(52);
                            __builder4.AddAttribute(53, "Field", "ReferenceNumber");
                            // The StockDictionary indexer is used for most headers, so each of
                            // these keys has to be present in StockDictionary when the grid
                            // renders.
                            __builder4.AddAttribute(54, "HeaderText", 
                                                                                     StockDictionary["Reference Number"]
                            );
                            __builder4.AddAttribute(55, "AllowGrouping", 
                                                                                                                              false
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(56, "\n\n                     ");
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(57);
                            __builder4.AddAttribute(58, "Field", "Remarks");
                            // Unlike the other headers, the Description header goes through the
                            // DictionaryExtension.GetValueOrDefault helper rather than the
                            // indexer.
                            __builder4.AddAttribute(59, "HeaderText", 
                                                      EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(StockDictionary, "Description")
                            );
                            __builder4.CloseComponent();
                             // The third column depends on the document type. Type 4 shows
                             // SourceParty; types 21 and 25 show SupplierName under a Customer
                             // header; every other type shows a supplier column plus a currency
                             // column, both with custom filters.
                             if (DocumentTypeId == 4)
                            {
                                // For type 4, SourceParty is bound as a plain column, so it sorts,
                                // filters and displays its own value with no template.
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(60);
                                __builder4.AddAttribute(61, "Field", "SourceParty");
                                __builder4.AddAttribute(62, "HeaderText", 
                                                                    StockDictionary["Source"]
                                );
                                __builder4.CloseComponent();
                            }
                            else if (DocumentTypeId == 21 || DocumentTypeId == 25 )
                            {
                                // For types 21 and 25 the column is bound straight to
                                // SupplierName, so filtering and sorting work on the name text
                                // rather than on an id.
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(63);
                                __builder4.AddAttribute(64, "Field", "SupplierName");
                                __builder4.AddAttribute(65, "HeaderText", 
                                                                       StockDictionary["Customer"]
                                );
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                // In the default branch the column is bound to SupplierId, so
                                // sorting and filtering use the id while the template displays
                                // SupplierName. Only in this branch is a Currency column added.
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(66);
                                __builder4.AddAttribute(67, "Field", "SupplierId");
                                __builder4.AddAttribute(68, "HeaderText", 
                                                                      StockDictionary["Supplier"]
                                );
                                // The row context arrives as object and is cast with as, then
                                // SupplierName is written into a span. The same pattern is used by
                                // the Currency, Location and Total Amount templates.
                                __builder4.AddAttribute(69, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                                var Label = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader;
                                    __builder5.OpenElement(70, "span");
                                    __builder5.AddContent(71, 
                                                   Label.SupplierName
                                    );
                                    __builder5.CloseElement();
                                }
                                ));
                                __builder4.AddAttribute(72, "FilterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                    // The supplier filter popup hosts SearchSuppliers with adding
                                    // disabled, so only existing suppliers can be picked.
                                    __builder5.OpenComponent<EldeLin.Blazor.Shared.Components.SearchSuppliers>(73);
                                    __builder5.AddAttribute(74, "AllowAdding", 
                                                           false
                                    );
                                    __builder5.AddAttribute(75, "SupplierIdValue", 
                                                                                HeaderFilter.SupplierId
                                    );
                                    // This two-way binding writes the chosen supplier (a nullable
                                    // int) straight into HeaderFilter.SupplierId. Applying the
                                    // filter to the grid's data is left to code outside this
                                    // render tree.
                                    __builder5.AddAttribute(76, "SupplierIdValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<int>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                                                                                                                      __value => HeaderFilter.SupplierId = __value
                                    , HeaderFilter.SupplierId)));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(77, "\n                        ");
                                // The currency column is bound to CurrencyId for sorting and
                                // filtering but displays CurrencyName.
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(78);
                                __builder4.AddAttribute(79, "Field", "CurrencyId");
                                __builder4.AddAttribute(80, "HeaderText", 
                                                                    StockDictionary["Currency"]
                                );
                                __builder4.AddAttribute(81, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                                var Label = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader;
                                    __builder5.OpenElement(82, "span");
                                    __builder5.AddContent(83, 
                                                   Label.CurrencyName
                                    );
                                    __builder5.CloseElement();
                                }
                                ));
                                __builder4.AddAttribute(84, "FilterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                    // PartnerId is passed as null, so the currency picker is not
                                    // narrowed to one partner.
                                    __builder5.OpenComponent<EldeLin.Blazor.Shared.Components.PartnerCurrencies>(85);
                                    __builder5.AddAttribute(86, "PartnerId", 
                                                        (int?)null
                                    );
                                    __builder5.AddAttribute(87, "CurrencyId", 
                                                                                 HeaderFilter.CurrencyId
                                    );
                                    // Unlike the other filters, the currency filter is not a
                                    // two-way binding: the selected Currencies object is handed to
                                    // ChangeInCurrency, which is responsible for updating
                                    // HeaderFilter.CurrencyId.
                                    __builder5.AddAttribute(88, "CurrencySelected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.ViewModels.Accounting.Currencies>(this, 
                                                                                                                ChangeInCurrency
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            // The Location column is shown for every document type. It is bound to
                            // TargetLocationId and displays TargetLocationName.
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(89);
                            __builder4.AddAttribute(90, "Field", "TargetLocationId");
                            __builder4.AddAttribute(91, "HeaderText", 
                                                                 StockDictionary["Location"]
                            );
                            __builder4.AddAttribute(92, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                                 var Label = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader;
                                __builder5.OpenElement(93, "span");
                                __builder5.AddContent(94, 
                                                   Label.TargetLocationName
                                );
                                __builder5.CloseElement();
                            }
                            ));
                            __builder4.AddAttribute(95, "FilterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                // The location filter dropdown offers only the entries in
                                // UserLocations, and its value type is short to match
                                // HeaderFilter.LocationId.
                                __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(96);
                                __builder5.AddAttribute(97, "Enabled", true);
                                __builder5.AddAttribute(98, "DataSource", 
                                     UserLocations
                                );
                                __builder5.AddAttribute(99, "Value", 
                                                                 HeaderFilter.LocationId
                                );
                                __builder5.AddAttribute(100, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<short>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                                                                                                              __value => HeaderFilter.LocationId = __value
                                , HeaderFilter.LocationId)));
                                // ValueExpression tells the dropdown which property it is bound
                                // to. Blazor needs it alongside Value and ValueChanged for form
                                // validation to work.
                                __builder5.AddAttribute(101, "ValueExpression", 
                                                                                                                                        (System.Linq.Expressions.Expression<System.Func<short>>)(() => HeaderFilter.LocationId)
                                );
                                __builder5.AddAttribute(102, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    // Each UserLocationAccessView shows its LocationName and
                                    // yields its LocationId as the selected value.
                                    __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(103);
                                    __builder6.AddAttribute(104, "Text", "LocationName");
                                    __builder6.AddAttribute(105, "Value", "LocationId");
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(106, "\n                    ");
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(107);
                            // DocumentDate uses the short date pattern "d" of the current culture.
                            // ColumnType.Date makes its filter menu offer date operators.
                            // AllowSearching false keeps it out of grid-wide text search.
                            __builder4.AddAttribute(108, "Field", "DocumentDate");
                            __builder4.AddAttribute(109, "HeaderText", 
                                                               StockDictionary["Date"]
                            );
                            __builder4.AddAttribute(110, "AllowSearching", 
                                                                                                  false
                            );
                            __builder4.AddAttribute(111, "Format", "d");
                            __builder4.AddAttribute(112, "Type", Syncfusion.Blazor.Grids.ColumnType.Date);
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(113, "\n                    ");
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(114);
                            // The total column is left out of grid search and grouping. Whether it
                            // is shown at all follows TotalAmountVisibility on each render.
                            __builder4.AddAttribute(115, "Field", "TotalAmountForList");
                            __builder4.AddAttribute(116, "HeaderText", 
                                                                      StockDictionary["Total Amount"]
                            );
                            __builder4.AddAttribute(117, "AllowSearching", 
                                                                                                                             false
                            );
                            __builder4.AddAttribute(118, "Visible", 
                                                                                                    TotalAmountVisibility
                            );
                            __builder4.AddAttribute(119, "AllowGrouping", 
                                                                                                                                                            false
                            );
                            __builder4.AddAttribute(120, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                                var Label = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader;
                                        // The amount is formatted with exactly three decimals and
                                        // no group separators, using the current culture's decimal
                                        // mark. For example, 1234.5 is shown as 1234.500, and 2 as
                                        // 2.000.
                                        var FormattedTotalValue = @String.Format("{0:0.000}", Label.TotalAmountForList);
                                __builder5.OpenElement(121, "span");
                                __builder5.AddContent(122, 
                                                   FormattedTotalValue
                                );
                                __builder5.CloseElement();
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(123, "\n                    ");
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(124);
                            // ItemCounts is shown as a plain bound value and is excluded from
                            // search and grouping.
                            __builder4.AddAttribute(125, "Field", "ItemCounts");
                            __builder4.AddAttribute(126, "HeaderText", 
                                                             StockDictionary["Item Count"]
                            );
                            __builder4.AddAttribute(127, "AllowSearching", 
                                                                                            false
                            );
                            __builder4.AddAttribute(128, "AllowGrouping", 
                                                                                                                            false
                            );
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(129, "\n\n\n\n                    ");
                            // A foreign-key column: DocumentStatusId on each row is matched to Id
                            // in DocumentStatuses, and StatusName is used wherever the grid needs
                            // the display text, such as when sorting or filtering.
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridForeignColumn<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.DocumentStatus>>(130);
                            __builder4.AddAttribute(131, "ForeignDataSource", 
                                            DocumentStatuses
                            );
                            __builder4.AddAttribute(132, "ForeignKeyField", "Id");
                            __builder4.AddAttribute(133, "ForeignKeyValue", "StatusName");
                            __builder4.AddAttribute(134, "Field", "DocumentStatusId");
                            __builder4.AddAttribute(135, "AllowGrouping", 
                                                                          false
                            );
                            __builder4.AddAttribute(136, "HeaderText", 
                                                         StockDictionary["Status"]
                            );
                            __builder4.AddAttribute(137, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                            __builder4.AddAttribute(138, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                                var Voucher = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader;
                                                // The template looks up the row's status in
                                                // DocumentStatuses by Id. DocumentStatuses must
                                                // therefore be loaded and contain every
                                                // DocumentStatusId the server returns before rows
                                                // render.
                                                var badgeText = DocumentStatuses.FirstOrDefault(x => x.Id == Voucher.DocumentStatusId).StatusName;
                                // The Status component gets the name, the numeric id and the fixed
                                // module code "INV", which together determine the badge it shows.
                                __builder5.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Status>(139);
                                __builder5.AddAttribute(140, "StatusName", 
                                                      DocumentStatuses.First(x => x.Id == Voucher.DocumentStatusId).StatusName
                                );
                                __builder5.AddAttribute(141, "StatusId", 
                                                 Voucher.DocumentStatusId
                                );
                                __builder5.AddAttribute(142, "ModuleCode", "INV");
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.AddAttribute(143, "FilterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                // The status filter lists DocumentStatusesPO, which is a different
                                // collection from the one used to display statuses, so it controls
                                // which statuses can be chosen as a filter. The byte value type
                                // matches HeaderFilter.StatusId.
                                __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.DocumentStatus>>(144);
                                __builder5.AddAttribute(145, "Enabled", true);
                                __builder5.AddAttribute(146, "DataSource", 
                                     DocumentStatusesPO
                                );
                                __builder5.AddAttribute(147, "Value", 
                                                                  HeaderFilter.StatusId
                                );
                                __builder5.AddAttribute(148, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                                                                                               __value => HeaderFilter.StatusId = __value
                                , HeaderFilter.StatusId)));
                                __builder5.AddAttribute(149, "ValueExpression", 
                                                                                                                         (System.Linq.Expressions.Expression<System.Func<byte>>)(() => HeaderFilter.StatusId)
                                );
                                // Each DocumentStatus in the dropdown shows its StatusName and
                                // yields its Id as the selected value.
                                __builder5.AddAttribute(150, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(151);
                                    __builder6.AddAttribute(152, "Text", "StatusName");
                                    __builder6.AddAttribute(153, "Value", "Id");
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                              // When CallerId is 4, two button columns are added and the delete
                              // column never appears, even if Perms contains "DELETE". For any
                              // other caller, the delete column appears only when that key is
                              // present.
                              if (CallerId ==  4)
                            {
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(154);
                                __builder4.AddAttribute(155, "AllowSearching", 
                                                                                                false
                                );
                                __builder4.AddAttribute(156, "AllowGrouping", 
                                                                                                                                false
                                );
                                __builder4.AddAttribute(157, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                                 var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader;
                                    // The check-icon button does exactly what a row double-click
                                    // does, passing the row's Id and ReferenceNumber to
                                    // RowDoubleClick.
                                    __builder5.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(158);
                                    __builder5.AddAttribute(159, "IconClass", "fa-sharp fa-regular fa-circle-check");
                                    __builder5.AddAttribute(160, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                                                                                                           () => { RowDoubleClick(PODetail.Id, PODetail.ReferenceNumber); }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(161);
                                __builder4.AddAttribute(162, "AllowSearching", 
                                                                                                false
                                );
                                __builder4.AddAttribute(163, "AllowGrouping", 
                                                                                                                                false
                                );
                                __builder4.AddAttribute(164, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                                 var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader;
                                    __builder5.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(165);
                                    __builder5.AddAttribute(166, "IconClass", "fa-regular fa-eye");
                                    // The eye-icon button opens the details modal for the row's Id
                                    // and its own DocumentTypeId. It relies on the
                                    // TransactionDetailsModal reference captured further down,
                                    // which is assigned once the first render completes.
                                    __builder5.AddAttribute(167, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                                                                                                           () => { TransactionDetailsModal.OpenModal(PODetail.Id, PODetail.DocumentTypeId); }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else if (Perms.ContainsKey( "DELETE"))
                            {
                                // A command column with a single Delete button. Its clicks arrive
                                // through CommandClicked and OnCommandClicked rather than through
                                // a handler on the button.
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(168);
                                __builder4.AddAttribute(169, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumns>(170);
                                    __builder5.AddAttribute(171, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(172);
                                        __builder6.AddAttribute(173, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Delete);
                                        // The button uses the e-delete icon and a flat style. The
                                        // style block's e-removeDeletecommand rule can hide this
                                        // button on any row that carries that class.
                                        __builder6.AddAttribute(174, "ButtonOption", new Syncfusion.Blazor.Grids.CommandButtonOptions { IconCss = "e-icons e-delete colorRed", CssClass="e-flat" });
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    // The grid instance is stored in PurchaseOrderListGrid only after it renders,
                    // so base-class code calling into the grid must wait until after the first
                    // render.
                    __builder2.AddComponentReferenceCapture(175, (__value) => {
                          PurchaseOrderListGrid = (Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PurchaseOrderHeader>)__value;
                    }
                    );
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
            }
            // The delete confirmation modal sits outside the Render check, so it exists even when
            // the list is hidden. Its yes or no answer comes back as a bool to ConfirmDelete, with
            // deleteMessage as the text shown.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Modals.DeleteConfirmModal>(176);
            __builder.AddAttribute(177, "ConfirmationChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, 
                                    ConfirmDelete
            ));
            __builder.AddAttribute(178, "ConfirmationMessage", 
                                              deleteMessage
            );
            // DeleteConfirmation holds the modal instance, presumably so base-class code can open
            // it, for example after a delete command.
            __builder.AddComponentReferenceCapture(179, (__value) => {
                                                         DeleteConfirmation = (EldeLin.Blazor.Shared.Components.Modals.DeleteConfirmModal)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(180, "\n\n");
            // The details modal has no parameters. It is driven only through the captured
            // TransactionDetailsModal reference, as the eye-icon button does with OpenModal.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.TransactionDetailsModal>(181);
            __builder.AddComponentReferenceCapture(182, (__value) => {
                         TransactionDetailsModal = (EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.TransactionDetailsModal)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(183, "\n\n");
            // This style element is emitted into the page as-is, not scoped to the component. Its
            // rules therefore apply to every matching element while this component is displayed,
            // such as all e-primary buttons, input groups and toasts.
            __builder.AddMarkupContent(184, @"<style>

    .container {
        align-items: end
    }

    .e-primary {
        padding-left: 0.5em;
        width: 7.3em;
        height: 2.3em;
        font-weight: 600;
        box-shadow: 0px 3px 6px #00000029;
    }

        .e-primary:hover {
            box-shadow: 0px 3px 6px #00000029 !important;
        }

    .fa-solid.fa-plus.e-btn-icon.e-icon-left {
        padding-left: 0.5em
    }

    .e-input-group, .e-input-group.e-control-wrapper {
        position: relative;
        height: 32px;
        margin-left: auto;
        margin-right: 0;
        border-color: #BCE0FD;
    }

        .e-input-group:not(.e-success):not(.e-warning):not(.e-error), .e-input-group.e-control-wrapper:not(.e-success):not(.e-warning):not(.e-error) {
            border-color: #BCE0FD;
        }


    .e-toast-content {
        background-color: #aa46466e;
    }

    .e-removeDeletecommand .e-unboundcell .e-unboundcelldiv button.e-Deletebutton {
        display: none;
    }

</style>");
        }

    /// <summary>
    /// Filled in by dependency injection when the component is created, before any lifecycle method
    /// runs.
    /// </summary>
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// The HttpClient is also supplied by dependency injection, so its base address and handlers
    /// come from the app's service registration.
    /// </summary>
    [Inject] private HttpClient Http { get; set; }
    }
}
