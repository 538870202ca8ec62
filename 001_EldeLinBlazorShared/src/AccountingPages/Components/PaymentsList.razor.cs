/*
 * Renders a paged payment list by wrapping PagedListTemplate<Payment>. Title, screen code and
 * route pass straight through, and the parent's fetch delegate is handed on via GetReceipts.
 * Columns are given as a render fragment that takes the template's language dictionary, so header
 * texts and status names are looked up in it when the grid renders. Two columns use custom cell
 * templates: a short-date voucher date and a Status badge. A small style block is emitted after
 * the template.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Utilities;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

[Layout(typeof(AccountsLayout))]

public class PaymentsList : ComponentBase
{
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Parameter] public string ScreenCode { get; set; } = String.Empty;
    /// <summary>
    /// Supplies pages of payments for a paging request; where they come from is up to the parent,
    /// and this component only forwards calls to it.
    /// </summary>
    [Parameter] public Func<PaginationParams, Task<PagedList<Payment>>> GetPayments { get; set; }
    [Parameter] public string Route { get; set; }
    [Parameter] public string Title { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }

    /// <summary>
    /// Passes the paging request unchanged to the parent's GetPayments delegate and returns its
    /// page, so the template gets a delegate bound to this component rather than the raw parameter.
    /// </summary>
    public async Task<PagedList<Payment>> GetReceipts(PaginationParams paginationParams)
    {

        return await GetPayments(paginationParams);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The integer arguments are Blazor sequence numbers used to diff one render against the
        // next. Each must stay fixed for its call site, so gaps are harmless, but changing one
        // makes that frame count as new.
        builder.OpenComponent<PagedListTemplate<Payment>>(0);
        builder.AddAttribute(1, "Title", Title);
        builder.AddAttribute(2, "ScreenCode", ScreenCode);
        builder.AddAttribute(3, "ScreenId", 230);
        builder.AddAttribute(4, "Route", Route);
        builder.AddAttribute(5, "GetItems", new Func<PaginationParams, Task<PagedList<Payment>>>(GetReceipts));
        // The template calls this fragment with its language dictionary, so headers are resolved
        // at grid render time; each key passed to GetValueOrDefault is a fixed label string.
        builder.AddAttribute(6, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)(langDictionary => columns =>
        {
            columns.OpenComponent<GridColumn>(7);
            columns.AddAttribute(8, "Field", "VoucherCode");
            columns.AddAttribute(9, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Code"));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(11);
            columns.AddAttribute(12, "Field", "PartnerName");
            columns.AddAttribute(13, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Vendor"));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(15);
            columns.AddAttribute(16, "Field", "VoucherDate");
            columns.AddAttribute(17, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Date"));
            // The grid hands each row in as object, so it is cast back to Payment.
            // ToShortDateString follows the current culture, so the shown format depends on where
            // the app runs.
            columns.AddAttribute(18, "Template", (RenderFragment<object>)(context => cell =>
            {
                var payment = context as Payment;
                cell.OpenElement(19, "span");
                cell.AddContent(21, payment.VoucherDate.ToShortDateString());
                cell.CloseElement();
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(23);
            columns.AddAttribute(24, "Field", "Total");
            columns.AddAttribute(25, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Amount"));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(27);
            columns.AddAttribute(28, "Field", "VoucherDescription");
            columns.AddAttribute(29, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Description"));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(31);
            columns.AddAttribute(32, "Field", "CostCentreName");
            columns.AddAttribute(33, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Cost Center"));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(35);
            columns.AddAttribute(36, "Field", "StatusId");
            columns.AddAttribute(37, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Status"));
            // Instead of the raw StatusId, the cell shows a Status component with a fixed
            // ModuleCode and the row's id.
            columns.AddAttribute(38, "Template", (RenderFragment<object>)(context => cell =>
            {
                var payment = context as Payment;
                cell.OpenComponent<Status>(39);
                cell.AddAttribute(40, "ModuleCode", "ACC");
                cell.AddAttribute(41, "StatusId", payment.StatusId);
                // The status name is translated through the same dictionary, using the payment's
                // StatusName as the key.
                cell.AddAttribute(42, "StatusName", DictionaryExtension.GetValueOrDefault(langDictionary, payment.StatusName));
                cell.CloseComponent();
            }));
            columns.CloseComponent();
        }));
        builder.CloseComponent();

        // Emitted after the template: makes .title text 1.6rem, bold and grey, and colours the
        // grid's filtered-column icon red.
        builder.AddMarkupContent(44, "<style>\n\t.title {\n\t\tfont-size: 1.6rem;\n\t\tfont-weight: bold;\n\t\tcolor: #606060;\n\t}\n\n\t.e-grid .e-filtered::before {\n\t\tcolor: red;\n\t}\n</style>");
    }
}
