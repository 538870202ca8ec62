/*
 * Renders one two-column table row for a voucher field inside the cascading AdvancedVoucher
 * parent. The row holds the localized label and then either the edit template or the read-only
 * template, and each template receives the parent's voucherHeader.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

public class Cell : ComponentBase
{

    [CascadingParameter]
    public AdvancedVoucher Parent { get; set; }
    [Parameter]
    public string Name { get; set; }

    [Parameter]
    public RenderFragment<BillHeader> EditTemplate { get; set; }

    [Parameter]
    public RenderFragment<BillHeader> Template { get; set; }
    [Parameter]
    public bool EditOnlyDraft { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tr");
        builder.OpenElement(1, "td");
        // Name must be a key of the parent's LangDictionary, because the indexer throws for a
        // missing key.
        builder.AddContent(2, Parent.LangDictionary[Name]);
        builder.CloseElement();
        builder.OpenElement(3, "td");
        // With EditOnlyDraft true, a posted voucher stays read-only even while the parent is in
        // editing mode.
        if (Parent.isEditing && (!EditOnlyDraft || !Parent.voucherHeader.IsPosted))
            builder.AddContent(4, EditTemplate(Parent.voucherHeader));
        else
            builder.AddContent(5, Template(Parent.voucherHeader));
        builder.CloseElement();
        builder.CloseElement();
    }
}
