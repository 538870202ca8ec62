/*
 * Wraps the ReportsSignature server routes for screen signatures, signature records and department
 * roles. Most calls go through HttpClientHelper, but the delete uses the injected HttpClient
 * directly. GetAllReports also stores its last reply in a field.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public class ReportsSignatureService : IReportsSignatureService
    {
        private readonly HttpClientHelper httpClientHelper;
        private readonly HttpClient httpClient;

        /// <summary>
        /// Overwritten with the reply on each GetAllReports call.
        /// </summary>
        IEnumerable<ScreenSignaturesViewModel> ReportsSignatures;

        public ReportsSignatureService( HttpClientHelper httpClientHelper, HttpClient httpClient)
        {
            this.httpClientHelper = httpClientHelper;
            this.httpClient = httpClient;
        }

        public async Task<IEnumerable<ScreenSignaturesViewModel>> GetAllReports()
        {
            ReportsSignatures = await httpClientHelper.Get<List<ScreenSignaturesViewModel>>($"api/ReportsSignature/Reports/");
            return ReportsSignatures;
        }

        public async Task<ScreenSignaturesViewModel> GetScreenReport()
        {
            // Calls the same route as GetAllReports, reads the reply as a list and returns
            // its first entry.
            var reports = await httpClientHelper.Get<List<ScreenSignaturesViewModel>>($"api/ReportsSignature/Reports/");
            // A null reply or an empty list gives null, so callers must handle a missing report.
            return reports != null && reports.Count > 0 ? reports[0] : null;
        }
        public async Task<ReportsSignatureViewModel> AddNewSignature(ReportsSignatureViewModel newSignature)
        {
            return await httpClientHelper.Add<ReportsSignatureViewModel, ReportsSignatureViewModel>($"api/ReportsSignature/AddNewSignature", newSignature);

        }
    

      


        /// <summary>
        /// Updates a signature record. updatedSignature.Id goes into the route and the whole object
        /// into the body, so Id must be set.
        /// </summary>
        public async Task<ReportsSignatureViewModel> UpdatePORetriveDate(ReportsSignatureViewModel updatedSignature)
        {
           
            return await httpClientHelper.Update<ReportsSignatureViewModel, ReportsSignatureViewModel>($"api/ReportsSignature/updateSignature/{updatedSignature.Id}", updatedSignature);




        }

     
        /// <summary>
        /// Sends the delete through HttpClient.DeleteAsync and ignores the response. A non-success
        /// status raises nothing here; only a failure to send throws.
        /// </summary>
        public async Task DeletePOHeader(short Id)
            {
            await httpClient.DeleteAsync($"api/ReportsSignature/DeleteSignature/{Id}");
        }
        /// <summary>
        /// Any exception from the request is rethrown unchanged by the catch block.
        /// </summary>
        public async Task<IEnumerable<RoleDto>> GetDepartmentRoles()
        {
            try
            {
              return await httpClientHelper.Get<IEnumerable<RoleDto>>($"api/ReportsSignature/GetRoles");
                


            }
            catch (Exception)
            {

                throw;
            }

        }
    }
}
