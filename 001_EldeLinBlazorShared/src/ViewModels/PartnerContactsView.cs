/*
 * Acts both as the data shape of a partner contact and as a client for the contacts endpoints.
 * Each method passes a URL to HttpClientHelper, adds the contact for edits, and returns the
 * helper's result. Only an instance built with the helper can make these calls.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A contact person of a partner (customer or supplier). The contacts section also injects it
    /// to read and store contacts through api/PartnerContacts.
    /// </summary>
    public class PartnerContactsView
    {
        /// <summary>
        /// This is null when the parameterless constructor is used, so calls on such an instance
        /// fail.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public PartnerContactsView()
        {
        }

        public PartnerContactsView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int Id { get; set; }
        public int PartnerId { get; set; }
        public string Name { get; set; }
        public string JobTitle { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public byte? ContactTypeId { get; set; }
        public string ContactTypeName { get; set; }

        /// <summary>
        /// Reads the list of contact types from the ContactTypes endpoint, not the contacts
        /// themselves.
        /// </summary>
        public async Task<IEnumerable<ContactTypeView>> GetAllContacts()
        {
            return await httpClientHelper.Get<IEnumerable<ContactTypeView>>("api/PartnerContacts/ContactTypes", true);
        }

        /// <summary>
        /// Lists the contacts of one partner, with the partner id as a query value.
        /// </summary>
        public async Task<IEnumerable<PartnerContactsView>> GetContactsByPartnerId(int PartnerId)
        {
            return await httpClientHelper.Get<IEnumerable<PartnerContactsView>>($"api/PartnerContacts?PartnerId={PartnerId}", true);
        }

        /// <summary>
        /// The URL uses the Id argument, not contact.Id, so the two must agree for the edit to
        /// reach the intended row.
        /// </summary>
        public async Task<PartnerContactsView> EditContact(int Id, PartnerContactsView contact)
        {
            return await httpClientHelper.Update<PartnerContactsView, PartnerContactsView>($"api/PartnerContacts/{Id}", contact, true);
        }
    }
}
