/*
 * Acts both as the data shape of a partner group and as a client for the groups endpoints. Each
 * method passes a URL to HttpClientHelper, adds the group for writes, and returns the helper's
 * result. Only an instance built with the helper can make these calls.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A group of partners of one type (customers, suppliers...). The partner group screens also
    /// inject it to read and store groups through api/PartnerGroup.
    /// </summary>
    public class PartnerGroupView
    {
        /// <summary>
        /// This is null when the parameterless constructor is used, so calls on such an instance
        /// fail.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public PartnerGroupView()
        {
        }

        public PartnerGroupView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int Id { get; set; }
        public string PartnerGroupName { get; set; }
        public byte PartnerTypeId { get; set; }
        public byte CompanyId { get; set; }

        /// <summary>
        /// Lists the groups of one partner type, given as a query value.
        /// </summary>
        public async Task<IEnumerable<PartnerGroupView>> Get(byte PartnerTypeId)
        {
            return await httpClientHelper.Get<IEnumerable<PartnerGroupView>>($"api/PartnerGroup?PartnerTypeId={PartnerTypeId}", true);
        }

        /// <summary>
        /// This CompanyId goes into the query string. It is separate from the group's own CompanyId
        /// property, which travels in the body.
        /// </summary>
        public async Task<PartnerGroupView> Add(PartnerGroupView partnerGroup, byte CompanyId)
        {
            return await httpClientHelper.Add<PartnerGroupView, PartnerGroupView>($"api/PartnerGroup?CompanyId={CompanyId}", partnerGroup, true);
        }

        public async Task<PartnerGroupView> Update(PartnerGroupView partnerGroup)
        {
            // The URL is keyed by partnerGroup.Id, so the object must carry the id of the group
            // being changed.
            return await httpClientHelper.Update<PartnerGroupView, PartnerGroupView>($"api/PartnerGroup/{partnerGroup.Id}", partnerGroup, true);
        }

        public async Task Delete(int Id)
        {
            await httpClientHelper.Delete($"api/PartnerGroup/{Id}", true);
        }
    }
}
