/*
 * Lets the user assign a ledger account to each account setup type, in one of four modes set by
 * the IsAssets, IsServices and IsPayroll parameters, with product categories as the default.
 * OnParametersSetAsync loads the stored setups, the setup types and the chart of accounts, then
 * sets ren so BuildRenderTree can draw one label and searchable combo box for each type the mode
 * shows. Each combo box lists only charts of that type's account type and writes the chosen id
 * into a view object held in the mode's list. Save, SaveV2, SavePayroll or Saveservice then send
 * that list to its service and empty it once the calls succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;

namespace EldeLin.Blazor.Shared.Pages;

/// <summary>
/// The component renders inside AccountsLayout.
/// </summary>
[Layout(typeof(AccountsLayout))]
public class ProductAccountSetupsComp : ComponentBase
{
    /// <summary>
    /// Each branch below uses its own constant sequence numbers, so Blazor's diff can tell apart
    /// the frames of the payroll, services and product branches; sharing numbers between branches
    /// would make the diff match unrelated frames.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // ren stays false until OnParametersSetAsync has loaded everything, so a render that runs
        // during its awaits emits only the style block.
        if (ren)
        {
            __builder.OpenElement(0, "div");
            // A null list makes the lifted comparison false, so a null or empty type list gives an
            // empty div.
            if (accountSetupTypeDtos?.Count > 0)
            {
                var count = 0;
                foreach (var type in accountSetupTypeDtos)
                {
                    // && binds before ||, so this is four alternatives: with no mode flag set,
                    // types marked ShowAccount are shown, and each set flag shows the types marked
                    // for it. Example: with IsAssets true, a type with ShowInAssets true passes
                    // through the second clause even though the first is false.
                    if (IsAssets is false && type.ShowAccount is true && IsServices is false && IsPayroll is false ||
                        IsAssets is true && type.ShowInAssets is true ||
                        IsServices is true && type.ShowInServices is true ||
                        IsPayroll is true && type.ShowInPayRoll is true)
                    {
                        // The field is overwritten with a new filtered list for every type, so the
                        // full chart must come from accountChartsTemp; filtering accountChartsDto
                        // itself would shrink it type after type. Example: charts of account types
                        // 1, 1 and 2 give a type with AccountType 2 a one-item list.
                        accountChartsDto = accountChartsTemp.Where(x => x.AccountTypeId == type.AccountType).ToList();
                        // Payroll wins only when both the flag and the type's payroll mark are
                        // set; otherwise IsServices picks the services branch, and everything
                        // else, asset mode included, takes the product branch.
                        if (IsPayroll && type.ShowInPayRoll)
                        {
                            // The stored entry for this type is reused, or a new one is built with
                            // the component's AccountId. The lambdas below capture this
                            // per-iteration local, so each combo box edits only its own entry.
                            var payrollAccountSetup =
                                PayrollAccountSetupViews?
                                    .FirstOrDefault(x => x.AccountSetupTypeId == type.Id) ??
                                new PayrollAccountSetupView(AccountId, type.Id);

                            // Both arms choose the label the same way: AccountSetupName2 when the
                            // UI is right-to-left, AccountSetupName otherwise.
                            if (CurrentLangISDefault)
                            {
                                if (_languageHelper.IsRTL is true)
                                {
                                    __builder.OpenElement(1, "div");
                                    __builder.AddContent(2, type.AccountSetupName2);
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(3, "div");
                                    __builder.AddContent(4, type.AccountSetupName);
                                    __builder.CloseElement();
                                }
                            }
                            else
                            {
                                if (_languageHelper.IsRTL is true)
                                {
                                    __builder.OpenElement(5, "div");
                                    __builder.AddContent(6, type.AccountSetupName2);
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(7, "div");
                                    __builder.AddContent(8, type.AccountSetupName);
                                    __builder.CloseElement();
                                }
                            }

                            // Value, ValueChanged and ValueExpression together form the two-way
                            // binding to the entry's AccountId. Enabled follows HasEditPerm, so
                            // without edit permission the account is shown but cannot be changed.
                            __builder.OpenComponent<SfComboBox<int?, AccountChartDto>>(9);
                            __builder.AddAttribute(10, "DataSource", accountChartsDto);
                            __builder.AddAttribute(11, "Autofill", true);
                            __builder.AddAttribute(12, "Placeholder", LangCode.Equals("ar") ? "Search Accounts By Code/name" : "البحث بالأسم/الرمز");
                            __builder.AddAttribute(13, "AllowFiltering", true);
                            __builder.AddAttribute(14, "EnableVirtualization", true);
                            __builder.AddAttribute(15, "Enabled", HasEditPerm);
                            __builder.AddAttribute(16, "Value", payrollAccountSetup.AccountId);
                            __builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => payrollAccountSetup.AccountId = value));
                            __builder.AddAttribute(18, "ValueExpression", (Expression<Func<int?>>)(() => payrollAccountSetup.AccountId));
                            // The dropdown text comes from the chart property whose name is held
                            // in CodeNName, and the bound value comes from Id.
                            __builder.AddAttribute(19, "ChildContent", (RenderFragment)(fieldsBuilder =>
                            {
                                fieldsBuilder.OpenComponent<ComboBoxFieldSettings>(20);
                                fieldsBuilder.AddAttribute(21, "Text", CodeNName);
                                fieldsBuilder.AddAttribute(22, "Value", "Id");
                                fieldsBuilder.CloseComponent();
                            }));
                            __builder.CloseComponent();

                            count++;
                            // A new payroll entry is appended only when the list holds no entry
                            // for this setup type yet, so stored entries are never added twice.
                            // If the list is null, the lifted check is not false and nothing is
                            // added.
                            if (PayrollAccountSetupViews?.Any(x => x.AccountSetupTypeId == type.Id) is false)
                            {
                                PayrollAccountSetupViews?.Add(payrollAccountSetup);
                            }
                        }
                        else if (IsServices)
                        {
                            // Works as in the payroll branch, but new entries also carry the
                            // ServiceTypeId parameter.
                            var servicesAccountsSetup =
                                ServicesAccountsSetupViews?
                                    .FirstOrDefault(x => x.AccountSetupTypeId == type.Id) ??
                                new ServicesAccountsSetupView(AccountId, ServiceTypeId, type.Id);

                            if (CurrentLangISDefault)
                            {
                                if (_languageHelper.IsRTL is true)
                                {
                                    __builder.OpenElement(23, "div");
                                    __builder.AddContent(24, type.AccountSetupName2);
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(25, "div");
                                    __builder.AddContent(26, type.AccountSetupName);
                                    __builder.CloseElement();
                                }
                            }
                            else
                            {
                                if (_languageHelper.IsRTL is true)
                                {
                                    __builder.OpenElement(27, "div");
                                    __builder.AddContent(28, type.AccountSetupName2);
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(29, "div");
                                    __builder.AddContent(30, type.AccountSetupName);
                                    __builder.CloseElement();
                                }
                            }

                            __builder.OpenComponent<SfComboBox<int?, AccountChartDto>>(31);
                            __builder.AddAttribute(32, "DataSource", accountChartsDto);
                            __builder.AddAttribute(33, "Autofill", true);
                            __builder.AddAttribute(34, "Placeholder", LangCode.Equals("ar") ? "Search Accounts By Code/name" : "البحث بالأسم/الرمز");
                            __builder.AddAttribute(35, "AllowFiltering", true);
                            __builder.AddAttribute(36, "EnableVirtualization", true);
                            __builder.AddAttribute(37, "Enabled", HasEditPerm);
                            __builder.AddAttribute(38, "Value", servicesAccountsSetup.AccountId);
                            __builder.AddAttribute(39, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => servicesAccountsSetup.AccountId = value));
                            __builder.AddAttribute(40, "ValueExpression", (Expression<Func<int?>>)(() => servicesAccountsSetup.AccountId));
                            __builder.AddAttribute(41, "ChildContent", (RenderFragment)(fieldsBuilder =>
                            {
                                fieldsBuilder.OpenComponent<ComboBoxFieldSettings>(42);
                                fieldsBuilder.AddAttribute(43, "Text", CodeNName);
                                fieldsBuilder.AddAttribute(44, "Value", "Id");
                                fieldsBuilder.CloseComponent();
                            }));
                            __builder.CloseComponent();

                            count++;
                            // A new services entry is stored under the same rule as a new payroll
                            // entry.
                            if (ServicesAccountsSetupViews?.Any(x => x.AccountSetupTypeId == type.Id) is false)
                            {
                                ServicesAccountsSetupViews?.Add(servicesAccountsSetup);
                            }
                        }
                        else
                        {
                            // Unlike the other branches, a missing entry is appended before the
                            // combo box is drawn, so every shown type has an entry even if nothing
                            // is picked; its AccountId stays as the component's AccountId. With a
                            // null list nothing is stored, and the next render builds a fresh
                            // entry.
                            var accountsetup = productAccountSetupViews?.FirstOrDefault(x => x.AccountSetupTypeId == type.Id);

                            if (accountsetup == null)
                            {
                                accountsetup = new ProductAccountSetupView(type.Id, CategoryId, AccountId);
                                productAccountSetupViews?.Add(accountsetup);
                            }

                            if (CurrentLangISDefault)
                            {
                                if (_languageHelper.IsRTL is true)
                                {
                                    __builder.OpenElement(45, "div");
                                    __builder.AddContent(46, type.AccountSetupName2);
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(47, "div");
                                    __builder.AddContent(48, type.AccountSetupName);
                                    __builder.CloseElement();
                                }
                            }
                            else
                            {
                                if (_languageHelper.IsRTL is true)
                                {
                                    __builder.OpenElement(49, "div");
                                    __builder.AddContent(50, type.AccountSetupName2);
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(51, "div");
                                    __builder.AddContent(52, type.AccountSetupName);
                                    __builder.CloseElement();
                                }
                            }

                            __builder.OpenComponent<SfComboBox<int?, AccountChartDto>>(53);
                            __builder.AddAttribute(54, "DataSource", accountChartsDto);
                            __builder.AddAttribute(55, "Autofill", true);
                            __builder.AddAttribute(56, "Placeholder", LangCode.Equals("ar") ? "Search Accounts By Code/name" : "البحث بالأسم/الرمز");
                            __builder.AddAttribute(57, "AllowFiltering", true);
                            __builder.AddAttribute(58, "EnableVirtualization", true);
                            __builder.AddAttribute(59, "Enabled", HasEditPerm);
                            __builder.AddAttribute(60, "Value", accountsetup.AccountId);
                            __builder.AddAttribute(61, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => accountsetup.AccountId = value));
                            __builder.AddAttribute(62, "ValueExpression", (Expression<Func<int?>>)(() => accountsetup.AccountId));
                            __builder.AddAttribute(63, "ChildContent", (RenderFragment)(fieldsBuilder =>
                            {
                                fieldsBuilder.OpenComponent<ComboBoxFieldSettings>(64);
                                fieldsBuilder.AddAttribute(65, "Text", CodeNName);
                                fieldsBuilder.AddAttribute(66, "Value", "Id");
                                fieldsBuilder.CloseComponent();
                            }));
                            __builder.CloseComponent();

                            count++;
                        }
                    }
                }
            }
            __builder.CloseElement();
        }
        // This style block is emitted on every render, outside the guarded div, and as an unscoped
        // style element it sets the size of every label element on the page.
        __builder.AddMarkupContent(67, "<style>\n    label {\n        font-size: 13px !important;\n    }\n</style>");
    }

    /// <summary>
    /// Stored product setups for CategoryId, matched to types by AccountSetupTypeId; the product
    /// branch appends to this list, and Save and SaveV2 send it.
    /// </summary>
    public List<ProductAccountSetupView> productAccountSetupViews { get; set; }
    /// <summary>
    /// Starts empty, so rendering and SavePayroll work before a load; OnParametersSetAsync replaces
    /// it in payroll mode.
    /// </summary>
    public List<PayrollAccountSetupView> PayrollAccountSetupViews { get; set; } = new List<PayrollAccountSetupView>();
    /// <summary>
    /// Starts empty and is replaced by OnParametersSetAsync in services mode only.
    /// </summary>
    public List<ServicesAccountsSetupView> ServicesAccountsSetupViews { get; set; } = new List<ServicesAccountsSetupView>();
    public ProductAccountSetupView productAccount { get; set; }
    public List<AccountSetupTypeDto> accountSetupTypeDtos { get; set; } = new List<AccountSetupTypeDto>();
    /// <summary>
    /// Working list that render reassigns for each shown type; it holds the full chart only between
    /// loading and the first filtered render.
    /// </summary>
    public List<AccountChartDto> accountChartsDto { get; set; }
    /// <summary>
    /// Unfiltered copy of the chart, taken after loading; each render filters from it.
    /// </summary>
    public List<AccountChartDto> accountChartsTemp { get; set; } = new List<AccountChartDto>();
    public IEnumerable<ReceivablePayableDto> acc { get; set; }
    [Inject] public IProductAccountSetupService ProductAccountSetupService { get; set; }
    [Inject] public IChartOfAccountsService ChartService { get; set; }
    /// <summary>
    /// This injected view object serves as the data access for payroll entries through its Get, Add
    /// and Update methods.
    /// </summary>
    [Inject] public PayrollAccountSetupView _payrollAccountSetup { get; set; }
    /// <summary>
    /// This injected view object serves as the data access for services entries through its
    /// GetListByTypeAndComp, Add and Update methods.
    /// </summary>
    [Inject] public ServicesAccountsSetupView _serviceAccountService { get; set; }
    [Inject] SharedAuthService SharedAuthService { get; set; }
    [Inject] private LanguageHelper _languageHelper { get; set; }
    [Inject] private IToastService _ToastService { get; set; }
    [Parameter] public int CategoryId { get; set; }
    [Parameter] public bool IsAssets { get; set; }
    [Parameter] public bool IsServices { get; set; }
    [Parameter] public bool IsPayroll { get; set; }
    [Parameter] public int ServiceTypeId { get; set; }
    [Parameter] public bool HasEditPerm { get; set; } = true;
    /// <summary>
    /// Seeds AccountId on every new entry built during render.
    /// </summary>
    public int? AccountId { get; set; }
    public byte? AccountType { get; set; }
    public byte? AccountSetupTypeId { get; set; }
    public bool save { get; set; }
    [CascadingParameter]
    public string LangCode { get; set; } = string.Empty;
    public string AccountName { get; set; } = string.Empty;
    /// <summary>
    /// Name of the chart property shown as combo box text; set by ChangeAccWithLang.
    /// </summary>
    public string CodeNName { get; set; } = string.Empty;
    /// <summary>
    /// True when the active company's language equals the helper's language; computed in
    /// OnParametersSetAsync.
    /// </summary>
    public bool CurrentLangISDefault { get; set; } = false;
    public bool ren { get; set; }
    /// <summary>
    /// Reloads on every parameter set, so unsaved picks are replaced by stored data. Payroll is
    /// checked first, so if both IsPayroll and IsServices are set, only the payroll list is loaded.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {

        productAccountSetupViews = (await ProductAccountSetupService.GetCategoriesAcc(CategoryId)).ToList();
        accountSetupTypeDtos = (await ProductAccountSetupService.GetAllAccountSetupTypes()).ToList();
        accountChartsDto = (await ChartService.GetAccountsForSetup()).ToList();
        if (IsPayroll)
        {
            PayrollAccountSetupViews = (await _payrollAccountSetup.Get()).ToList();
        }
        else if (IsServices)
        {
            var serviceAccountsSetups = (await _serviceAccountService.GetListByTypeAndComp(ServiceTypeId));
            ServicesAccountsSetupViews = serviceAccountsSetups.ToList();
        }

        // Only the company code is lower-cased; the helper's code is compared as it is. Example: a
        // company code "AR" and a helper code "ar" give true.
        CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;

        // This must follow the line above, because the field name it picks depends on
        // CurrentLangISDefault.
        ChangeAccWithLang();

        // The copy is taken before ren is set, so the first full render filters from the complete
        // chart.
        accountChartsTemp = accountChartsDto.ToList();
        ren = true;
    }

    /// <summary>
    /// Sends the whole product list in one call, marking each entry as an asset first when in asset
    /// mode.
    /// </summary>
    public async Task SaveV2()
    {
        try
        {
            // A null list is checked as an empty one, which always passes.
            ValidateAssetCategoryAccount(productAccountSetupViews ?? new List<ProductAccountSetupView>());
            if (IsAssets && productAccountSetupViews != null)
            {
                productAccountSetupViews.ForEach(s => s.IsAsset = true);
            }
        }
        catch (Exception e)
        {
            throw;
        }

        // A false result throws, so the list is kept and the caller still holds the unsaved
        // entries.
        bool result = await ProductAccountSetupService.SaveCategoryAcc(productAccountSetupViews);

        if (result is false)
        {
            Console.WriteLine("ياربي تعبت");
            throw new Exception(
                LangCode.Equals("ar")
                    ? "Failed to save category account"
                    : "فشل حفظ الحسابات");
        }

        // Emptying in place means a later render finds no entries and builds new unsaved ones for
        // each shown type.
        productAccountSetupViews.RemoveRange(0, productAccountSetupViews.Count);
    }
    /// <summary>
    /// Saves product entries one at a time: entries without an Id are added as copies, and stored
    /// ones are updated in place.
    /// </summary>
    public async Task Save()
    {
        try
        {
            ValidateAssetCategoryAccount(productAccountSetupViews ?? new List<ProductAccountSetupView>());
        }
        catch (Exception e)
        {
            throw;
        }

        // The awaits run one after another, so if one call throws, later entries are not sent and
        // the list is not emptied.
        foreach (var item in productAccountSetupViews)
        {
            // The lookup always finds at least the current item, since it matches its own type. It
            // returns an earlier entry only when two entries share a type.
            var accountsetup = productAccountSetupViews?.FirstOrDefault(a => a.AccountSetupTypeId == item.AccountSetupTypeId) ?? new ProductAccountSetupView();
            // An Id of 0 marks an entry that has not been stored yet. Example: {Id 0, type 3,
            // account 10} is added, while {Id 7, type 4, account 12} updates record 7.
            if (accountsetup.Id == 0)
            {
                var saccount = new ProductAccountSetupView()
                {
                    AccountId = item.AccountId,
                    CategoryId = item.CategoryId,
                    AccountSetupTypeId = item.AccountSetupTypeId
                };

                await ProductAccountSetupService.AddAccountSetup(saccount);
            }
            else
            {
                // When the lookup returned the item itself, these assignments change nothing; they
                // matter only for an earlier entry of the same type, which then takes this item's
                // account.
                accountsetup.AccountId = item.AccountId;
                accountsetup.AccountSetupTypeId = item.AccountSetupTypeId;

                await ProductAccountSetupService.UpdateCategoryAccountsetup(accountsetup.Id, accountsetup);
            }

        }
        productAccountSetupViews.RemoveRange(0, productAccountSetupViews.Count);
    }

    /// <summary>
    /// Passes when every entry has an account or when none has one, and throws on a partial choice.
    /// Example: accounts [5, null, 8] throw; [null, null] and an empty list pass.
    /// </summary>
    public void ValidateAssetCategoryAccount(List<ProductAccountSetupView> ProductAccountSetupView)
    {
        var anyAccontsEmpties =
            ProductAccountSetupView.Any(x =>x.AccountId == null);
        if (anyAccontsEmpties is true)
        {
            var allAccontsEmpties =
                ProductAccountSetupView.All(x => x.AccountId == null);
            if (allAccontsEmpties is false)
                throw new Exception(
                    LangCode.Equals("ar")
                        ? "Failed to save category account, please make sure you choose all accounts"
                        : "فشل حفظ الحسابات، يرجى إدخال جميع الحسابات");
        }
    }


    /// <summary>
    /// Same add-or-update loop as Save, for payroll entries, with no validation first. New records
    /// carry the item's CompanyId.
    /// </summary>
    public async Task SavePayroll()
    {
        foreach (var item in PayrollAccountSetupViews)
        {
            var payrollAccount = (PayrollAccountSetupViews?.FirstOrDefault(a => a.AccountSetupTypeId == item.AccountSetupTypeId) ?? new PayrollAccountSetupView());
            if (payrollAccount.Id == 0)
            {
                // The record sent is a fresh copy, so the item in the list is not the object
                // passed to Add.
                payrollAccount = new PayrollAccountSetupView()
                {
                    AccountId = item.AccountId,
                    AccountSetupTypeId = item.AccountSetupTypeId,
                    CompanyId = item.CompanyId
                };

                 await _payrollAccountSetup.Add(payrollAccount);
            }
            else
            {
                payrollAccount.AccountId = item.AccountId;
                payrollAccount.AccountSetupTypeId = item.AccountSetupTypeId;

                await _payrollAccountSetup.Update(payrollAccount);
            }

        }
        // The list is emptied only after every Add or Update has completed.
        PayrollAccountSetupViews.RemoveRange(0, PayrollAccountSetupViews.Count);
    }
    /// <summary>
    /// Same add-or-update loop as SavePayroll, for services entries.
    /// </summary>
    public async Task Saveservice()
    {
        foreach (var item in ServicesAccountsSetupViews)
        {
            var serviceaccount = (ServicesAccountsSetupViews?.FirstOrDefault(a => a.AccountSetupTypeId == item.AccountSetupTypeId) ?? new ServicesAccountsSetupView());
            if (serviceaccount.Id == 0)
            {
                // ServiceTypeId comes from the component parameter, not from the item.
                serviceaccount = new ServicesAccountsSetupView()
                {
                    AccountId = item.AccountId,
                    AccountSetupTypeId = item.AccountSetupTypeId,
                    CompanyId = item.CompanyId,
                    ServiceTypeId = ServiceTypeId
                };

                await _serviceAccountService.Add(serviceaccount);
            }
            else
            {
                serviceaccount.AccountId = item.AccountId;
                serviceaccount.AccountSetupTypeId = item.AccountSetupTypeId;

                await _serviceAccountService.Update(serviceaccount);
            }

        }
        // The list is emptied only after every call has completed.
        ServicesAccountsSetupViews.RemoveRange(0, ServicesAccountsSetupViews.Count);
    }

    /// <summary>
    /// Picks which chart text property the combo boxes display, based on whether the company
    /// language is the current one.
    /// </summary>
    public void ChangeAccWithLang()
    {
        if (CurrentLangISDefault)
        {
            CodeNName = "CodeAndName";
        }
        else
        {
            CodeNName = "CodeAndName2";
        }
    }
}
