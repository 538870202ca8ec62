/*
 * Builds a stock transaction header list screen directly in C# with RenderTreeBuilder rather than
 * markup. BuildRenderTree renders a TransactionHeadersParent, hands it this component's
 * parameters, a Filter callback and a grid template, then renders a details modal beside it. The
 * grid template produces a Syncfusion SfGrid that pages, sorts, filters and groups against DataUrl
 * through a WebApiAdaptor. Which columns appear depends on DocumentTypeId, ShowSupplier,
 * IsCustomer and CallerId. The column filter templates write their picks into HeaderFilter, and
 * the row buttons and double-click reach RowDoubleClick or the captured modal.
 */
using EldeLin.Application.Shared.Helpers;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Grid;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    /// <summary>
    /// Pages built from this class are shown inside InventoryLayout.
    /// </summary>
    [Layout(typeof(InventoryLayout))]
    public class StockHeadersComponent : StockHeadersComponentBase
    {
        //Injected Components 
        [Inject] private LanguageHelper _languageHelper { get; set; }
        [Inject] private HttpClient Http { get; set; }

        /// <summary>
        /// Blazor diffs renders by the fixed sequence numbers passed to each builder call, so every
        /// call site keeps its own literal number; shifting or reusing them makes the diff rebuild
        /// those subtrees instead of updating them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // While Render is false nothing at all is emitted, so neither the parent nor the modal
            // exists and the modal reference is not captured.
            if (!Render)
                return;

            builder.OpenComponent<TransactionHeadersParent>(0);
            builder.AddAttribute(1, "ServicesOnly", ServicesOnly);
            builder.AddAttribute(2, "ScreenCode", ScreenCode);
            builder.AddAttribute(3, "BaseRoute", BaseRoute);
            builder.AddAttribute(4, "DocumentTypeId", DocumentTypeId);
            // Wraps the inherited Filter method so the parent component can push a Query back to
            // this component.
            builder.AddAttribute(5, "Query", EventCallback.Factory.Create<Query>(this, new Action<Query>(Filter)));
            builder.AddAttribute(6, "CallerId", CallerId);
            builder.AddAttribute(7, "DataUrl", DataUrl);
            builder.AddAttribute(8, "IsAssets", IsAssets);
            // The parent decides where the grid goes and calls this template with a permissions
            // dictionary.
            builder.AddAttribute(9, "GridDiv", (RenderFragment<Dictionary<string, string>>)RenderGrid);
            builder.CloseComponent();

            // Numbering resumes at 185 after the 10–184 range used by the grid fragments, keeping
            // every sequence number in this class distinct.
            builder.OpenComponent<Purchases.TransactionDetailsModal>(185);
            builder.AddAttribute(186, "IsAssets", IsAssets);
            // Stores the rendered modal so the eye button in the CallerId 4 column can open it;
            // the reference only exists after this part has rendered once.
            builder.AddComponentReferenceCapture(187, component => TransactionDetailsModal = (Purchases.TransactionDetailsModal)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// The ID falls back to an empty string when GetGridId returns null. With EnablePersistence
        /// on, the grid's saved state is tied to this ID.
        /// </summary>
        private RenderFragment RenderGrid(Dictionary<string, string> permissions) => builder =>
        {
            builder.OpenComponent<SfGrid<TransactionHeaderParentView>>(10);
            builder.AddAttribute(11, "ID", GetGridId() ?? "");
            builder.AddAttribute(12, "ShowColumnChooser", true);
            builder.AddAttribute(13, "AllowFiltering", true);
            builder.AddAttribute(14, "AllowResizing", true);
            builder.AddAttribute(15, "AllowPaging", true);
            builder.AddAttribute(16, "AllowReordering", true);
            builder.AddAttribute(17, "EnablePersistence", true);
            builder.AddAttribute(18, "AllowGrouping", true);
            // GridQuery is attached to every request the grid sends to the data URL.
            builder.AddAttribute(19, "Query", GridQuery);
            builder.AddAttribute(20, "AllowSorting", true);
            builder.AddAttribute(21, "AllowTextWrap", true);
            builder.AddAttribute(22, "Height", "100%");
            builder.AddAttribute(23, "ChildContent", (RenderFragment)RenderGridContent);
            // Keeps the grid instance in GrnGrid so code outside the render methods can work with
            // it.
            builder.AddComponentReferenceCapture(184, component => GrnGrid = (SfGrid<TransactionHeaderParentView>)component);
            builder.CloseComponent();
        };

        /// <summary>
        /// Fills the grid's child content: edit settings, event hooks, the remote data manager, and
        /// the column set.
        /// </summary>
        private void RenderGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEditSettings>(24);
            // Rows cannot be edited in place but can be deleted; the delete request reaches
            // OnActionBegin like other grid actions.
            builder.AddAttribute(25, "AllowEditing", false);
            builder.AddAttribute(26, "AllowDeleting", true);
            builder.AddAttribute(27, "ChildContent", (RenderFragment)RenderGridSettings);
            builder.CloseComponent();

            builder.OpenComponent<GridEvents<TransactionHeaderParentView>>(44);
            // Double-clicking a row sends the same Id and ReferenceNumber to RowDoubleClick as the
            // check button in the CallerId 4 column.
            builder.AddAttribute(45, "OnRecordDoubleClick", EventCallback.Factory.Create<RecordDoubleClickEventArgs<TransactionHeaderParentView>>(this, args =>
            {
                RowDoubleClick(args.RowData.Id, args.RowData.ReferenceNumber);
            }));
            builder.AddAttribute(46, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<TransactionHeaderParentView>>(this, OnActionBegin));
            builder.CloseComponent();

            // Because Offline is false, each page, sort, filter and group change becomes a new
            // request to DataUrl. The WebApiAdaptor expects the response to carry Items and Count.
            builder.OpenComponent<SfDataManager>(48);
            builder.AddAttribute(49, "Offline", false);
            builder.AddAttribute(50, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
            builder.AddAttribute(51, "Url", DataUrl);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(53);
            builder.AddAttribute(54, "ChildContent", (RenderFragment)RenderGridColumns);
            builder.CloseComponent();
        }

        /// <summary>
        /// Nested settings for text wrapping, menu-style filtering, paging and group captions.
        /// </summary>
        private void RenderGridSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridTextWrapSettings>(28);
            builder.AddAttribute(29, "WrapMode", Syncfusion.Blazor.Grids.WrapMode.Content);
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(31);
            builder.AddAttribute(32, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(34);
            // PageCount is how many page links the pager shows at once. PageSize comes from the
            // base class and is cast to int. PageSizes lists the choices offered in the page-size
            // dropdown.
            builder.AddAttribute(35, "PageCount", 5);
            builder.AddAttribute(36, "PageSize", (int)PageSize);
            builder.AddAttribute(37, "PageSizes", new string[] { "5", "10", "20", "50" });
            builder.CloseComponent();

            builder.OpenComponent<GridGroupSettings>(39);
            // Every group header row is drawn by RenderGroupCaption.
            builder.AddAttribute(40, "CaptionTemplate", (RenderFragment<object>)RenderGroupCaption);
            builder.CloseComponent();
        }

        /// <summary>
        /// When the context is not a CaptionTemplateContext, an empty one is used instead, so the
        /// caption shows blanks rather than failing.
        /// </summary>
        private RenderFragment RenderGroupCaption(object context) => builder =>
        {
            var data = context as CaptionTemplateContext ?? new CaptionTemplateContext();
            string groupKey = data.Key;
            // For transfer documents, grouping on SupplierId yields location ids as keys. They are
            // matched against Locations by their string form: key "12" matches the location whose
            // Id is 12 and shows its LocationName. With no match, or with Locations null, the raw
            // key stays.
            if (DocumentTypes.IsTransfer(DocumentTypeId) && data.Field == "SupplierId")
            {
                groupKey = Locations?.FirstOrDefault(x => x.Id.ToString() == data.Key)?.LocationName ?? data.Key;
            }

            string caption = $"Grouped By {data.HeaderText} : [{groupKey}] - {data.Count} items";
            // A language code of "ar" in any letter case gets the Arabic caption; every other code
            // keeps the English one.
            if (_languageHelper.LangCode.ToLower() == "ar")
            {
                caption = $"مجمعة حسب {data.HeaderText} : [{groupKey}] - {data.Count} عناصر";
            }

            // The caption is drawn in bold.
            builder.OpenElement(41, "b");
            builder.AddContent(42, caption);
            builder.CloseElement();
        };

        /// <summary>
        /// Columns appear in the order they are added here. Some are added only for transfer
        /// documents, when ShowSupplier is set, or when CallerId is 4.
        /// </summary>
        private void RenderGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(55);
            builder.AddAttribute(56, "Field", "ReferenceNumber");
            builder.AddAttribute(57, "HeaderText", StockDictionary["Reference Number"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(59);
            builder.AddAttribute(60, "Field", "TargetLocationName");
            // The header key depends on GetTargetLocationColumnName(false) and is read through
            // DictionaryExtension.GetValueOrDefault rather than the indexer used for most other
            // headers.
            builder.AddAttribute(61, "HeaderText", DictionaryExtension.GetValueOrDefault(StockDictionary, GetTargetLocationColumnName(false)));
            builder.AddAttribute(62, "Template", (RenderFragment<object>)(context => fragment =>
            {
                var row = context as TransactionHeaderParentView ?? new TransactionHeaderParentView();
                fragment.OpenElement(63, "span");
                fragment.AddContent(64, row.TargetLocationName);
                fragment.CloseElement();
            }));
            // The filter dropdown lists UserLocations, showing LocationName and storing the short
            // LocationId into HeaderFilter.LocationId. Picking a value only updates HeaderFilter;
            // nothing in this template applies the filter to the grid.
            builder.AddAttribute(65, "FilterTemplate", (RenderFragment<object>)(context => fragment =>
            {
                fragment.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(66);
                fragment.AddAttribute(67, "Enabled", true);
                fragment.AddAttribute(68, "DataSource", UserLocations);
                fragment.AddAttribute(69, "Value", HeaderFilter.LocationId);
                fragment.AddAttribute(70, "ValueChanged", EventCallback.Factory.Create<short>(this, value => { HeaderFilter.LocationId = value; }));
                // The ValueExpression names the bound property, since Value and ValueChanged are
                // wired by hand instead of through @bind.
                fragment.AddAttribute(71, "ValueExpression", (Expression<Func<short>>)(() => HeaderFilter.LocationId));
                fragment.AddAttribute(72, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListFieldSettings>(73);
                    settings.AddAttribute(74, "Text", "LocationName");
                    settings.AddAttribute(75, "Value", "LocationId");
                    settings.CloseComponent();
                }));
                fragment.CloseComponent();
            }));
            builder.CloseComponent();

            // Transfer documents get a second location column on the SupplierId field. The code
            // treats that field as a location id, and the row shows the matching LocationName from
            // Locations, or nothing when there is no match.
            if (DocumentTypes.IsTransfer(DocumentTypeId))
            {
                builder.OpenComponent<GridColumn>(76);
                builder.AddAttribute(77, "Field", "SupplierId");
                builder.AddAttribute(78, "HeaderText", DictionaryExtension.GetValueOrDefault(StockDictionary, GetTargetLocationColumnName(true)));
                builder.AddAttribute(79, "Template", (RenderFragment<object>)(context => fragment =>
                {
                    var row = context as TransactionHeaderParentView ?? new TransactionHeaderParentView();
                    var location = Locations?.FirstOrDefault(x => x.Id == row.SupplierId);
                    fragment.OpenElement(80, "span");
                    fragment.AddContent(81, location?.LocationName);
                    fragment.CloseElement();
                }));
                builder.AddAttribute(82, "FilterTemplate", (RenderFragment<object>)(context => fragment =>
                {
                    // This filter writes a nullable int into HeaderFilter.SupplierId, the same
                    // field the supplier search filter further down writes to.
                    fragment.OpenComponent<SfDropDownList<int?, UserLocationAccessView>>(83);
                    fragment.AddAttribute(84, "Enabled", true);
                    fragment.AddAttribute(85, "DataSource", UserLocations);
                    fragment.AddAttribute(86, "Value", HeaderFilter.SupplierId);
                    fragment.AddAttribute(87, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { HeaderFilter.SupplierId = value; }));
                    fragment.AddAttribute(88, "ValueExpression", (Expression<Func<int?>>)(() => HeaderFilter.SupplierId));
                    fragment.AddAttribute(89, "ChildContent", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListFieldSettings>(90);
                        settings.AddAttribute(91, "Text", "LocationName");
                        settings.AddAttribute(92, "Value", "LocationId");
                        settings.CloseComponent();
                    }));
                    fragment.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<GridColumn>(93);
            builder.AddAttribute(94, "Field", "Remarks");
            builder.AddAttribute(95, "HeaderText", DictionaryExtension.GetValueOrDefault(StockDictionary, "Description"));
            builder.CloseComponent();

            // ShowSupplier controls the partner, currency and total amount columns together.
            if (ShowSupplier)
            {
                // For customers the SupplierName column is relabelled "Customer" and keeps the
                // grid's default cell and filter. The supplier branch replaces the filter with a
                // supplier search.
                if (IsCustomer)
                {
                    builder.OpenComponent<GridColumn>(96);
                    builder.AddAttribute(97, "Field", "SupplierName");
                    builder.AddAttribute(98, "HeaderText", StockDictionary["Customer"]);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<GridColumn>(99);
                    builder.AddAttribute(100, "Field", "SupplierName");
                    builder.AddAttribute(101, "HeaderText", StockDictionary["Supplier"]);
                    builder.AddAttribute(102, "Template", (RenderFragment<object>)(context => fragment =>
                    {
                        var row = context as TransactionHeaderParentView ?? new TransactionHeaderParentView();
                        fragment.OpenElement(103, "span");
                        fragment.AddContent(104, row.SupplierName);
                        fragment.CloseElement();
                    }));
                    builder.AddAttribute(105, "FilterTemplate", (RenderFragment<object>)(context => fragment =>
                    {
                        // Adding new suppliers from inside the filter is turned off; the chosen
                        // supplier id goes into HeaderFilter.SupplierId.
                        fragment.OpenComponent<SearchSuppliers>(106);
                        fragment.AddAttribute(107, "AllowAdding", false);
                        fragment.AddAttribute(108, "SupplierIdValue", HeaderFilter.SupplierId);
                        fragment.AddAttribute(109, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => { HeaderFilter.SupplierId = value; }));
                        fragment.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                builder.OpenComponent<GridColumn>(110);
                builder.AddAttribute(111, "Field", "CurrencyName");
                builder.AddAttribute(112, "HeaderText", StockDictionary["Currency"]);
                builder.AddAttribute(113, "Template", (RenderFragment<object>)(context => fragment =>
                {
                    var row = context as TransactionHeaderParentView ?? new TransactionHeaderParentView();
                    fragment.OpenElement(114, "span");
                    fragment.AddContent(115, row.CurrencyName);
                    fragment.CloseElement();
                }));
                builder.AddAttribute(116, "FilterTemplate", (RenderFragment<object>)(context => fragment =>
                {
                    // With PartnerId null, the currency picker is not tied to any partner. A
                    // selection is passed to the inherited ChangeInCurrency.
                    fragment.OpenComponent<PartnerCurrencies>(117);
                    fragment.AddAttribute(118, "PartnerId", (int?)null);
                    fragment.AddAttribute(119, "CurrencyId", HeaderFilter.CurrencyId);
                    fragment.AddAttribute(120, "CurrencySelected", EventCallback.Factory.Create<Currencies>(this, new Action<Currencies>(ChangeInCurrency)));
                    fragment.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenComponent<GridColumn>(122);
                builder.AddAttribute(123, "Field", "TotalAmountForList");
                builder.AddAttribute(124, "HeaderText", StockDictionary["Total Amount"]);
                builder.AddAttribute(125, "AllowSearching", false);
                // Visibility follows TotalAmountVisibility. Amounts are shown with three decimals;
                // for example, 1234.5 displays as "1234.500".
                builder.AddAttribute(126, "Visible", TotalAmountVisibility);
                builder.AddAttribute(127, "Template", (RenderFragment<object>)(context => fragment =>
                {
                    var row = context as TransactionHeaderParentView;
                    string amount = string.Format("{0:0.000}", row.TotalAmountForList);
                    fragment.OpenElement(128, "span");
                    fragment.AddContent(129, amount);
                    fragment.CloseElement();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<GridColumn>(130);
            builder.AddAttribute(131, "Field", "VoucherRefCode");
            builder.AddAttribute(132, "HeaderText", StockDictionary["Voucher"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(134);
            builder.AddAttribute(135, "Field", "DocumentDate");
            builder.AddAttribute(136, "HeaderText", StockDictionary["Date"]);
            builder.AddAttribute(137, "AllowSearching", false);
            // Format "d" shows the short date pattern, and DateOnly makes the grid treat the value
            // as a date without time.
            builder.AddAttribute(138, "Format", "d");
            builder.AddAttribute(139, "Type", Syncfusion.Blazor.Grids.ColumnType.DateOnly);
            builder.AddAttribute(140, "FilterTemplate", (RenderFragment<object>)(context => fragment =>
            {
                // The date filter writes the picked date into HeaderFilter.Date.
                fragment.OpenComponent<Syncfusion.Blazor.Calendars.SfDatePicker<DateTime>>(141);
                fragment.AddAttribute(142, "Value", HeaderFilter.Date);
                fragment.AddAttribute(143, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => { HeaderFilter.Date = value; }));
                fragment.AddAttribute(144, "ValueExpression", (Expression<Func<DateTime>>)(() => HeaderFilter.Date));
                fragment.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(146);
            builder.AddAttribute(147, "Field", "ItemCounts");
            builder.AddAttribute(148, "HeaderText", StockDictionary["Item Count"]);
            builder.AddAttribute(149, "AllowSearching", false);
            builder.CloseComponent();

            // Grouping by status is turned off. Each cell is drawn by InventoryStatus from the
            // row's DocumentStatusId.
            builder.OpenComponent<GridColumn>(151);
            builder.AddAttribute(152, "Field", "DocumentStatusId");
            builder.AddAttribute(153, "AllowGrouping", false);
            builder.AddAttribute(154, "HeaderText", TranslateTxt("Status"));
            builder.AddAttribute(155, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            builder.AddAttribute(156, "Template", (RenderFragment<object>)(context => fragment =>
            {
                var voucher = context as TransactionHeaderParentView ?? new TransactionHeaderParentView();
                fragment.OpenComponent<InventoryStatus>(157);
                fragment.AddAttribute(158, "StatusId", voucher.DocumentStatusId);
                fragment.CloseComponent();
            }));
            builder.AddAttribute(159, "FilterTemplate", (RenderFragment<object>)(context => fragment =>
            {
                // The status filter lists DocumentStatusesPO, showing StatusName and storing the
                // byte Id into HeaderFilter.StatusId.
                fragment.OpenComponent<SfDropDownList<byte, DocumentStatus>>(160);
                fragment.AddAttribute(161, "Enabled", true);
                fragment.AddAttribute(162, "DataSource", DocumentStatusesPO);
                fragment.AddAttribute(163, "Value", HeaderFilter.StatusId);
                fragment.AddAttribute(164, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => { HeaderFilter.StatusId = value; }));
                fragment.AddAttribute(165, "ValueExpression", (Expression<Func<byte>>)(() => HeaderFilter.StatusId));
                fragment.AddAttribute(166, "ChildContent", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListFieldSettings>(167);
                    settings.AddAttribute(168, "Text", "StatusName");
                    settings.AddAttribute(169, "Value", "Id");
                    settings.CloseComponent();
                }));
                fragment.CloseComponent();
            }));
            builder.CloseComponent();

            // When CallerId is 4, two button columns with no Field are added: a check button that
            // acts like a row double-click and an eye button that opens the details modal.
            if (CallerId == 4)
            {
                builder.OpenComponent<GridColumn>(170);
                builder.AddAttribute(171, "AllowSearching", false);
                builder.AddAttribute(172, "AllowGrouping", false);
                builder.AddAttribute(173, "Template", (RenderFragment<object>)(context => fragment =>
                {
                    var row = context as TransactionHeaderParentView ?? new TransactionHeaderParentView();
                    fragment.OpenComponent<MdButton>(174);
                    fragment.AddAttribute(175, "IconClass", "fa-sharp fa-regular fa-circle-check");
                    fragment.AddAttribute(176, "OnClick", EventCallback.Factory.Create(this, () =>
                    {
                        // Sends the same Id and ReferenceNumber pair as the double-click handler.
                        RowDoubleClick(row.Id, row.ReferenceNumber);
                    }));
                    fragment.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenComponent<GridColumn>(177);
                builder.AddAttribute(178, "AllowSearching", false);
                builder.AddAttribute(179, "AllowGrouping", false);
                builder.AddAttribute(180, "Template", (RenderFragment<object>)(context => fragment =>
                {
                    var row = context as TransactionHeaderParentView ?? new TransactionHeaderParentView();
                    fragment.OpenComponent<MdButton>(181);
                    fragment.AddAttribute(182, "IconClass", "fa-regular fa-eye");
                    fragment.AddAttribute(183, "OnClick", EventCallback.Factory.Create(this, () =>
                    {
                        // Uses the modal reference captured in BuildRenderTree and passes it the
                        // row's Id and DocumentTypeId.
                        TransactionDetailsModal.OpenModal(row.Id, row.DocumentTypeId);
                    }));
                    fragment.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }
    }
}
