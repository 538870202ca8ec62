/*
 * Declares the async client contract for bank accounts: list, fetch by id, add, update and delete,
 * plus a lookup of bank account types. Add and update return the resulting DTO, and delete reports
 * its outcome as a bool.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    public interface IBankAccService
    {
        Task<IEnumerable<BankAccDto>> GetBankAccounts();
        Task<BankAccDto> GetBankAccount(int id);
        Task<BankAccDto> AddBankAccount(BankAccDto bankaccount);
        Task<BankAccDto> UpdateBankAccount(BankAccDto bankaccount);
        Task<bool> DeleteBankAccount(int id);
        /// <summary>
        /// Returns the account type list as DTOs.
        /// </summary>
        Task<IEnumerable<BankAccountsTypeDto>> GetBankAccountsTypes();

    }
}
