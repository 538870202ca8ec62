/*
 * Shows a red trash-icon MdButton that asks for confirmation, forwards clicks to OnClick and
 * displays ChildContent inside the button. Visibility is decided once, at initialization: a header
 * with DocumentBranchId 1 always shows the button, and any other header shows it only when policy
 * 17 returns a true PolicyValue.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

public class AdvancedVoucherDeleteButton : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public EventCallback OnClick { get; set; }
    [Parameter]
    public BillHeader billHeader { get; set; }

    [Inject]
    public IPolicySetupService policySetupService { get; set; }

    /// <summary>
    /// Starts false, so the button stays hidden on the first render while the policy lookup is
    /// still awaiting.
    /// </summary>
    public bool render { get; set; } = false;

    protected override async Task OnInitializedAsync()
    {
        // billHeader must be set before initialization, because it is dereferenced here without a
        // null check.
        if (billHeader.DocumentBranchId == 1)
        {
            render = true;
            return;
        }

        var result = await policySetupService.getSinglePolicy(17);

        // A null result or a null PolicyValue keeps the button hidden.
        render = result?.PolicyValue ?? false;



    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MdButton>(0);
        builder.AddAttribute(1, "IconClass", "fa-solid fa-trash");
        builder.AddAttribute(2, "Visible", render);
        builder.AddAttribute(3, "Confirm", true);
        builder.AddAttribute(4, "Color", MdButton.Colors.Red);
        builder.AddAttribute(5, "OnClick", OnClick);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(7, ChildContent)));
        builder.CloseComponent();
    }
}
