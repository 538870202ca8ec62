/*
 * Creates, updates and deletes discount codes against api/EcomDiscount through HttpClientHelper.
 * The EcomDiscountCode model is both the body sent and the result returned.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.ECommerce
{
    public class EcomDiscountService
    {
        private readonly HttpClientHelper httpClientHelper;

        public EcomDiscountService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<EcomDiscountCode> AddDiscountCode(EcomDiscountCode ecomDiscountCode)
        {

            return await httpClientHelper.Add<EcomDiscountCode, EcomDiscountCode>($"api/EcomDiscount", ecomDiscountCode, true);
        }

        public async Task<EcomDiscountCode> UpdateDiscountCode(EcomDiscountCode ecomDiscountCode)
        {

            return await httpClientHelper.Update<EcomDiscountCode, EcomDiscountCode>($"api/EcomDiscount", ecomDiscountCode, true);

        }
        /// <summary>
        /// Only the id travels, in the route, and no body is sent. The call goes through the
        /// helper's body-less Add overload and returns whatever code the server sends back.
        /// </summary>
        public async Task<EcomDiscountCode> DeleteDiscountCode(int Id)
        {

            return await httpClientHelper.Add<EcomDiscountCode>($"api/EcomDiscount/{Id}", true);

        }
    }
}
