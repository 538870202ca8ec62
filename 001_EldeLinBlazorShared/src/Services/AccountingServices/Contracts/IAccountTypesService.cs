/*
 * Declares async client contracts for the accounting screens: account types, additional costs,
 * asset categories, asset possession, assets and depreciation, banks, the chart of accounts and
 * its templates, currencies, customers, employees, expense products, financial months and years,
 * and ledgers. Each method returns a Task of a view model or DTO, so callers await every call. The
 * contracts differ in how they report a delete: some return the removed view model, others a bool,
 * a string or nothing.
 */
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.AccountingServices.Contracts
{
    public interface IAccountTypesService
    {
        Task<IEnumerable<AccountTypesView>> GetAccountTypes();

        Task<AccountTypesView> GetAccountType(int id);

        Task<AccountTypesView> AddAccountType(AccountTypesView accountType);

        Task<AccountTypesView> UpdateAccountType(AccountTypesView accountType);

        Task<AccountTypesView> DeleteAccountType(int id);
    }

    /// <summary>
    /// Setups are keyed by byte ids, and UpdateSetup returns the saved view model while AddSetup
    /// returns nothing.
    /// </summary>
    public interface IAdditionalCostService
    {

        Task AddSetup(AdditionalCostsViewModel newSetup);
        Task DeleteSetup(byte id);
        Task<AdditionalCostsViewModel> UpdateSetup(AdditionalCostsViewModel newPolicy);
        Task<IEnumerable<AdditionalCostsViewModel>> GetAllSetups();
        Task<AdditionalCostsViewModel> getSingleSetup(byte Id);
    }

    public interface IAssetCategoryService
    {
        Task<IEnumerable<AssetCategoryView>> GetAssetCategories();
        Task<AssetCategoryView> GetAssetCategory(int id);
        Task<AssetCategoryView> AddAssetCategory(AssetCategoryView assetCategory);
        Task<AssetCategoryView> UpdateAssetCategory(AssetCategoryView assetCategory);
        Task<AssetCategoryView> DeleteAssetCategory(int Id);
        /// <summary>
        /// AddNewProperty uses the asset property view model from the Assets namespace rather than
        /// a category type.
        /// </summary>
        Task<ViewModels.Assets.AssetPropertyVm> AddNewProperty(ViewModels.Assets.AssetPropertyVm newProperty);
    }

    /// <summary>
    /// Positions can be listed by asset, by asset master or by employee. GetEmployees returns a
    /// PagedList without taking any paging parameters.
    /// </summary>
    public interface IAssetPossisionService
    {

        Task<List<AssetPositionView>> GetAssetPossisions(int IdAsset);
        Task<List<AssetPositionView>> PossisionByAssetMaster(int assetMasterId);

        Task<List<AssetPositionView>> GetPossessionByEmployee(int employeeId);
        Task<AssetPositionView> CreateAssetPossision(AssetPositionView assetPossision);
        Task<bool> DeleteAssetPossision(int Id);
        Task<PagedList<EmployeeViewModel>> GetEmployees();
    }

    public interface IAssetService
    {

        Task<AssetMasterView> GetAssetMaster(int Id);
        Task<AssetPurchaseInformation> GetPurchaseInformation(int Id);
        Task<AssetMasterView> CreateAsset(AssetMasterRequestView asset);
        Task<AssetMasterView> UpdateAsset(AssetMasterView asset);
        Task DeleteAsset(int Id);
        /// <summary>
        /// GenerateAssetBarcode takes an AssetView and returns an AssetView, so callers use the
        /// returned object.
        /// </summary>
        Task<AssetView> GenerateAssetBarcode(AssetView asset);

        Task<List<DepreciationTypeView>> GetTypes();
        Task<DepreciationTypeView> UpdateDepreciationType(DepreciationTypeView NewType);
        Task DeleteDepreciationType(byte Id);

        Task<IEnumerable<AssetDepreciationReportView>> GetDepreciationReport();

        /// <summary>
        /// CalculateDepreciation takes no arguments and returns no result, so callers read the
        /// outcome through GetDepreciationReport.
        /// </summary>
        Task CalculateDepreciation();
    }

    public interface IBankService
    {
        Task<IEnumerable<BankDto>> GetBanks();

        Task<BankDto> GetBank(int id);

        Task<BankDto> AddBank(BankDto bank);

        Task<BankDto> UpdateBank(BankDto bank);

        Task<bool> DeleteBank(int id);

        /// <summary>
        /// A transfer returns a VoucherHeader rather than a bank DTO.
        /// </summary>
        Task<VoucherHeader> TransferFunds(TransferFundsView transferFundsView);
    }

    public interface IChartOfAccountsService
    {
        /// <summary>
        /// The chart is offered in several shapes: account groups filtered by search text, flat
        /// AccountChartDto lists, and AccountsTree nodes. GetLeaves and GetAccountLeavesByCompany
        /// return only leaf accounts.
        /// </summary>
        Task<IEnumerable<AccountGroups>> GetAccountsHierarchy(string searchText);
        Task<IEnumerable<AccountChartDto>> GetChartOfAccounts();
        Task<IEnumerable<AccountChartDto>> GetAccountsForSetup();
        Task<IEnumerable<AccountsTree>> GetChartOfAccountsV3();
        Task<AccountChartDto> GetChartOfAccount(int id);

        Task<AccountChartDto> AddAccount(AccountChartDto accountChartDto);

        Task<AccountChartDto> UpdateAccount(AccountChartDto accountChartDto);
        /// <summary>
        /// Moving an account under a new parent returns the updated tree node, and
        /// ChangeTemplateAccountParent does the same for template accounts.
        /// </summary>
        Task<AccountsTree> ChangeAccountParent(int AccountId, int NewParentId);
        Task<bool> CheckAccountInUse(int AccountId);
        /// <summary>
        /// DeleteAccount returns a string, and CheckAccountInUse can be called first to test
        /// whether the account is in use.
        /// </summary>
        Task<string> DeleteAccount(int id);
        Task<IEnumerable<AccountChartDto>> GetLeaves(string SearchString);
        Task<IEnumerable<AccountChartDto>> GetAccountLeavesByCompany(byte CompanyId);
        Task<IEnumerable<ReceivablePayableDto>> GetAccountsByType(byte AccountTypeId);

        Task<IEnumerable<ChartTemplateType>> GetChartTemplateTypes();
        Task<IEnumerable<AccountChartTemplateVm>> GetChartTemplate(byte accountTemplateId);

        Task<IEnumerable<AccountChartTemplateVm>> GetChartTemplateLeaves(byte accountTemplateId);

        /// <summary>
        /// Building a chart takes both a template id and the target company id, and the result
        /// comes back as a string.
        /// </summary>
        Task<string> CreateChartFromTemplate(byte accountTemplateId, byte CompanyId);

        Task<ChartTemplateType> UpdateChartTemplate(ChartTemplateType Template);

        Task DeleteChartTemplate(int id);

        Task<AccountChartTemplateVm> NewTemplateAccount(AccountChartTemplateVm NewAccount);


        Task<AccountChartTemplateVm> EditTemplateAccount(AccountChartTemplateVm Account);

        /// <summary>
        /// Importing from Excel returns the parsed template rows as a list.
        /// </summary>
        Task<List<AccountChartTemplateExcel>> ChartTemplateFromExcel(TemplateFromExcelDto Template);

        Task DeleteTemplateAccount(int Id);

        Task<AccountChartTemplateVm> ChangeTemplateAccountParent(int AccountId, int NewParentId);
    }

    public interface ICurrencyService
    {
        /// <summary>
        /// GetCurrencies returns an ObservableCollection, which raises change notifications when
        /// items are added or removed.
        /// </summary>
        Task<System.Collections.ObjectModel.ObservableCollection<Currencies>> GetCurrencies();
        Task<List<MasterCurrency>> GetMasterCurrencies();
        Task<IEnumerable<CurrencyMasterView>> GetAllMasterCurrencies();
        /// <summary>
        /// CompanyId is nullable, so callers may pass null.
        /// </summary>
        Task<IEnumerable<Currencies>> GetAllCurrencies(byte? CompanyId);

        Task<Currencies> GetCurrency(int id);

        Task<Currencies> AddCurrency(Currencies currencies);
        /// <summary>
        /// AddCurrencyWOCompany is a second add method that takes the same Currencies argument as
        /// AddCurrency.
        /// </summary>
        Task<Currencies> AddCurrencyWOCompany(Currencies currencies);
        Task<bool> CurrencyHasTransactions(byte Id);

        Task<Currencies> UpdateCurrency(Currencies currencies);

        Task<bool> DeleteCurrency(int id);
    }

    public interface ICustomerService
    {
        Task<IEnumerable<CustomerDto>> GetCustomers();
        /// <summary>
        /// The paged variant takes PaginationParams and wraps results in a PagedList, while
        /// GetCustomers returns a plain sequence.
        /// </summary>
        Task<PagedList<CustomerDto>> GetCustomersPaged(PaginationParams paginationParams);

        Task<CustomerDto> GetCustomer(int id);

        Task<CustomerAddResponse> AddCustomer(CustomerDto customer);

        Task<CustomerDto> UpdateCustomer(CustomerDto customer);

        Task<CustomerActionResponseView> DeleteCustomer(int id);

        Task<CustomerDto> GetOrSetPOSCustomer();
    }

    public interface IEmployeeService
    {
        Task<EmployeeViewModel> GetEmployee(int id);
        Task<IEnumerable<EmployeeViewModel>> GetEmployees(byte companyId, byte partnertype);
        /// <summary>
        /// Employees are filtered by a byte partnertype, together with a company id in the unpaged
        /// variant or PaginationParams in the paged one.
        /// </summary>
        Task<PagedList<EmployeeViewModel>> GetEmployeesPagedList(byte partnertype, PaginationParams paginationParams);


        Task<EmployeeViewModel> AddEmployee(EmployeeViewModel employee);

        Task<EmployeeViewModel> UpdateEmolpyee(EmployeeViewModel employee);

        Task DeleteEmployee(int id);

        /// <summary>
        /// DeleteEmployeeV2 reports the outcome as a bool, while DeleteEmployee returns nothing.
        /// </summary>
        Task<bool> DeleteEmployeeV2(int id);


        Task<IEnumerable<EmployeeDepartmentView>> GetApplicationUsers();
        Task<PartnerDepartmentDto> AddEmployeeDepartment(PartnerDepartmentDto employeeDepartment);
        Task<IEnumerable<PartnerDepartmentDto>> GetEmployeeDepartmentList();
        Task<PartnerDepartmentDto> UpdateEmployeeDepartment(int id, PartnerDepartmentDto partnerDepartment);
        /// <summary>
        /// Both ids are nullable, so a department can be requested by partner, by department or by
        /// both.
        /// </summary>
        Task<PartnerDepartmentDto> GetDepartment(int? PartnerId, int? DepartmentId);


        Task<bool> EmailExists(string Email);
    }


    public interface IExpenseProductService
    {
        Task<IEnumerable<ExpenseProduct>> GetExpenses();

        Task<ExpenseProduct> GetExpense(int id);

        Task<ExpenseProduct> AddExpense(ExpenseProduct expenseProduct);

        Task<ExpenseProduct> UpdateExpense(ExpenseProduct expenseProduct);

        Task<ExpenseProduct> UpdateLogo(int ExpenseId, string imagePath);

        Task DeleteExpense(int id);
    }

    public interface IFinancialMonthsService
    {
        Task<IEnumerable<FinancialMonthsView>> Get();
    }

    public interface IFinancialYearsService
    {
        Task<IEnumerable<FinancialYearsView>> Get();
        Task<FinancialYearsView> GetById(int Id);

        /// <summary>
        /// The two Add overloads differ only in the extra nullable byte id.
        /// </summary>
        Task<FinancialYearsView> Add(FinancialYearsView FinancialYears, byte? Id);
        Task<FinancialYearsView> Add(FinancialYearsView FinancialYears);
        Task<FinancialMonthsView> CloseMonth(int MonthId);

        Task<FinancialYearsView> CloseYear(int MonthId);
        Task<bool> Delete(int Id);

        Task<IEnumerable<FinancialYearsView>> GetYearsByCompany(int CompanyId);
        /// <summary>
        /// Takes a date and returns the matching FinancialMonthsView.
        /// </summary>
        Task<FinancialMonthsView> CheckAccountingMonth(DateTime date);
    }

    /// <summary>
    /// Without an access modifier this interface is internal, so it is visible only inside this
    /// assembly.
    /// </summary>
    interface ILedgerService
    {

        Task<IEnumerable<LedgerItemVm>> GetLedgers(int accountId, ViewModels.Accounting.Reports.ReportParams reportParameters);
        /// <summary>
        /// IsPrint is optional and defaults to false. The result is typed as object, so callers
        /// must cast it.
        /// </summary>
        Task<object> GetLedgersPrint(int accountId, ViewModels.Accounting.Reports.ReportParams reportParameters, bool? IsPrint = false);

    }
}
