/*
 * Implements ISocialTypesService as a thin CRUD client. The list and single reads use Get,
 * creation uses Add, change uses Update and removal uses Delete, each as one request through
 * HttpClientHelper that returns the deserialised SocialTypes reply. Ids are bytes, so they range
 * from 0 to 255.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/SocialTypes: the kinds of social account (Facebook, WhatsApp, ...).
    /// </summary>
    public class SocialTypesService : ISocialTypesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public SocialTypesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<SocialTypes>> GetSocialTypes()
        {
            return await httpClientHelper.Get<IEnumerable<SocialTypes>>("api/SocialTypes", true);
        }

        public async Task<SocialTypes> GetSocialType(byte id)
        {
            return await httpClientHelper.Get<SocialTypes>($"api/SocialTypes/{id}", true);
        }

        public async Task<SocialTypes> AddSocialTypes(SocialTypes socialTypes)
        {
            // Posts the new type and returns what the server sends back.
            return await httpClientHelper.Add<SocialTypes, SocialTypes>("api/SocialTypes", socialTypes, true);
        }

        public async Task<SocialTypes> UpdateSocialTypes(SocialTypes socialTypes)
        {
            // The route id is taken from socialTypes.Id, so the object sent must already hold an
            // existing id. A null argument throws before any request.
            return await httpClientHelper.Update<SocialTypes, SocialTypes>($"api/SocialTypes/{socialTypes.Id}", socialTypes, true);
        }

        public async Task<SocialTypes> DeleteSocialType(byte id)
        {
            // Returns the reply typed as SocialTypes, unlike the untyped deletes in the product
            // client.
            return await httpClientHelper.Delete<SocialTypes>($"api/SocialTypes/{id}", true);
        }
    }
}
