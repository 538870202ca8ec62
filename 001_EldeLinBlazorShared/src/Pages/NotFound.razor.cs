/*
 * Renders the 404 page: a sad-face icon, the code 404, a localized message and a link back to the
 * site root. The two text properties choose English or Arabic on each read by checking IsRTL on
 * the injected LanguageHelper, so the text follows that helper's state at render time. Elements
 * carry a fixed scope attribute that is also written into the markup strings.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Pages;

[Route("/404")]
public class NotFound : ComponentBase
{
    private const string ScopeId = "b-md9z70nj9o";

    [Inject] public LanguageHelper languageHelper { get; set; } = null!;

    public string PageNotFound
    {
        get
        {
            // Any right-to-left state selects Arabic; every other state falls back to English.
            if (!languageHelper.IsRTL)
                return "Page not found";
            return "الصفحة غير موجودة";
        }
    }

    public string GoBackToMainPage
    {
        get
        {
            if (!languageHelper.IsRTL)
                return "go back to main page";
            return "العودة إلى الصفحة الرئيسية";
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "page-container");
        builder.AddAttribute(2, ScopeId);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "content_container");
        builder.AddAttribute(5, ScopeId);
        // Static markup repeats the scope attribute literally, so it must match ScopeId.
        builder.AddMarkupContent(6, "<i class=\"fa-regular fa-face-sad-tear\" b-md9z70nj9o></i>\n\t\t");
        builder.AddMarkupContent(7, "<h1 b-md9z70nj9o>404</h1>\n\t\t");
        builder.OpenElement(8, "h4");
        builder.AddAttribute(9, ScopeId);
        builder.AddContent(10, PageNotFound);
        builder.CloseElement();
        builder.AddMarkupContent(11, "\n\t\t");
        builder.OpenElement(12, "a");
        // Root-relative link, so it leads to the site root from any path.
        builder.AddAttribute(13, "href", "/");
        builder.AddAttribute(14, ScopeId);
        builder.AddContent(15, GoBackToMainPage);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
