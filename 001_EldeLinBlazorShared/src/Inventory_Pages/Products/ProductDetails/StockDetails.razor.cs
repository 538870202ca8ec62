/*
 * Loads a product's stock rows from the products service whenever the component's parameters are
 * set, and exposes them for a stock grid. It also translates fixed column labels into Arabic when
 * the current language code is "ar". It opens a product history modal for a chosen location using
 * the same product and master flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
    public partial class StockDetails
    {
        [Parameter]
        public int ProductId { get; set; }
        [Parameter]
        public EventCallback<int> ProductIdChanged { get; set; }
        [Parameter]
        public bool isMaster { get; set; }
        [Parameter]
        public bool DisplayEverything { get; set; }
        [Parameter]
        public Dictionary<string,string> Perms { get; set; }
        [Inject]
        public IProductsService ProductsService { get; set; }

        [Parameter]
        public List<ProductStockDto> StockDetail { get; set; } = new List<ProductStockDto>();
        [Inject]
        public LanguageHelper languageHelper { get; set; }


        [Parameter]
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Runs on every parameter update and replaces StockDetail with the service result, so any
        /// list passed in is overwritten. If the call throws, only the message is logged and the
        /// previous list stays.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                StockDetail = (await ProductsService.GetProductStock(ProductId,isMaster)).ToList(); 
					 
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }
        /// <summary>
        /// PDictionary is rebuilt on every call, discarding any value passed as a parameter. Under
        /// "ar", a key such as "Qty" returns its mapped label and an unmapped key returns null.
        /// Under other languages the key is returned unchanged.
        /// </summary>
        public string TranslateTxt(string key)
        {
            PDictionary = new Dictionary<string, string>()
            {
                {"Location","الموقع" },
                {"Qty","الكمية" },
                {"Avg. Cost","متوسط التكلفة" },
                {"Last Received From","آخر طلب من" },
                {"Date","التاريخ" },
            };
            return languageHelper.LangCode.ToLower() == "ar" ? PDictionary.GetValueOrDefault(key) : key;
        }



        public ProductHistoryComponentV2<ProductForSearch> ProductHistoryModal { get; set; }

        /// <summary>
        /// ProductHistoryModal must already be assigned before this runs. A null location id is
        /// passed through as is.
        /// </summary>
        private async Task OpenProductHistory(short? locationid)
        {
            await ProductHistoryModal.Open(ProductId,isMaster,locationid);
        }

        public void ProductHistoryClosed()
        {

        }

        public SfGrid<ProductStockDto> StockGrid { get; set; }
    }
}
