/*
 * Client for the chart of accounts and its templates, all through HttpClientHelper. It reads
 * account trees, leaves and receivable or payable lists, edits and moves accounts, and builds,
 * edits and imports templates. Each method maps to one route: ids and flags go in the path or
 * query string, and DTOs are sent as the body. Template accounts mirror real accounts, with add,
 * edit, delete and change-parent calls for both.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    public class ChartOfAccountsService : IChartOfAccountsService
    {
        private readonly HttpClientHelper httpClientHelper;
        public ChartOfAccountsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<IEnumerable<AccountGroups>> GetAccountsHierarchy(string searchText)
        {

           // The text is escaped before it is concatenated, and a null search sends "SearchText=" with an
           // empty value.
           return await httpClientHelper.Get<IEnumerable<AccountGroups>>("api/ChartOfAccounts/Hierarchy?SearchText=" + Uri.EscapeDataString(searchText ?? string.Empty));
        }

        public async Task<IEnumerable<AccountChartDto>> GetLeaves(string SearchString)
        {
            // The string is escaped before it is appended, and null gives an empty SearchString value.
            return await httpClientHelper.Get<IEnumerable<AccountChartDto>>("api/ChartOfAccounts/Leaves?SearchString=" + Uri.EscapeDataString(SearchString ?? string.Empty));
        }

        /// <summary>
        /// This and the next two reads take no filter and send no query string.
        /// </summary>
        public async Task<IEnumerable<AccountChartDto>> GetAccountsForSetup()
        {
            return await httpClientHelper.Get<IEnumerable<AccountChartDto>>("api/ChartOfAccounts/AccountsForSetup");
        }

        public async Task<IEnumerable<AccountChartDto>> GetChartOfAccounts()
        {
            return await httpClientHelper.Get<IEnumerable<AccountChartDto>>("api/ChartOfAccounts/Accounts");
        }
        public async Task<IEnumerable<AccountsTree>> GetChartOfAccountsV3()
        {
            return await httpClientHelper.Get<IEnumerable<AccountsTree>>("api/ChartOfAccounts/AccountsV3");
        }

        public async Task<AccountChartDto> GetChartOfAccount(int id)
        {
            return await httpClientHelper.Get<AccountChartDto>($"api/ChartOfAccounts/{id}");
        }

        /// <summary>
        /// AccountTypeId is a byte, so only 0 to 255 can be sent, and it goes into the query as a
        /// plain number.
        /// </summary>
        public async Task<IEnumerable<ReceivablePayableDto>> GetAccountsByType(byte AccountTypeId)
        {
            return await httpClientHelper.Get<IEnumerable<ReceivablePayableDto>>($"api/ChartOfAccounts/ReceivablePayable?AccountTypeId={AccountTypeId}");
        }
       
        public async Task<IEnumerable<ChartTemplateType>> GetChartTemplateTypes()
        {
            return await httpClientHelper.Get<IEnumerable<ChartTemplateType>>("api/ChartOfAccounts/ChartTemplateTypes");
        }
        /// <summary>
        /// This call and GetChartTemplateLeaves take the same template id and differ only in route.
        /// </summary>
        public async Task<IEnumerable<AccountChartTemplateVm>> GetChartTemplate(byte accountTemplateId)
        {
            return await httpClientHelper.Get<IEnumerable<AccountChartTemplateVm>>($"api/ChartOfAccounts/GetChartTemplate?accountTemplateId={accountTemplateId}");
        }
        public async Task<IEnumerable<AccountChartTemplateVm>> GetChartTemplateLeaves(byte accountTemplateId)
        {
            return await httpClientHelper.Get<IEnumerable<AccountChartTemplateVm>>($"api/ChartOfAccounts/GetChartTemplateLeaves?accountTemplateId={accountTemplateId}");
        }

        public async Task<AccountChartDto> AddAccount(AccountChartDto accountChartDto)
        {
            
            // The server's reply is deserialized as an AccountChartDto and returned.
            return await httpClientHelper.Add<AccountChartDto,AccountChartDto>("/api/ChartOfAccounts/", accountChartDto);
        }

        public async Task<string> CreateChartFromTemplate(byte accountTemplateId, byte CompanyId)
        {
            
            // Both ids travel in the query and no body is sent, using the Add overload with one
            // type argument, whose result is a string.
            return await httpClientHelper.Add<string>($"/api/ChartOfAccounts/CreateChartFromTemplate?accountTemplateId={accountTemplateId}&CompanyId={CompanyId}");
        }

        public async Task<AccountChartDto> UpdateAccount(AccountChartDto accountChartDto)
        {
            
            // The route is built from the DTO's own Id with ToString, so an account with Id 12 is
            // sent to /api/ChartOfAccounts/12.
            return await httpClientHelper.Update<AccountChartDto, AccountChartDto>("/api/ChartOfAccounts/" + accountChartDto.Id.ToString(), accountChartDto);
        }

        public async Task<AccountsTree> ChangeAccountParent(int AccountId,int NewParentId)
        {
            // The move is described only by the query, as in AccountId=7&NewParentId=3, and the
            // reply is read as an AccountsTree.
            return await httpClientHelper.Update<AccountsTree>($"/api/ChartOfAccounts/ChangeAccountParent?AccountId={AccountId}&NewParentId={NewParentId}");
        }

        public async Task<bool> CheckAccountInUse(int AccountId)
        {
            // The server's answer is returned as a bool with no further handling.
            return await httpClientHelper.Get<bool>($"api/ChartOfAccounts/CheckAccountInUse?AccountId={AccountId}");
        }

        public async Task<string> DeleteAccount(int id)
        {
            // The reply body is returned as a string rather than a DTO.
            return await httpClientHelper.Delete<string>($"api/ChartOfAccounts/{id}");
        }

        public async Task<IEnumerable<AccountChartDto>> GetAccountLeavesByCompany(byte CompanyId)
        {
            // Returns leaves filtered by the byte CompanyId in the query instead of by search
            // text.
            return await httpClientHelper.Get<IEnumerable<AccountChartDto>>($"api/ChartOfAccounts/LeavesByCompany?CompanyId={CompanyId}");
        }

        public async Task<ChartTemplateType> UpdateChartTemplate(ChartTemplateType Template)
        {
            // The template goes in the body and the route carries no id.
            return await httpClientHelper.Update<ChartTemplateType, ChartTemplateType>("/api/ChartOfAccounts/UpdateChartTemplate", Template);
        }

        public async Task DeleteChartTemplate(int id)
        {
            // Uses the Delete overload with no type argument, so the method returns nothing to its
            // caller.
            await httpClientHelper.Delete($"api/ChartOfAccounts/DeleteChartTemplate/{id}");
        }

        public async Task<AccountChartTemplateVm> NewTemplateAccount(AccountChartTemplateVm NewAccount)
        {
            return await httpClientHelper.Add<AccountChartTemplateVm, AccountChartTemplateVm>("/api/ChartOfAccounts/AddTemplateAccount", NewAccount);
        }
        public async Task<AccountChartTemplateVm> EditTemplateAccount(AccountChartTemplateVm Account)
        {
            return await httpClientHelper.Update<AccountChartTemplateVm, AccountChartTemplateVm>("/api/ChartOfAccounts/EditTemplateAccount", Account);
        }
        public async Task<List<AccountChartTemplateExcel>> 
            ChartTemplateFromExcel(TemplateFromExcelDto Template)
        {
            // Posts the Excel import DTO and gets back a list of AccountChartTemplateExcel.
            return await httpClientHelper.Add<List<AccountChartTemplateExcel>, TemplateFromExcelDto>("/api/ChartOfAccounts/TemplateFromExcel", Template);
        }

        public async Task DeleteTemplateAccount(int Id)
        {
            await httpClientHelper.Delete($"api/ChartOfAccounts/DeleteTemplateAccount/{Id}");
        }

        public async Task<AccountChartTemplateVm> ChangeTemplateAccountParent(int AccountId, int NewParentId)
        {
            // Works like ChangeAccountParent but on template accounts, returning an
            // AccountChartTemplateVm.
            return await httpClientHelper.Update<AccountChartTemplateVm>($"/api/ChartOfAccounts/ChangeTemplateAccountParent?AccountId={AccountId}&NewParentId={NewParentId}");
        }
    }
}
