/*
 * Shows one saved payment, identified by the Id parameter, with tabs and lazily loaded linked
 * vouchers. Each time parameters are set, the page resets its tab and linked list, then fetches
 * the id list, company settings, dictionary and payment header concurrently. Edit snapshots the
 * description and external code, Discard restores them, and Save persists the header through
 * PaymentService. Undo reverses the payment on the server and marks the local header as deleted.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class PaymentBase : ComponentBase
    {
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public SharedAuthService sharedAuthService { get; set; }
        [Inject]
        public PaymentService PaymentService { get; set; }

        [Parameter]
        public int Id { get; set; }
        [Parameter]
        public Func<Task<ListCount>> GetList { get; set; }
        [Parameter]
        public Func<int,Task<PaymentHeader>> GetVoucher { get; set; }
        [Parameter]
        public Func<int,Task<IEnumerable<Voucher>>> GetLinkedVouchers { get; set; }
        [Parameter]
        public string LinkedVouchersName { get; set; } = string.Empty;
        [Parameter]
        public string PartnerType { get; set; } = string.Empty;
        [Parameter]
        public string VoucherName { get; set; } = string.Empty;
        [Parameter]
        public string BaseRoute { get; set; } = string.Empty;
        [Parameter]
        public string ScreenCode { get; set; } = string.Empty;

        public PaymentHeader payment { get; set; } = new();
        public List<string> tabs = new() { "Voucher Details" };
        public List<Voucher> vouchers { get; set; } = new();
        public string activeTab { get; set; } = "Voucher Details";

        public ListCount paymentCount { get; set; } = new();


        public string TempDescription { get; set; }
        public string TempExternalCode { get; set; } 
        public bool IsEditing { get; set; }

        public Dictionary<string, string> langDictionary { get; set; } = new();

        public decimal DebitSum { get; set; }
        public decimal CreditSum { get; set; }
        public int index { get; set; } = new();

        public ComanySettings settings { get; set; }
        public bool Render { get; set; } = false;


        protected override async Task OnParametersSetAsync()
        {

            try
            {
                // Clearing here makes GetLinkedBills fetch again for a new Id, because it only
                // loads when the list is empty.
                vouchers.Clear();
                activeTab = "Voucher Details";

                var ld = dictionaryService.GetDictionary((int)Keyword.MainLangDictionaryId);
                var CS = sharedAuthService.GetActiveCompanySettings();
                var l = GetList();
                var P = GetVoucher(Id);

                paymentCount = await l;
                // FindIndex gives -1 when Id is not in the fetched list.
                index = paymentCount.ints.FindIndex(x => x == Id);
                settings = await CS;
                langDictionary = await ld;
                payment = await P;
                Render = true;
            }
            catch (Exception)
            {
            }

        }

        public void SetActiveTab(string tab)
        {
            activeTab = tab;
        }


        public async Task Save()
        {
            try
            {
                // If the update throws, IsEditing stays true, so Discard can still restore the
                // snapshot.
                await PaymentService.UpdatePayment(payment);
                IsEditing = false;
            }
            catch (Exception)
            {
            }
        }

        public async Task Undo()
        {

            try
            {
                // Unsaved edits are reverted first, so the local header matches what was stored
                // before the undo.
                if (IsEditing)
                    Discard();

                await PaymentService.UndoPayment(Id);
                // The header is updated locally rather than reloaded after the undo.
                payment.StatusId = 0;
                payment.StatusName =  "Deleted";
            }
            catch (Exception)
            {

                // Undo rethrows to its caller, unlike the other handlers here.
                throw;
            }

        }


        /// <summary>
        /// Restores the values captured by Edit, so it relies on Edit having run first.
        /// </summary>
        public void Discard()
        {
            payment.VoucherDescription = TempDescription;
            payment.ExternalCode = TempExternalCode;
            IsEditing = false;
        }

        public void Edit()
        {
            TempDescription = payment.VoucherDescription;
            TempExternalCode = payment.ExternalCode;
            IsEditing = true;
        }

        public async Task GetLinkedBills()
        {
            // An empty result keeps the list empty, so the next call asks again.
            if (vouchers.Count == 0)
                vouchers = (await GetLinkedVouchers(Id)).ToList();
        }
    }

}
