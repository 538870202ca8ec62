/*
 * Renders a voucher list page: an explanation panel, then a paged, filterable grid of
 * DisburesmentVoucher rows loaded from "api/DisburesmentSales", then an inline stylesheet.
 * GridColumns is handed to the list template as PlGridColumns and receives a Dictionary<string,
 * string> of labels, so each header and badge text is looked up by its English key. Two columns
 * have custom cell and filter templates. Their filter editors write straight into the inherited
 * Filter object, which is the same instance passed to the template as CustomFilters, so a
 * selection changes the filter the list uses.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Status = EldeLin.Blazor.Shared.Components.Utilities.Status;

namespace EldeLin.Blazor.Shared.AccountingPages
{
        /// <summary>
        /// The page holds no state of its own; Filter and documentTypes used by the templates come
        /// from DisburesmentSalesBase.
        /// </summary>
        [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/DisburesmentSales")]
    public class DisburesmentSales : DisburesmentSalesBase
    {
        /// <summary>
        /// Supplies the .posted and .draft badge classes used by the Type column; each rule sets
        /// background-color twice, so the later hex colour is the one applied.
        /// </summary>
        private const string Styles = "<style>\n\t.title {\n\t\tfont-size: 1.6rem;\n\t\tfont-weight: bold;\n\t\tcolor: #606060;\n\t}\n\n\t.draft {\n\t\tbackground-color: rgba(23, 162, 184, 0.5);\n\t\tdisplay: flex;\n\t\talign-items: center;\n\t\tjustify-content: center;\n\t\twidth: fit-content;\n\t\tpadding: 0.1rem 1rem;\n\t\tbackground-color: #FB8792;\n\t\tborder-radius: 5px;\n\t}\n\n\t.posted {\n\t\tbackground-color: rgba(40, 167, 69, 0.5);\n\t\ttext-align: center;\n\t\tborder-radius: 2rem;\n\t\twidth: fit-content;\n\t\tpadding: 0.1rem 1rem;\n\t\tbackground-color: #67C8AB;\n\t\tborder-radius: 5px;\n\t}\n\n</style>";

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match frames across renders;
        /// this builder uses 0–12 and 66–67, while GridColumns renders into its own builder with
        /// 13–65.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ScreenExplantionComp>(0);
            builder.AddAttribute(1, "Screenid", 159);
            builder.AddAttribute(2, "Customid", (int?)70);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            // Filter goes in as CustomFilters, and the column filter editors below mutate that
            // same instance.
            builder.OpenComponent<PagedListTemplate<DisburesmentVoucher>>(4);
            builder.AddAttribute(5, "Title", "Receipt Vouchers");
            builder.AddAttribute(6, "ScreenCode", "ZDOIM");
            builder.AddAttribute(7, "ScreenId", 230);
            builder.AddAttribute(8, "Route", "DisburesmentSales");
            builder.AddAttribute(9, "DataRoute", "api/DisburesmentSales");
            builder.AddAttribute(10, "CustomFilters", Filter);
            builder.AddAttribute(11, "AllowPagination", true);
            // The cast turns the GridColumns method group into the fragment type the template
            // expects.
            builder.AddAttribute(12, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)GridColumns);
            builder.CloseComponent();

            builder.AddMarkupContent(66, "\n\n\n\n\n\n");
            builder.AddMarkupContent(67, Styles);
        }

        /// <summary>
        /// Builds the column set for a given label dictionary; every header text is a dictionary
        /// lookup keyed by an English label such as "Code" or "Party".
        /// </summary>
        private RenderFragment GridColumns(Dictionary<string, string> langDictionary) => builder =>
        {
            // AddColumn uses sequence, sequence+1 and sequence+2, so plain columns step by 4 with
            // the markup in the gap: 13–15, markup 16, 17–19, markup 20, and so on up to 32.
            AddColumn(builder, 13, "VoucherCode", DictionaryExtension.GetValueOrDefault(langDictionary, "Code"));
            builder.AddMarkupContent(16, "\n\t\t");
            AddColumn(builder, 17, "PartnerName", DictionaryExtension.GetValueOrDefault(langDictionary, "Party"));
            builder.AddMarkupContent(20, "\n\t\t");
            AddColumn(builder, 21, "Amount", DictionaryExtension.GetValueOrDefault(langDictionary, "Amount"));
            builder.AddMarkupContent(24, "\n\t\t");
            AddColumn(builder, 25, "CostCentreName", DictionaryExtension.GetValueOrDefault(langDictionary, "Cost Center"));
            builder.AddMarkupContent(28, "\n\t\t");
            AddColumn(builder, 29, "AccountName", DictionaryExtension.GetValueOrDefault(langDictionary, "Fund Account"));
            builder.AddMarkupContent(32, "\n\t\t");

            builder.OpenComponent<GridColumn>(33);
            builder.AddAttribute(34, "Field", "DocumentTypeId");
            builder.AddAttribute(35, "HeaderText", (object)DictionaryExtension.GetValueOrDefault(langDictionary, "Type"));
            builder.AddAttribute(36, "Template", (RenderFragment<object>)(context => typeBuilder =>
            {
                // A DocumentTypeId of 33 shows a "Manual" badge styled .posted; any other value,
                // e.g. 32, shows a "Generated" badge styled .draft.
                if ((context as DisburesmentVoucher).DocumentTypeId == 33)
                {
                    typeBuilder.OpenElement(37, "span");
                    typeBuilder.AddAttribute(38, "class", "posted");
                    typeBuilder.AddContent(39, DictionaryExtension.GetValueOrDefault(langDictionary, "Manual"));
                    typeBuilder.CloseElement();
                    return;
                }
                typeBuilder.OpenElement(40, "span");
                typeBuilder.AddAttribute(41, "class", "draft");
                typeBuilder.AddContent(42, DictionaryExtension.GetValueOrDefault(langDictionary, "Generated"));
                typeBuilder.CloseElement();
            }));
            builder.AddAttribute(43, "FilterTemplate", (RenderFragment<object>)(context => filterBuilder =>
            {
                // Combo box over documentTypes, bound to the byte Filter.DocumentTypeId;
                // ValueChanged writes the pick back into Filter and ValueExpression gives the
                // component the bound property.
                filterBuilder.OpenComponent<SfComboBox<byte, DocumentTypeViewModel>>(44);
                filterBuilder.AddAttribute(45, "DataSource", documentTypes);
                filterBuilder.AddAttribute(46, "Value", Filter.DocumentTypeId);
                filterBuilder.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<byte>(this, (byte value) => { Filter.DocumentTypeId = value; }));
                filterBuilder.AddAttribute(48, "ValueExpression", (Expression<Func<byte>>)(() => Filter.DocumentTypeId));
                filterBuilder.AddAttribute(49, "ChildContent", (RenderFragment)(fieldsBuilder =>
                {
                    // Maps each DocumentTypeViewModel so DocumentName is the shown text and Id is
                    // the selected value.
                    fieldsBuilder.OpenComponent<ComboBoxFieldSettings>(50);
                    fieldsBuilder.AddAttribute(51, "Text", "DocumentName");
                    fieldsBuilder.AddAttribute(52, "Value", "Id");
                    fieldsBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(53, "\n\t\t");

            builder.OpenComponent<GridColumn>(54);
            builder.AddAttribute(55, "Field", "StatusId");
            builder.AddAttribute(56, "HeaderText", (object)DictionaryExtension.GetValueOrDefault(langDictionary, "Status"));
            builder.AddAttribute(57, "Template", (RenderFragment<object>)(context => statusBuilder =>
            {
                var voucher = context as DisburesmentVoucher;
                statusBuilder.OpenComponent<Status>(58);
                // The voucher's own StatusName is used as the dictionary key, so the status label
                // is translated per row; ModuleCode "ACC" goes to Status with the id.
                statusBuilder.AddAttribute(59, "StatusName", (object)DictionaryExtension.GetValueOrDefault(langDictionary, voucher.StatusName));
                statusBuilder.AddAttribute(60, "StatusId", voucher.StatusId);
                statusBuilder.AddAttribute(61, "ModuleCode", "ACC");
                statusBuilder.CloseComponent();
            }));
            builder.AddAttribute(62, "FilterTemplate", (RenderFragment<object>)(context => filterBuilder =>
            {
                // The selector's chosen byte is written into Filter.StatusId, the same shared
                // filter the list receives.
                filterBuilder.OpenComponent<StatusSelector>(63);
                filterBuilder.AddAttribute(64, "Value", Filter.StatusId);
                filterBuilder.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<byte>(this, (byte value) => { Filter.StatusId = value; }));
                filterBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Adds a plain bound column with no template, taking three consecutive sequence numbers
        /// from sequence, so callers must leave that gap between calls.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string field, string headerText)
        {
            builder.OpenComponent<GridColumn>(sequence);
            builder.AddAttribute(sequence + 1, "Field", (object)field);
            builder.AddAttribute(sequence + 2, "HeaderText", (object)headerText);
            builder.CloseComponent();
        }
    }
}
