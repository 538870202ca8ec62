/*
 * Sends policy and document-type-setting requests to the PolicySetup API through the shared
 * HttpClientHelper. Only deletion uses the helper's HttpClient property directly. The class holds
 * no state of its own besides the helper.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public class PolicySetupService : IPolicySetupService
    {
        private readonly global::EldeLin.Blazor.Shared.helper.HttpClientHelper httpClientHelper;
        public PolicySetupService(global::EldeLin.Blazor.Shared.helper.HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task AddPolicy(PolicySetupViewModel newPolicy)
        {
            await httpClientHelper.Add<PolicySetupViewModel, PolicySetupViewModel>("api/PolicySetup/NewPolicy", newPolicy);
        }

        public async Task DeletePolicy(byte id)
        {
            // Calls the helper's underlying HttpClient directly rather than a helper method, and
            // the reply is not returned to the caller.
            var result = await httpClientHelper.HttpClient.DeleteAsync($"api/PolicySetup/DeletePolicy/{id}");
        }

        public async Task<IEnumerable<PolicySetupViewModel>> GetAllPolicies()
        {
            return await httpClientHelper.Get<IEnumerable<PolicySetupViewModel>>("api/PolicySetup/AllPolicies");
        }


        public async Task DisablePoliciesById(Policy policy)
        {
            // The policy value is formatted into the path with its ToString, and the fetched list
            // is not returned to the caller.
            var result = await httpClientHelper.Get<IEnumerable<PolicySetupViewModel>>($"api/PolicySetup/Policies/{policy}");
        }

        public async Task<Policy> getSinglePolicy(byte Id)
        {
           return await httpClientHelper.Get<Policy>($"api/PolicySetup/Policy/{Id}");
        }
        public async Task<Policy> getSinglePolicyV2(byte Id)
        {
            return await httpClientHelper.Get<Policy>($"api/PolicySetup/PolicyV2/{Id}");
        }
        public async Task<Policy> UpdatePolicy(Policy newPolicy)
        {
            // The policy's Id becomes the final path segment, and the helper's reply is returned
            // as the stored policy.
            return await httpClientHelper.Update<Policy,Policy>($"api/PolicySetup/UpdatePolicy/{newPolicy.Id}", newPolicy);
        }

        public async Task<List<DocumentTypeSetting>> GetAllDocumentTypeSettings()
        {
            return await httpClientHelper.Get<List<DocumentTypeSetting>>($"api/PolicySetup/AllDocumentTypeSettings");
        }
        public async Task<DocumentTypeSetting> GetDocumentTypeSettings(byte documentTypeId)
        {
            return await httpClientHelper.Get<DocumentTypeSetting>($"api/PolicySetup/DocumentTypeSettings?docTypeId={documentTypeId}");
        }
        public async Task<DocumentTypeSetting> CUDDocumentTypeSetting(DocumentTypeSetting documentTypeSetting, bool isDelete)
        {
            // The isDelete flag goes into the query through bool formatting as True or False,
            // giving for example api/PolicySetup/CUDDocumentTypeSetting?IsDelete=True. The setting
            // itself travels in the request body through the helper's Update call.
            return await httpClientHelper.Update<DocumentTypeSetting, DocumentTypeSetting>($"api/PolicySetup/CUDDocumentTypeSetting?IsDelete={isDelete}", documentTypeSetting);
        }
    }
}
