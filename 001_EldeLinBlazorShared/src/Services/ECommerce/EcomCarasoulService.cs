/*
 * Handles carousel images by id against api/Carasoul. GetImageIds lists the stored ids, and
 * DeleteImage removes one image by putting its id in the route. No image data passes through this
 * class.
 */
using EldeLin.Blazor.Shared.helper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    public class EcomCarasoulService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EcomCarasoulService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<int>> GetImageIds()
        {
            return await httpClientHelper.Get<IEnumerable<int>>($"api/Carasoul", true);
        }
        public async Task DeleteImage(int Id)
        {
            await httpClientHelper.Delete($"api/Carasoul/{Id}", true);

        }
    }
}
