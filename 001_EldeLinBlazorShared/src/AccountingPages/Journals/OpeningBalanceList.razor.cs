/*
 * Renders the journal-entries list as a paged grid whose column filters edit the Filters object in
 * place. The same Filters object is handed to PagedListTemplate as CustomFilters. The ValueChanged
 * callbacks of the date, document-type and status filter editors assign straight into its
 * properties, so the template and the editors share one filter state. Column headers and status
 * names are translated through the language dictionary that the template supplies. The date and
 * document-type columns replace the raw field with a formatted or named value, while keeping the
 * underlying field name for the grid. The explanation component is emitted before the grid, so it
 * appears above the list.
 */
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.AccountingPages.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using static EldeLin.Blazor.Shared.helper.DictionaryExtension;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using VoucherHDto = EldeLin.Blazor.Shared.ViewModels.Accounting.VoucherHDto;
using Status = EldeLin.Blazor.Shared.Components.Utilities.Status;

namespace EldeLin.Blazor.Shared.AccountingPages.Journals;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/JournalEntries")]
public class JournalEntries : JournalEntriesBase
{
    /// <summary>
    /// Render-tree order is display order: the explanation comes first, then the grid.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 162);
        builder.AddAttribute(2, "Customid", (int?)119);
        builder.CloseComponent();

        builder.OpenComponent<PagedListTemplate<VoucherHDto>>(4);
        builder.AddAttribute(5, "Title", "Journal Entries");
        builder.AddAttribute(6, "Route", "JournalEntries");
        builder.AddAttribute(7, "DataRoute", "api/Voucher");
        // The filter editors below write into this same Filters object rather than a copy of their
        // own.
        builder.AddAttribute(8, "CustomFilters", Filters);
        builder.AddAttribute(9, "ScreenCode", "JVR");
        builder.AddAttribute(10, "ScreenId", 230);
        builder.AddAttribute(11, "AllowPagination", true);
        builder.AddAttribute(12, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)(langDictionary => columnsBuilder =>
        {
            columnsBuilder.OpenComponent<GridColumn>(13);
            columnsBuilder.AddAttribute(14, "Field", "VoucherCode");
            columnsBuilder.AddAttribute(15, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Code"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(17);
            columnsBuilder.AddAttribute(18, "Field", "VoucherDate");
            columnsBuilder.AddAttribute(19, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Date"));
            // ToShortDateString drops the time part and formats by the current culture, for
            // example 2 March as 3/2 or 02.03 depending on culture.
            columnsBuilder.AddAttribute(20, "Template", (RenderFragment<object>)(context => templateBuilder =>
            {
                var voucher = context as VoucherHDto;
                templateBuilder.OpenElement(21, "span");
                templateBuilder.AddContent(23, voucher.VoucherDate.ToShortDateString());
                templateBuilder.CloseElement();
            }));
            // Value, ValueChanged and ValueExpression together are the triple that @bind-Value
            // produces. ValueExpression identifies the bound member, for example for validation.
            columnsBuilder.AddAttribute(24, "FilterTemplate", (RenderFragment<object>)(context => filterBuilder =>
            {
                filterBuilder.OpenComponent<SfDatePicker<DateTime>>(25);
                filterBuilder.AddAttribute(26, "Value", Filters.VoucherDate);
                // Creating the callback with this as receiver makes Blazor re-render this
                // component after the assignment runs.
                filterBuilder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => Filters.VoucherDate = value));
                filterBuilder.AddAttribute(28, "ValueExpression", (Expression<Func<DateTime>>)(() => Filters.VoucherDate));
                filterBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(30);
            columnsBuilder.AddAttribute(31, "Field", "VoucherReference");
            columnsBuilder.AddAttribute(32, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Reference"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(34);
            columnsBuilder.AddAttribute(35, "Field", "Total");
            columnsBuilder.AddAttribute(36, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Total"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(38);
            columnsBuilder.AddAttribute(39, "Field", "VoucherDescription");
            columnsBuilder.AddAttribute(40, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Description"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(42);
            columnsBuilder.AddAttribute(43, "Field", "DocumentTypeId");
            columnsBuilder.AddAttribute(44, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Document Type"));
            // The cell shows DocumentName while Field stays DocumentTypeId, so filtering and
            // sorting still work on the byte id.
            columnsBuilder.AddAttribute(45, "Template", (RenderFragment<object>)(context => templateBuilder =>
            {
                var voucher = context as VoucherHDto;
                templateBuilder.OpenElement(46, "span");
                templateBuilder.AddContent(48, voucher.DocumentName);
                templateBuilder.CloseElement();
            }));
            columnsBuilder.AddAttribute(49, "FilterTemplate", (RenderFragment<object>)(context => filterBuilder =>
            {
                // The type arguments are the value type (byte) and the item type (DocType). The
                // field settings map the combo's display text to DocType.Name and its value to
                // DocType.Id, so choosing an item stores that Id in Filters.DocumentTypeId.
                filterBuilder.OpenComponent<SfComboBox<byte, JournalEntriesBase.DocType>>(50);
                // DocTypes supplies the selectable items. An empty list leaves the combo without
                // choices.
                filterBuilder.AddAttribute(51, "DataSource", DocTypes);
                filterBuilder.AddAttribute(52, "Value", Filters.DocumentTypeId);
                filterBuilder.AddAttribute(53, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => Filters.DocumentTypeId = value));
                filterBuilder.AddAttribute(54, "ValueExpression", (Expression<Func<byte>>)(() => Filters.DocumentTypeId));
                filterBuilder.AddAttribute(55, "ChildContent", (RenderFragment)(fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<ComboBoxFieldSettings>(56);
                    fieldBuilder.AddAttribute(57, "Text", "Name");
                    fieldBuilder.AddAttribute(58, "Value", "Id");
                    fieldBuilder.CloseComponent();
                }));
                filterBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(60);
            columnsBuilder.AddAttribute(61, "Field", "StatusId");
            columnsBuilder.AddAttribute(62, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Status"));
            // Filtering and sorting are enabled explicitly on this column only. The others rely on
            // whatever PagedListTemplate configures.
            columnsBuilder.AddAttribute(63, "AllowFiltering", true);
            columnsBuilder.AddAttribute(64, "AllowSorting", true);
            columnsBuilder.AddAttribute(65, "Template", (RenderFragment<object>)(context => templateBuilder =>
            {
                var voucher = context as VoucherHDto;
                templateBuilder.OpenComponent<Status>(66);
                // As in the opening-balance list, the status name doubles as the dictionary key
                // for its translated label.
                templateBuilder.AddAttribute(67, "StatusName", DictionaryExtension.GetValueOrDefault(langDictionary, voucher.StatusName));
                templateBuilder.AddAttribute(68, "StatusId", voucher.StatusId);
                templateBuilder.AddAttribute(69, "ModuleCode", "ACC");
                templateBuilder.CloseComponent();
            }));
            columnsBuilder.AddAttribute(70, "FilterTemplate", (RenderFragment<object>)(context => filterBuilder =>
            {
                // StatusSelector gets only Value and ValueChanged and no ValueExpression. A change
                // flows back solely through the callback, which stores the chosen byte in
                // Filters.StatusId.
                filterBuilder.OpenComponent<StatusSelector>(71);
                filterBuilder.AddAttribute(72, "Value", Filters.StatusId);
                filterBuilder.AddAttribute(73, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => Filters.StatusId = value));
                filterBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
