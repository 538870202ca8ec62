/*
 * Shows a purchase screen as two Syncfusion tabs, reached from either of two routes, for signed-in
 * users only, inside PurchaseLayout. The first tab lists document headers and the second lists
 * asset document headers, each followed by an explanation panel. The tab titles come from
 * LtrRtlTxt, which reads the injected LanguageHelper on every render. The page has no state of its
 * own beyond that injected helper.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Purchase
{
    /// <summary>
    /// Both routes render this same component, and nothing in this class picks a tab from the route
    /// that was used. Any selection comes from the tab control itself.
    /// </summary>
    [Authorize()]
    [Route("/PurchasesPO")]
    [Route("/PurchasesPOAssets")]
    [Microsoft.AspNetCore.Components.LayoutAttribute(typeof(PurchaseLayout))]
    public class PurchasesPO : ComponentBase
    {
        /// <summary>
        /// The integers passed to OpenComponent and AddAttribute are Blazor sequence numbers used
        /// to match frames between renders. Keep them unique and increasing in code order, and do
        /// not renumber existing ones, or diffing will rebuild content instead of updating it.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Syncfusion.Blazor.Navigations.SfTab>(0);
            __builder.AddAttribute(1, "ID", "/PurchasesPO");
            // Persisted tab state is stored under the ID set just above. Changing "/PurchasesPO"
            // would leave previously saved selections behind and start fresh.
            __builder.AddAttribute(2, "EnablePersistence", true);
            __builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Navigations.TabItems>(4);
                __builder2.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(6);
                    __builder3.AddAttribute(7, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // This runs on each render of the header, so a language switch shows up on
                        // the next re-render without any extra handling here.
                        __builder4.AddContent(8, LtrRtlTxt("Inventory", "المخزون"));
                    }
                    ));
                    __builder3.AddAttribute(9, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory.DocHeaders>(10);
                        // The value is cast to byte, as every DocumentTypeId in these purchase
                        // pages is. The second tab passes the same 2.
                        __builder4.AddAttribute(11, "DocumentTypeId", (byte)2);
                        __builder4.AddAttribute(12, "CallerId", 2);
                        __builder4.AddAttribute(13, "ScreenCode", "PPO");
                        __builder4.AddAttribute(14, "BaseRoute", "PurchasesPO");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(15, "\n                ");
                        __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(16);
                        __builder4.AddAttribute(17, "Screenid", 4);
                        __builder4.AddAttribute(18, "Customid", 196);
                        __builder4.AddAttribute(19, "CallerId", 3);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(20, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Navigations.TabItem>(21);
                    __builder3.AddAttribute(22, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(23, LtrRtlTxt("Assets", "الأصول"));
                    }
                    ));
                    __builder3.AddAttribute(24, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // The assets tab shares DocumentTypeId 2 and CallerId 2 with the first
                        // tab. It differs only in component, screen code and base route, and its
                        // base route matches the second route of this page.
                        __builder4.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory.AssetDocHeaders>(25);
                        __builder4.AddAttribute(26, "ScreenCode", "RSRJQ");
                        __builder4.AddAttribute(27, "DocumentTypeId", (byte)2);
                        __builder4.AddAttribute(28, "CallerId", 2);
                        __builder4.AddAttribute(29, "BaseRoute", "PurchasesPOAssets");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(30, "\n  ");
                        __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(31);
                        __builder4.AddAttribute(32, "Screenid", 4);
                        __builder4.AddAttribute(33, "Customid", 196);
                        __builder4.AddAttribute(34, "CallerId", 3);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
        /// <summary>
        /// Set by injection before the first render. IsRtl and LtrRtlTxt dereference it without a
        /// null check.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] public EldeLin.Blazor.Shared.helper.LanguageHelper languageHelper { get; set; }

    public bool IsRtl
    {
        get
        {
            return languageHelper.IsRTL;
        }
    }
    /// <summary>
    /// Picks between two ready-made strings rather than looking up translations. With IsRTL false,
    /// ("Inventory", "المخزون") returns "Inventory". With IsRTL true, it returns the second
    /// argument.
    /// </summary>
    public string LtrRtlTxt(string ltrTxt, string rtlTxt)
    {
        if (!IsRtl)
            return ltrTxt;
        else return rtlTxt;
    }
    }
}
