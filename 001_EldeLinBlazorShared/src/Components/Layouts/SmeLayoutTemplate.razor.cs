/*
 * Frames each page that uses this layout as one section with three parts: a sidebar column holding
 * SmeSideBar and a collapse arrow, a top bar, and a body slot for the routed page. The top bar
 * holds the title, screen search, company and culture switchers, and user and notification
 * widgets. A single IsMinimized flag drives the layout. Clicking the arrow flips it and writes it
 * to local storage. The next render adds the "unactive" class to the section, the arrow and its
 * container, and passes the flag on to TitleComp.
 */
using Blazored.LocalStorage;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Shared;


namespace EldeLin.Blazor.Shared.Components.Layouts;
public class SmeLayoutTemplate : LayoutComponentBase
{
    [Inject]
    public ILocalStorageService localStorage { get; set; }

    [Inject]
    public LanguageHelper languageHelper { get; set; }

    /// <summary>
    /// Yields "rtl" or an empty string so it can be spliced into class lists; with IsRTL true and
    /// the sidebar minimized, the arrow container gets "cursor-container rtl unactive".
    /// </summary>
    public string rtl
    {
        get
        {
            return languageHelper.IsRTL ? "rtl" : "";
        }        
    }

    public bool IsMinimized { get; set; } = true;

    private string Minimized => IsMinimized ? "unactive" : "";

    public async Task Minimize()
    {
        IsMinimized = !IsMinimized;
        // The value is stored after the flip, so the "IsMinimized" key holds the state that the
        // following render shows.
        await localStorage.SetItemAsync<bool>("IsMinimized", IsMinimized);
    }

    /// <summary>
    /// Sequence numbers are fixed literals tied to each source position, which Blazor's diff uses
    /// to match elements between renders; keep them unique and unchanged when adding or moving
    /// markup.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", $"sme-container {Minimized}");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "sidebar");
        builder.OpenComponent<SmeSideBar>(4);
        builder.CloseComponent();

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", $"cursor-container {rtl} {(IsMinimized ? "unactive" : "")}");
        builder.OpenElement(7, "i");
        builder.AddAttribute(8, "class", $"fa-solid fa-angles-left {rtl} {(IsMinimized ? "unactive" : "")}");
        builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Minimize));
        builder.AddAttribute(10, "title", "Min/Max");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "main-menu");
        builder.OpenComponent<TitleComp>(13);
        builder.AddAttribute(14, "BaseRoute", "Sme");
        builder.AddAttribute(15, "IsMinimized", IsMinimized);
        builder.AddAttribute(16, "DisbaleModuleSelection", true);
        builder.CloseComponent();

        builder.OpenComponent<SearchScreens>(17);
        builder.CloseComponent();

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "d-flex");
        builder.OpenComponent<Companyswitcher>(20);
        builder.CloseComponent();
        builder.OpenComponent<CultureSwitcher>(21);
        builder.CloseComponent();
        builder.OpenComponent<UserComp>(22);
        builder.CloseComponent();
        builder.OpenComponent<NotificationIcon>(23);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "body");
        builder.AddContent(26, Body);
        builder.CloseElement();

        builder.CloseElement();
    }
}
