/*
 * Holds the open state, product id or SKU, master flag and location for a product history view,
 * and translates its header text when the interface language is Arabic.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class ProductHistoryComponentV2Base<TItem> : ComponentBase
    {
        [Inject] private LanguageHelper languageHelper { get; set; }

        [Parameter] public EventCallback OnProductSelected { get; set; }

        public int? ProductId { get; set; }
        [Parameter] public bool IsMaster { get; set; }
        protected short? LocationId { get; set; }
        [Parameter] public string? Sku { get; set; }

        public bool Show { get; set; }


        public Dictionary<string, string> header { get; set; } = new Dictionary<string, string>()
    {{"Product History","حركة الصنف" }
    };

        /// <summary>
        /// Lower-cases LangCode, so "AR" and "ar" both use the lookup: there "Product History"
        /// returns its Arabic entry and any other key returns null, while every other language
        /// returns the key unchanged.
        /// </summary>
        public string Trans(string key)
        {
            if (languageHelper.LangCode.ToLower() == "ar")
                return header.GetValueOrDefault(key);
            else
                return key;

        }



        public async Task Open(int? productId, bool isMaster = false, short? locationId = null)
        {
            Show = true;
            ProductId = productId;
            IsMaster = isMaster;
            LocationId = locationId;
            // Calls StateHasChanged directly, not through InvokeAsync as the other base class
            // does.
            StateHasChanged();
        }



        /// <summary>
        /// Sets state without a re-render and leaves ProductId unchanged from any earlier Open.
        /// </summary>
        public async Task OpenWithSku(string sku, short? locationId = null)
        {
            Show = true;
            IsMaster = false;
            LocationId = locationId;
            Sku = sku;
        }


    }
}
