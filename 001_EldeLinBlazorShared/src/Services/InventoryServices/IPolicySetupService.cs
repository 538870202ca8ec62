/*
 * Declares policy operations keyed by byte ids, plus document type settings keyed by a byte
 * documentTypeId. AddPolicy takes a PolicySetupViewModel, while UpdatePolicy takes and returns a
 * Policy.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;


namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public interface IPolicySetupService
    {
        Task<IEnumerable<PolicySetupViewModel>> GetAllPolicies();

        Task<Policy> getSinglePolicy(byte Id);

        /// <summary>
        /// getSinglePolicyV2 has the same signature as getSinglePolicy, so callers choose between
        /// them by name only.
        /// </summary>
        Task<Policy> getSinglePolicyV2(byte Id);

        Task AddPolicy(PolicySetupViewModel newPolicy);

        Task<Policy> UpdatePolicy(Policy newPolicy);

        Task DeletePolicy(byte id);

        Task DisablePoliciesById(Policy policy);

        // Document Type Setting Base

        Task<List<DocumentTypeSetting>> GetAllDocumentTypeSettings();
        Task<DocumentTypeSetting> GetDocumentTypeSettings(byte documentTypeId);
        Task<DocumentTypeSetting> CUDDocumentTypeSetting(DocumentTypeSetting documentTypeSetting,bool isDelete);
    }
}
