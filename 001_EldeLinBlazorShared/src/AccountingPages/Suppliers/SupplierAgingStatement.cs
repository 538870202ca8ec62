/*
 * Aging-statement view for either partner type. It loads label dictionary 319 once at
 * initialization, then, inside a Perm wrapper keyed by ScreenCode, renders a titled PageTemplate.
 * The template body is SupplierDebts when partnerType is "Supplier" and ClientCredits otherwise,
 * followed by a double-click hint. The Render flag gates the whole template, so nothing inside
 * Perm appears until the dictionary has loaded. Labels are looked up with keys built from
 * partnerType, so the same code serves both partner types.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AccountingPages.Customers;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class SupplierAgingStatement : ComponentBase
    {
        [CascadingParameter] public Shared.Error error { get; set; }
        [Inject] public NavigationManager navManager { get; set; }
        [Inject] public SharedAuthService SharedAuthService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        public MetaData? metaData { get; set; }
        [Parameter] public string partnerType { get; set; } = string.Empty;
        /// <summary>
        /// Starts false and is set true only after the dictionary loads; if loading throws, it
        /// stays false and the Perm content stays empty.
        /// </summary>
        public bool Render { get; set; }
        [Parameter] public string ScreenCode { get; set; } = string.Empty;
        /// <summary>
        /// A fresh PaginationParams that this component never changes, so the child list always
        /// receives its initial SearchString.
        /// </summary>
        public PaginationParams paginationParams { get; set; } = new PaginationParams();
        public Dictionary<string, string> AginglangDictionary { get; set; } = new Dictionary<string, string>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", ScreenCode);
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => permsBuilder =>
            {
                if (Render)
                {
                    permsBuilder.OpenComponent<PageTemplate>(3);
                    permsBuilder.AddAttribute(4, "BodyPadding", "1rem");
                    permsBuilder.AddAttribute(5, "TopLeft", (RenderFragment)(topLeftBuilder =>
                    {
                        topLeftBuilder.OpenComponent<Title>(6);
                        topLeftBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(titleBuilder =>
                            titleBuilder.AddContent(8, DictionaryExtension.GetValueOrDefault(AginglangDictionary, partnerType + " Aging Statement"))));
                        topLeftBuilder.CloseComponent();
                    }));
                    permsBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(bodyBuilder =>
                    {
                        // The comparison is exact and case-sensitive, so "supplier" or the default
                        // empty partnerType falls through to ClientCredits.
                        if (partnerType.Equals("Supplier"))
                        {
                            bodyBuilder.OpenComponent<SupplierDebts>(10);
                            bodyBuilder.AddAttribute(11, "langDictionary", AginglangDictionary);
                            bodyBuilder.AddAttribute(12, "SearchString", paginationParams.SearchString);
                            bodyBuilder.CloseComponent();
                        }
                        else
                        {
                            bodyBuilder.OpenComponent<ClientCredits>(13);
                            bodyBuilder.AddAttribute(14, "langDictionary", AginglangDictionary);
                            bodyBuilder.AddAttribute(15, "SearchString", paginationParams.SearchString);
                            bodyBuilder.CloseComponent();
                        }
                        bodyBuilder.OpenElement(16, "div");
                        bodyBuilder.AddAttribute(17, "style", "display: flex; justify-content: flex-end;gap: 0.5rem;");
                        bodyBuilder.AddMarkupContent(18, "<i class=\"fa-solid fa-mouse-pointer\" style=\"font-size: 1.5rem;\"></i> ");
                        bodyBuilder.OpenElement(19, "h4");
                        bodyBuilder.AddAttribute(20, "class", "description");
                        // Built the same way as the title: partnerType "Supplier" yields the key
                        // "Double Click Entry To View Supplier Statement."
                        bodyBuilder.AddContent(21, DictionaryExtension.GetValueOrDefault(AginglangDictionary, "Double Click Entry To View " + partnerType + " Statement."));
                        bodyBuilder.CloseElement();
                        bodyBuilder.CloseElement();
                    }));
                    permsBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The service result is cast to Dictionary<string, string>. A result of another
                // runtime type throws InvalidCastException, which the catch below handles like any
                // other service failure.
                AginglangDictionary = (Dictionary<string, string>)await dictionaryService.GetDictionary(319);
                Render = true;
            }
            catch (Exception e)
            {
                // The error goes to the cascaded Error component with false as the second
                // argument. Render is never set on this path, so the page body stays blank.
                await error.ProcessError(e, false);
            }
        }
    }
}
