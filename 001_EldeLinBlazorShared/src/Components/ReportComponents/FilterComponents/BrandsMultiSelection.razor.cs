/*
 * Offers a multi-select of brands fetched from the masters service and reports the chosen brand
 * ids, and optionally their names, to the host page. The brand list is reloaded each time
 * parameters are set, and the dropdown receives it as a local data source. Select and remove
 * events edit the Brands id list in place. When the host supplied a BrandsDisplay name list, they
 * edit that too, raising the matching Changed callback after each edit. Names are taken in Arabic
 * or English according to the current language code, so the two lists stay parallel only while
 * that code does not change.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using System.Linq;
using EldeLin.Blazor.Shared.helper;


namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents
{
    public class BrandsMultiSelection : ComponentBase
    {

        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>
        {
           {"Select a Brand","اختر علامة تجارية" }
        };


        [Inject] public IMastersService BrandService { get; set; }

        #region Supplier

        /// <summary>
        /// Local copy of all brands fed to the dropdown; empty until the first load completes.
        /// </summary>
        public List<BrandDto> BrandData { get; set; } = new List<BrandDto>();

        [Parameter] public List<int> Brands { get; set; } = new List<int>();
        [Parameter] public EventCallback<List<int>> BrandsChanged { get; set; }
        [Parameter] public List<string> BrandsDisplay { get; set; } = new List<string>();
        [Parameter] public EventCallback<List<string>> BrandsDisplayChanged { get; set; }

        [Inject] private LanguageHelper languageHelper { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            // Runs on every parameter update, so each time the host re-renders this component with
            // parameters the service is called again.
            BrandData = (await BrandService.GetBrands()).ToList();
        }

        public async Task HandleRemoveSelect(RemoveEventArgs<BrandDto> args)
        {
            Brands.Remove(args.ItemData.Id);
            await BrandsChanged.InvokeAsync(Brands);
            // A null display list means the host tracks ids only, and the name step is skipped.
            if (BrandsDisplay != null)
            {
                if (languageHelper.LangCode.ToLower() == "ar")
                {
                    BrandsDisplay.Remove(args.ItemData.BrandArabicName);
                }
                else
                {
                    BrandsDisplay.Remove(args.ItemData.BrandName);
                }
                await BrandsDisplayChanged.InvokeAsync(BrandsDisplay);
            }
        }

        public async Task HandleSelect(SelectEventArgs<BrandDto> args)
        {
            // Example: selecting a brand with Id 7 adds 7 to Brands, raises BrandsChanged, then
            // adds that brand's name in the current language to BrandsDisplay.
            Brands.Add(args.ItemData.Id);
            await BrandsChanged.InvokeAsync(Brands);
            if (BrandsDisplay != null)
            {
                if (languageHelper.LangCode.ToLower() == "ar")
                {
                    BrandsDisplay.Add(args.ItemData.BrandArabicName);
                }
                else
                {
                    BrandsDisplay.Add(args.ItemData.BrandName);
                }
                await BrandsDisplayChanged.InvokeAsync(BrandsDisplay);
            }
        }

        private async Task Cleared()
        {
            // Both lists are replaced, not emptied; after a clear BrandsDisplay is non-null even
            // if the host passed null, so later selections also update names.
            Brands = new List<int>();
            BrandsDisplay = new List<string>();
            await BrandsChanged.InvokeAsync(Brands);
            await BrandsDisplayChanged.InvokeAsync(BrandsDisplay);
        }



        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfMultiSelect<List<int>, BrandDto>>(0);
            builder.AddAttribute(1, "Placeholder", Translate("Select a Brand"));
            // Brands is not bound as the dropdown's Value, so the visible selection is held by the
            // dropdown itself and is not set from the host's list.
            builder.AddAttribute(2, "DataSource", BrandData);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<MultiSelectFieldSettings>(4);
                childBuilder.AddAttribute(5, "Text", "BrandName");
                childBuilder.AddAttribute(6, "Value", "Id");
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<MultiSelectEvents<List<int>, BrandDto>>(8);
                childBuilder.AddAttribute(9, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<BrandDto>>(this, HandleRemoveSelect));
                childBuilder.AddAttribute(10, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<BrandDto>>(this, HandleSelect));
                childBuilder.AddAttribute(11, "Cleared", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cleared));
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private string Translate(string key)
        {
            if (languageHelper.LangCode.ToLower() == "ar")
            {
                return Lang.GetValueOrDefault(key);
            }
            else
            {
                return key;
            }
        }
    }
}
