/*
 * A routed page, restricted by the Authorize attribute and shown in the point-of-sale layout, that
 * loads a language dictionary during initialization and renders a Perm component given a screen
 * code, a redirect flag and the root route as redirect target, followed by an empty style block.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared.PointofSales.Offers
{
    [Authorize]
    [Layout(typeof(PointofSalesLayout))]
    [Route("/AllOffers")]
    public class AllOffers : ComponentBase
    {
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService toastService { get; set; }
        
        
        public bool IsRendered { get; set; }
        
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();



        protected override async Task OnInitializedAsync()
        {
            

            // IsRendered turns true only after this await completes, so it is still false during
            // the render Blazor performs while initialization is pending.
            langDictionary = await dictionaryService.GetDictionary(239);

            IsRendered = true;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each attribute gets a fixed sequence number so Blazor's diffing can match them
            // between renders.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", true);
            builder.AddAttribute(2, "RedirectRoute", "/");
            builder.AddAttribute(3, "ScreenCode", "POFFRS");
            builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content => { }));
            builder.CloseComponent();
            builder.AddMarkupContent(5, "<style></style>");
        }


    }
}
