/*
 * Lists the vouchers linked by reversal to the given voucher, as links inside a labelled
 * FooterTable item. OnParametersSetAsync fetches them from JournalVoucherService only when the
 * voucher Id differs from the last Id it fetched. BuildRenderTree renders nothing while there is
 * no header or the list is empty. Each link points to BaseRoute followed by that voucher's Id.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.CommonUI;
using EldeLin.Blazor.Shared.Components.Tables;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

public class ReverseVouchers : ComponentBase
{
    [Parameter]
    public VoucherHeaderBase voucherHeader { get; set; } = new();
    [Parameter]
    public string BaseRoute { get; set; } = string.Empty;
    [Inject]
    public JournalVoucherService voucherService { get; set; }
    [Inject]
    public LanguageHelper languageHelper { get; set; }

    public IEnumerable<VoucherCode> Vouchers { get; set; } = new List<VoucherCode>();

    /// <summary>
    /// Holds the Id of the last voucher fetched, so that repeated parameter sets with the same Id
    /// skip the service call.
    /// </summary>
    private int? PrevId { get; set; }

    /// <summary>
    /// Status 6 selects the "Reverse Voucher" wording and any other status selects "Reversed
    /// Voucher"; RTL languages get the Arabic-script equivalents.
    /// </summary>
    public string Label => languageHelper.IsRTL ? voucherHeader.StatusId == 6 ? "القيد العكسي" : "القيد المعكوس" : voucherHeader.StatusId == 6 ? "Reverse Voucher" : "Reversed Voucher";

    protected override async Task OnParametersSetAsync()
    {
        try
        {
            if (voucherHeader is null || voucherHeader.Id == PrevId)
                return;

            // The Id is recorded before the await, so a call that throws is not repeated for the
            // same Id; the catch leaves an empty list, which hides the table.
            PrevId = voucherHeader.Id;
            Vouchers = new List<VoucherCode>();
            Vouchers = await voucherService.GetReverseVouchers(voucherHeader.Id);
        }
        catch (Exception)
        {
            Vouchers = new List<VoucherCode>();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (voucherHeader is null || Vouchers.IsNullOrEmpty())
            return;

        builder.OpenComponent<FooterTable>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(table =>
        {
            table.OpenComponent<TableItem>(2);
            table.AddAttribute(3, "Label", Label);
            table.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(5, "div");
                item.AddAttribute(6, "class", "d-flex flex-column gap-2");
                foreach (var voucher in Vouchers)
                {
                    // The same sequence numbers are reused on every pass of the loop, as the
                    // renderer's diff expects for repeated content.
                    item.OpenElement(7, "a");
                    // For example, BaseRoute "/vouchers" and Id 42 give "/vouchers/42".
                    item.AddAttribute(8, "href", $"{BaseRoute}/{voucher.Id}");
                    item.AddContent(9, voucher.Code);
                    item.CloseElement();
                }
                item.CloseElement();
            }));
            table.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
