using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    /// <summary>
    /// Messaging credentials, their types and the message-related company policies.
    /// </summary>
    public class EComCredentialsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EComCredentialsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<MessageCredentialView>> GetMessagingCredentials()
        {
            IEnumerable<MessageCredentialView> MessageCredentials = await httpClientHelper.Get<IEnumerable<MessageCredentialView>>($"api/MessagingCredentials", true);
            return MessageCredentials;
        }
        public async Task<IEnumerable<MessageCredentialTypeView>> GetMessageCredentialTypes()
        {
            IEnumerable<MessageCredentialTypeView> MessageCredentialTypes = await httpClientHelper.Get<IEnumerable<MessageCredentialTypeView>>($"api/MessagingCredentials/Types", true);
            return MessageCredentialTypes;
        }
        public async Task<List<MessageCompanyPolicyView>> GetMessageCompanyPolicies()
        {
            List<MessageCompanyPolicyView> MessageCompanyPolicies = await httpClientHelper.Get<List<MessageCompanyPolicyView>>($"api/MessagingCredentials/MessageCompanyPolicies", true);
            return MessageCompanyPolicies;
        }

        public async Task<bool> UpdateMessageCredential(MessageCredentialView messageCredential)
        {
            // Updating a credential yields only a bool. To see the stored values, the caller has
            // to fetch them again.
            bool response = await httpClientHelper.Update<bool, MessageCredentialView>("api/MessagingCredentials", messageCredential, true);
            return response;
        }


        public async Task<List<MessageCompanyPolicyView>> UpdateMessageCompaniesPolicies(List<MessageCompanyPolicyView> MessageCompanyPolicy)
        {
            // The full list is sent in one request, and the server's list comes back.
            List<MessageCompanyPolicyView> msg = await httpClientHelper.Update<List<MessageCompanyPolicyView>, List<MessageCompanyPolicyView>>("api/MessagingCredentials/UpdateMessageCompaniesPolicies", MessageCompanyPolicy, true);
            return msg;
        }

        public async Task<MessageCredentialView> AddMessageCredential(MessageCredentialView messageCredential)
        {

            // Adding uses Add, unlike the update call, and returns the credential as stored by the
            // server.
            MessageCredentialView response = await httpClientHelper.Add<MessageCredentialView, MessageCredentialView>("api/MessagingCredentials", messageCredential, true);
            return response;
        }

    }
}
