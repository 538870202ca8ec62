/*
 * Renders an MdButton with a left or right arrow icon that navigates to Url when clicked, followed
 * by a block of styles. The arrow direction comes from the injected LanguageHelper's IsRTL flag
 * combined with the IsBack parameter. This lets the same button point the correct way in both
 * left-to-right and right-to-left layouts.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    public class NavigationButton : ComponentBase
    {


        [Inject]
        public LanguageHelper _languageHelper { get; set; }



        [Inject]
        public NavigationManager navigationManager { get; set; }
        /// <summary>
        /// Traced cases: RTL and back gives right, LTR and forward gives right, and the other two
        /// combinations (RTL forward, LTR back) give left.
        /// </summary>
        private string FontAwesomeIconClass => _languageHelper.IsRTL && IsBack ? "fa-solid fa-arrow-right" : !_languageHelper.IsRTL && !IsBack ? "fa-solid fa-arrow-right" : "fa-solid fa-arrow-left";


        [Parameter]
        public string Url { get; set; } = string.Empty;

        [Parameter]
        public bool IsBack { get; set; } = true;

        public void GoToPage()
        {
            navigationManager.NavigateTo(Url);
        }
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MdButton>(0);
            __builder.AddAttribute(1, "FontSize", 2.0);
            __builder.AddAttribute(2, "Color", MdButton.Colors.White);
            __builder.AddAttribute(3, "IconClass", (object)this.FontAwesomeIconClass);
            // Creating the callback with this component as receiver makes the component re-render
            // after each click.
            __builder.AddAttribute(4, "OnClick", (object)EventCallback.Factory.Create(this, new System.Action(this.GoToPage)));
            __builder.CloseComponent();
            __builder.AddMarkupContent(5, "\n\n\n");
            __builder.AddMarkupContent(6, "<style>\n    .back-button {\n        background-color: transparent;\n        color: black;\n        border: none;\n        font-size: 1.6rem;\n        padding: 0.8rem 0.8rem;\n        box-shadow: 0px 3px 6px #00000029;\n        border-radius: 0.6rem;\n        font-weight: bold;\n        text-decoration: none;\n        margin: 0 10px;\n    }\n\n        .back-button:hover {\n            background-color: #0062b5;\n            color: white !important\n        }\n\n        .back-button i {\n            font-size: 2rem;\n        }\n</style>");
        }
    }
}
