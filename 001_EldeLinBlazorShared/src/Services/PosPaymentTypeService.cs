/*
 * Client for point-of-sale payment types: it lists the enabled ones and adds, updates or disables
 * one. Each method makes a single HttpClientHelper call and lets any exception pass straight to
 * the caller.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
	public class PosPaymentTypeService
	{
		private readonly HttpClientHelper httpClientHelper;

		public PosPaymentTypeService(HttpClientHelper httpClientHelper)
		{
			this.httpClientHelper = httpClientHelper;
		}

		public async Task<IEnumerable<PaymentType>> GetPaymentTypes()
		{
			return await httpClientHelper.Get<IEnumerable<PaymentType>>("api/PosPaymentType/GetEnabledPaymentTypes", true);
		}

		public async Task<PaymentType> Add(PaymentType PaymentType)
		{
			return await httpClientHelper.Add<PaymentType, PaymentType>("api/PosPaymentType/AddPaymentType", PaymentType, true);
		}

		/// <summary>
		/// Update and Disable take the same id and body and differ only in the URL segment. The id
		/// is a byte, so it ranges from 0 to 255.
		/// </summary>
		public async Task<PaymentType> Update(byte id, PaymentType PaymentType)
		{
			return await httpClientHelper.Update<PaymentType, PaymentType>($"api/PosPaymentType/UpdatePaymentType/{id}", PaymentType, true);
		}

		public async Task<PaymentType> Disable(byte id, PaymentType PaymentType)
		{
			return await httpClientHelper.Update<PaymentType, PaymentType>($"api/PosPaymentType/DisablePaymentType/{id}", PaymentType, true);
		}
	}
}
