/*
 * Backs a supplier payment page with parameters for screen code, title and base route that default
 * to supplier payment values, plus async wrappers over the injected PaymentService. The wrappers
 * fetch one payment header by id, a payment count, and the vouchers linked to a payment. Each one
 * awaits the service and returns its result unchanged, so null results reach the page as they are.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;



namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class SupplierPaymentBase : ComponentBase
    {
        /// <summary>
        /// These defaults apply only when the parent passes no value, so the base can serve other
        /// screens with their own code, title and route.
        /// </summary>
        [Parameter]
        public string ScreenCode { get; set; } = "PSPE";

        [Parameter]
        public string Title { get; set; } = "Supplier Payments";

        [Parameter]
        public string BaseRoute { get; set; } = "SupplierPayments";

        [Inject]
        public PaymentService PaymentService { get; set; } = null!;
        [Parameter]
        public int Id { get; set; }

        

        [Parameter]
        public Func<Task<ListCount>>? GetListCount { get; set; }
        /// <summary>
        /// The Id argument hides the component's Id property here, so callers must pass the payment
        /// id themselves.
        /// </summary>
        public async Task<PaymentHeader?> GetPayment(int Id)
        {

            return await PaymentService.GetPayment(Id);
        }

        public async Task<ListCount?> GetPaymentCount()
        {
            return await PaymentService.GetPaymentCount();
        }

        /// <summary>
        /// Returns the vouchers the service reports as bills linked to payment Id.
        /// </summary>
        public async Task<IEnumerable<Voucher>?> GetLinkedBills(int Id)
        {
            return await PaymentService.GetPaymentBills(Id);
        }
    }



}
