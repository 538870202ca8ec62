/*
 * Maps additional-cost documents onto the AdditionalCost server routes, with one HttpClientHelper
 * call per method and no state of its own. A document is read and deleted by id and created or
 * updated by sending the whole DTO. Posting it returns voucher codes, and paying it uses a
 * separate PayLandingCostsDto.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Transaction
{
    public class AdditionalCostHeaderService
    {
        private readonly HttpClientHelper httpClientHelper;

        public AdditionalCostHeaderService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<AdditionalCostHeaderDto> GetDocument(int Id) => await httpClientHelper.Get<AdditionalCostHeaderDto>($"api/AdditionalCost/{Id}");

        public async Task<AdditionalCostHeaderDto> CreateDocument(AdditionalCostHeaderDto additionalCostHeaderDto) => await httpClientHelper.Add<AdditionalCostHeaderDto, AdditionalCostHeaderDto>($"api/AdditionalCost", additionalCostHeaderDto);

        public async Task<AdditionalCostHeaderDto> UpdateDocument(AdditionalCostHeaderDto additionalCostHeaderDto) => await httpClientHelper.Update<AdditionalCostHeaderDto, AdditionalCostHeaderDto>($"api/AdditionalCost", additionalCostHeaderDto);

        /// <summary>
        /// Posting sends only the id and reads back a list of VoucherCode entries, not the
        /// document.
        /// </summary>
        public async Task<System.Collections.Generic.List<ViewModels.Accounting.VoucherCode>> PostDocument(int Id) => await httpClientHelper.Update<System.Collections.Generic.List<ViewModels.Accounting.VoucherCode>>($"api/AdditionalCost/Post/{Id}");

        public async Task<AdditionalCostHeaderDto> PayDocument(PayLandingCostsDto payLandingCostsDto) => await httpClientHelper.Update<AdditionalCostHeaderDto, PayLandingCostsDto>($"api/AdditionalCost/Pay", payLandingCostsDto);

        /// <summary>
        /// Deletion goes through the helper's Update with the id in the route and returns the
        /// document from the reply.
        /// </summary>
        public async Task<AdditionalCostHeaderDto> DeleteDocument(int Id) => await httpClientHelper.Update<AdditionalCostHeaderDto>($"api/AdditionalCost/Delete/{Id}");
    }
}
