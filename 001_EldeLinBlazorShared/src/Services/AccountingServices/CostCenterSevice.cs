/*
 * Client for cost centres, their divisions and the partner list, all through HttpClientHelper,
 * with calls to list, add and update cost centres.
 */
using EldeLin.Domain.Entities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    public class CostCenterSevice
    {
        private readonly HttpClientHelper httpClientHelper;
        public CostCenterSevice(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<CostCenterView>> GetCostCenters(byte? Id = null)
        {
            // The division id is optional: null sends an empty DivisionId value, and as a byte it
            // runs 0 to 255, so Id 3 sends DivisionId=3.
            return await httpClientHelper.Get<IEnumerable<CostCenterView>>($"api/CostCenter?DivisionId={Id}");
        }
        /// <summary>
        /// The first count cost centres, for pickers that show only a few before a search.
        /// </summary>
        public async Task<IEnumerable<CostCenterView>> GetFirstNCostCentersAsync(int count)
        {
            return await httpClientHelper.Get<IEnumerable<CostCenterView>>($"api/CostCenter/First?Count={count}");
        }

        public async Task<IEnumerable<Partner>> GetPartners()
        {

            // Partners come from the api/Partner route, not from the cost centre routes.
            return await httpClientHelper.Get<IEnumerable<Partner>>("api/Partner/GetAll");
        }
        public async Task<IEnumerable<DivisionView>> GetDivisions()
        {

            return await httpClientHelper.Get<IEnumerable<DivisionView>>("api/CostCenter/Divisions");
        }
        public async Task<CostCenterView> AddCostCenter(CostCenterView costCenterView)
        {
            // The cost centre is posted as the body and the reply is read back as a
            // CostCenterView.
            return await httpClientHelper.Add<CostCenterView, CostCenterView>("api/CostCenter", costCenterView);
        }
        public async Task<CostCenterView> UpdateCostCentre(CostCenterView costCenterView)
        {
            // Updating uses a fixed route with no id in it, unlike ChartOfAccountsService, which
            // puts the id in the path.
            return await httpClientHelper.Update<CostCenterView, CostCenterView>(url: "api/CostCenter/UpdateCostCentre", costCenterView);
        }

      
    }
}
