/*
 * Base for a voucher details page: Type comes from the query string, and language text is loaded
 * from dictionary 258 when the component initializes.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Syncfusion.Blazor.Grids;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class VoucherDetailsBase : ComponentBase
    {
        /// <summary>
        /// Bound from the query string parameter named Type, so "?Type=3" sets 3; if the parameter
        /// is absent, Type stays 0.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery]
        public int Type { get; set; }

        public SfGrid<VoucherDetail> SfGrid { get; set; } = new SfGrid<VoucherDetail>();
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        public Dictionary<string, string> PDictionary { get; set; }
        protected async override Task OnInitializedAsync()
        {
            try
            {
                PDictionary= await Dictionary.GetDictionary(258);
            }
            catch (Exception e)
            {
                // A load failure is only written to the console, which leaves PDictionary null for
                // the page to handle.
                Console.WriteLine("Error:" + e.Message);
            }
        }
    }
}
