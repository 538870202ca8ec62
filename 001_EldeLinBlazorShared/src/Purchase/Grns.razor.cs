/*
 * Authorized purchase page rendered inside PurchaseLayout; it exposes the injected
 * LanguageHelper's text direction so markup can pick direction-specific labels.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
using EldeLin.Blazor.Shared.Components;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Purchase;

[Authorize]
[Layout(typeof(PurchaseLayout))]

public partial class Grns : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }
	[Inject]
    public LanguageHelper languageHelper { get; set; }

    public bool IsRtl => languageHelper.IsRTL;

    /// <summary>
    /// Returns rtlTxt only when the current language is right-to-left, otherwise ltrTxt; for a
    /// left-to-right language LtrRtlTxt("Save", x) yields "Save".
    /// </summary>
    public string LtrRtlTxt(string ltrTxt,string rtlTxt)
    {
        if (!IsRtl)return  ltrTxt;
        return  rtlTxt;
    }
}
