/*
 * Renders an authorized inventory report page that fills PageTemplate's title, action, description
 * and body slots and hosts ProductHistoryCompV2 as a popup. OnInitializedAsync loads the label
 * dictionary first and only then sets ShowPopUp, so the popup opens after the texts are available.
 * ShowPopUp is bound two-way with the child through ShowPopUpChanged. The child instance is
 * captured during rendering, so the top-right search button can reach ShowSearchModal through
 * ShowModel. Every visible string passes through Text, which looks it up in the loaded dictionary.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/ProductHistoryReport")]
    public class ProductHistoryPage : ComponentBase
    {
        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        public Dictionary<string, string> Dictionary { get; set; } = new();
        public bool ShowPopUp { get; set; } = false;
        public int? ProductId { get; set; }
        public ProductHistoryCompV2 Comp_ProductHistoryComp { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Until this await completes, Dictionary stays the empty instance it was initialized
            // with, and any render in that window looks up labels in it.
            Dictionary = await dictionaryService.GetDictionary(3396);
            ShowPopUp = true;
        }

        public async Task ShowModel()
        {
            // The reference is assigned only when RenderBody runs, so a click before the first
            // render would find it null and the guard makes the call do nothing.
            if (Comp_ProductHistoryComp is not null)
                await Comp_ProductHistoryComp.ShowSearchModal();
        }

        /// <summary>
        /// Keys are the English phrases used in the render methods below.
        /// </summary>
        private string Text(string key) => DictionaryExtension.GetValueOrDefault(Dictionary, key);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each slot receives a method-group RenderFragment, and sequence numbers restart at
            // zero inside every fragment because each fragment builds its own frame range.
            builder.OpenComponent<PageTemplate>(0);
            builder.AddAttribute(1, "BodyPadding", "1rem");
            builder.AddAttribute(2, "TopLeft", (RenderFragment)RenderTopLeft);
            builder.AddAttribute(3, "TopRight", (RenderFragment)RenderTopRight);
            builder.AddAttribute(4, "BottomLeft", (RenderFragment)RenderBottomLeft);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderBody);
            builder.CloseComponent();
        }

        private void RenderTopLeft(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Title>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            {
                title.OpenElement(0, "h2");
                title.AddAttribute(1, "class", "fw-bold");
                title.AddContent(2, Text("Product History Report"));
                title.CloseElement();
            }));
            builder.CloseComponent();
        }

        private void RenderTopRight(RenderTreeBuilder builder)
        {
            // The search button is emitted only while ProductId has no value, and its click
            // reaches the child through ShowModel.
            if (!ProductId.HasValue)
            {
                builder.OpenComponent<MdButton>(0);
                builder.AddAttribute(1, "OnClick", EventCallback.Factory.Create(this, ShowModel));
                builder.AddAttribute(2, "IconClass", "fa-solid fa-eye");
                builder.AddAttribute(3, "FontSize", 1.8);
                builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddContent(0, Text("Search Product"));
                }));
                builder.CloseComponent();
            }
        }

        private void RenderBottomLeft(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h3");
            builder.AddAttribute(1, "class", "title");
            builder.AddAttribute(2, "style", "font-weight: normal;");
            builder.AddContent(3, Text("This page streamlines the process of viewing the detailed product movement summary"));
            builder.CloseElement();
        }

        private void RenderBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ProductHistoryCompV2>(0);
            builder.AddAttribute(1, "ShowAsPopUp", true);
            builder.AddAttribute(2, "ShowPopUp", ShowPopUp);
            // Writing the child's reported value back keeps the parent's ShowPopUp in step, so the
            // next parent render does not push a stale value into the popup.
            builder.AddAttribute(3, "ShowPopUpChanged", EventCallback.Factory.Create<bool>(this, value => ShowPopUp = value));
            builder.AddComponentReferenceCapture(4, component => Comp_ProductHistoryComp = (ProductHistoryCompV2)component);
            builder.CloseComponent();
        }
    }
}
