/*
 * Reads, creates and updates the Pdt settings of a stock header through the PdtSetting routes.
 * Each method is a single helper call, and the class keeps no state.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Transaction
{
    public class PdtSettingService
    {
        private readonly HttpClientHelper _clientHelper;

        public PdtSettingService(HttpClientHelper clientHelper)
        {
            _clientHelper = clientHelper;
        }

        /// <summary>
        /// Settings are looked up by stock header id in the route. Add and Update instead send the
        /// whole PdtSettingView to the base route.
        /// </summary>
        public async Task<PdtSettingView> GetPdtSettings(int StockHeaderId) => await _clientHelper.Get<PdtSettingView>($"api/PdtSetting/{StockHeaderId}");

        public async Task<PdtSettingView> AddPdtSettings(PdtSettingView settings) => await _clientHelper.Add<PdtSettingView, PdtSettingView>($"api/PdtSetting", settings);

        public async Task<PdtSettingView> UpdatePdtSettings(PdtSettingView settings) => await _clientHelper.Update<PdtSettingView, PdtSettingView>($"api/PdtSetting", settings);
    }
}
