/*
 * Client for the messaging-credentials endpoints under api/MessagingCredentials. It loads
 * credentials, their types and the message company policies, and writes them back through
 * HttpClientHelper. Updates go through Update, and only a new credential goes through Add. Every
 * call passes the flag true and returns whatever the helper deserializes.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    public class EComCredentialsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EComCredentialsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<MessageCredentialView>> GetMessagingCredentials()
        {
            return await httpClientHelper.Get<IEnumerable<MessageCredentialView>>($"api/MessagingCredentials", true);
        }
        public async Task<IEnumerable<MessageCredentialTypeView>> GetMessageCredentialTypes()
        {
            return await httpClientHelper.Get<IEnumerable<MessageCredentialTypeView>>($"api/MessagingCredentials/Types", true);
        }
        public async Task<List<MessageCompanyPolicyView>> GetMessageCompanyPolicies()
        {
            return await httpClientHelper.Get<List<MessageCompanyPolicyView>>($"api/MessagingCredentials/MessageCompanyPolicies", true);
        }

        /// <summary>
        /// Returns only a bool from the helper, not the saved credential, so callers that need the
        /// stored values must reload them with GetMessagingCredentials.
        /// </summary>
        public async Task<bool> UpdateMessageCredential(MessageCredentialView messageCredential)
        {
            return await httpClientHelper.Update<bool, MessageCredentialView>("api/MessagingCredentials", messageCredential, true);
        }


        public async Task<List<MessageCompanyPolicyView>> UpdateMessageCompaniesPolicies(List<MessageCompanyPolicyView> MessageCompanyPolicy)
        {
            return await httpClientHelper.Update<List<MessageCompanyPolicyView>, List<MessageCompanyPolicyView>>("api/MessagingCredentials/UpdateMessageCompaniesPolicies", MessageCompanyPolicy, true);
        }

        /// <summary>
        /// Uses the same route as UpdateMessageCredential but goes through Add, so the helper
        /// method, not the path, tells the two operations apart.
        /// </summary>
        public async Task<MessageCredentialView> AddMessageCredential(MessageCredentialView messageCredential)
        {

            return await httpClientHelper.Add<MessageCredentialView, MessageCredentialView>("api/MessagingCredentials", messageCredential, true);
        }

    }
}
