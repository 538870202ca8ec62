/*
 * Builds the dependency injection setup for the shared Blazor code in one extension method that a
 * host calls on its service collection. It first registers the Syncfusion license, then adds
 * third-party UI, local storage, printing and HTTP interception packages, then authorization.
 * After that comes a long run of application services and view models, most added with
 * TryAddScoped so an earlier registration of the same type is kept. It ends with a logging
 * pipeline of singletons. Two HTTP clients take their base address from the ApplicationSettings
 * passed in, and the same collection is returned for chaining.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.AuthProvider;
using Blazored.Toast;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Components;
using Microsoft.AspNetCore.Components.Forms;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.Extensions.Logging;
using EldeLin.Blazor.Shared.Logging;
using ISO3166;
using Syncfusion.Blazor;
using Toolbelt.Blazor.Extensions.DependencyInjection;
using Neodynamic.Blazor;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Spinner;
using Ljbc1994.Blazor.IntersectionObserver;
using ApexCharts;
using Syncfusion.Licensing;
using EldeLin.Blazor.Shared.Services.InventoryServices.Transaction;
using EldeLin.Blazor.Shared.Services.InventoryServices.Reports;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Services.CRMServices;
using EldeLin.Blazor.Shared.Services.ECommerce;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.Services.Contracts;

namespace EldeLin.Blazor.Shared
{
    /// <summary>
    /// Static so that RegisterServices can be an extension method on IServiceCollection; the class
    /// itself holds no state.
    /// </summary>
    public static class Startup
    {
        /// <summary>
        /// applicationSettings is read only inside the HTTP client configuration lambdas, so
        /// nothing checks it here. A null settings object or a missing or malformed BaseAddress
        /// shows up as an exception only when a client under either name is first created, not when
        /// this method runs.
        /// </summary>
        public static IServiceCollection RegisterServices(this IServiceCollection services, ApplicationSettings applicationSettings)
        {
            //syncfusion
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            //helper
            services.TryAddScoped<HttpClientHelper>();
            //toast
            services.AddBlazoredToast();
            //local storage: the sign-in token, the chosen company and location
            services.AddBlazoredLocalStorage();

            //jsprintmanager
            services.AddJSPrintManager();

            //syncfusion
            services.AddSyncfusionBlazor();

            //Http Interceptor
            services.AddHttpClientInterceptor();

            //authentication
            services.AddAuthorizationCore();
            // AddOptions registers the IOptions infrastructure with TryAdd calls, so a host that
            // has already called it is unaffected.
            services.AddOptions();
            // AddScoped, unlike the TryAddScoped calls around it, always appends a descriptor. A
            // single injection resolves the last descriptor for a type, so AuthStateProvider wins
            // over any AuthenticationStateProvider the host registered earlier, and the
            // authorization components read the current user from it.
            services.AddScoped<AuthenticationStateProvider, AuthStateProvider>();
            // From here on, TryAddScoped registers a type only if no descriptor for that service
            // type exists yet. A host that registers one of these types before calling
            // RegisterServices keeps its own implementation.
            services.TryAddScoped<SharedAuthService>();
            services.TryAddScoped<UserService>();
            services.TryAddScoped<ConfirmationService>();
            services.TryAddScoped<LoadingService>();
            services.TryAddScoped<RoleService>();
            services.TryAddScoped<PermissionService>();
            services.TryAddScoped<ModuleService>();
            services.TryAddScoped<ScreenService>();
            services.TryAddScoped<RefreshTokenService>();
            // Keyed on IAuthService, so only code that injects the interface gets AuthService;
            // injecting AuthService by its class name would not resolve from this registration.
            services.TryAddScoped<IAuthService, AuthService>();

            // POS                                                                    
            services.TryAddScoped<ConcilReportService>();
            services.TryAddScoped<PosConcileService>();

            //login
            services.TryAddScoped<LoginService>();
            services.TryAddScoped<NotificatoinService>();
            services.TryAddScoped<DbBackUpService>();
            services.TryAddScoped<TaxDeclarationService>();
            


            services.TryAddScoped<DocumentTypeService>();
           


            //accounting
            services.TryAddScoped<DebtAgeService>();

            // Additional cost (transaction)
            services.TryAddScoped<AdditionalCostHeaderService>();

            services.TryAddScoped<InventoryStatusesService>();
            

            // With interface-keyed registrations like these, the concrete class is not itself
            // resolvable. An implementation can be swapped by registering the interface before
            // this method runs, because TryAddScoped then skips it.
            services.TryAddScoped<ICompanyService, CompanyService>();
            services.TryAddScoped<ILocationsService, LocationsService>();
            services.TryAddScoped<IDepartmentService, DepartmentService>();

            // Singleton, so one localizer instance serves every scope for the whole app lifetime
            // and must not keep per-user state. Syncfusion components resolve
            // ISyncfusionStringLocalizer to get their UI text.
            services.AddSingleton(typeof(ISyncfusionStringLocalizer), typeof(SyncfusionLocalizer));

            services.TryAddScoped<ISocialAccountsService, SocialAccountsService>();
            // AddHttpClient registers AccountTypesService as a transient typed client. Each
            // instance gets an HttpClient configured under the name "Quavoto.API", and that base
            // address applies only to clients created under that name.
            services.AddHttpClient<IAccountTypesService, AccountTypesService>
                ("Quavoto.API", client => client.BaseAddress = new Uri(applicationSettings.BaseAddress));

            // The interface-to-class pairs below follow the same rule: consumers inject the
            // interface, and whichever registration of that interface came first is the one kept.
            services.TryAddScoped<IChartOfAccountsService, ChartOfAccountsService>();
            services.TryAddScoped<ICurrencyService, CurrencyService>();
            services.TryAddScoped<IPriceGroupService, PriceGroupService>();
            services.TryAddScoped<IPriceListService, PriceListService>();
            services.TryAddScoped<IAdditionalCostService, AdditionalCostService>();
            services.TryAddScoped<IPurchaseOrderService, PurchaseOrderService>();
            services.TryAddScoped<IPricingEntryService, PricingEntryService>();
            services.TryAddScoped<IAssetsDocumentsService, AssetsDocumentsService>();
            services.TryAddScoped<IAssetsGrnService, AssetsGrnService>();
            services.TryAddScoped<IBarcodeSetupService, BarcodeSetupService>();
            services.TryAddScoped<IDictionaryService, DictionaryService>();
            services.TryAddScoped<IReportsSignatureService, ReportsSignatureService>();
            services.TryAddScoped<ILocationService, LocationService>();
            services.TryAddScoped<ICustomRouteService, CustomRouteService>();
            services.TryAddScoped<IUnitsOfMeasureService, UnitsOfMeasureService>();
            services.TryAddScoped<IGrnService, GrnService>();
            services.TryAddScoped<IBankService, BankService>();
            services.TryAddScoped<ICustomerService, CustomerService>();
            services.TryAddScoped<IEmployeeService, EmployeeService>();
            services.TryAddScoped<ICategoriesService, CategoriesService>();
            services.TryAddScoped<ISupplierService, SupplierService>();
            services.TryAddScoped<ReportTemplateService>();
            services.TryAddScoped<TemplateAccountService>();
            services.TryAddScoped<IBankAccService, BankAccService>();
            services.TryAddScoped<ITaxesService, TaxesService>();
            services.TryAddScoped<ITaxTypesService, TaxTypesService>();
            services.TryAddScoped<ITaxScopesService, TaxScopesService>();
            services.TryAddScoped<ISocialTypesService, SocialTypesService>();
            services.TryAddScoped<IProductAttributesService, ProductAttributesService>();
            services.TryAddScoped<ITagsService, TagsService>();
            services.TryAddScoped<IPolicySetupService, PolicySetupService>();
            services.TryAddScoped<IMastersService, MastersService>();
            services.TryAddScoped<IFinancialYearsService, FinancialYearsService>();
            services.TryAddScoped<IProductsService, ProductsService>();
            services.TryAddScoped<IProductOperationsService, ProductOperationsService>();
            services.TryAddScoped<IPricingService, PricingService>();
            services.TryAddScoped<ILanguageService, LanguageService>();
            services.TryAddScoped<IUserLocationAccessService, UserLocationAccessService>();            
            services.TryAddScoped<ICountryService, CountryService>();

            //accounting
            services.TryAddScoped<ILedgerService, LedgerService>();
            services.TryAddScoped<IAssetCategoryService, AssetCategoryService>();
            services.TryAddScoped<IExpenseProductService, ExpenseProductService>();
            services.TryAddScoped<IPaymentTermService, PaymentTermService>();
            services.TryAddScoped<IPaymentTemplateService, PaymentTemplateService>();
            services.TryAddScoped<IProductAccountSetupService, ProductAccountSetupService>();
            // The document services from here are registered by their concrete type with no
            // interface, so components inject the class itself.
            services.TryAddScoped<BillService>();
            services.TryAddScoped<AssetBillService>();
            services.TryAddScoped<AssetInvoiceService>();
            services.TryAddScoped<InvoiceService>();
            services.TryAddScoped<JournalVoucherService>();
            services.TryAddScoped<PartnerAccountService>();
            services.TryAddScoped<Toast_Service>();
            services.TryAddScoped<StatementService>();
            services.TryAddScoped<CostCenterSevice>();
            services.TryAddScoped<PaymentService>();
            services.TryAddScoped<ReceiptService>();
            services.TryAddScoped<BillReturnsService>();
            services.TryAddScoped<PaymentReturnService>();
            services.TryAddScoped<IAssetService, AssetService>();
            services.TryAddScoped<IAssetPossisionService, AssetPossisionService>();
            services.TryAddScoped<InvoiceReturnService>();
            services.TryAddScoped<ReceiptReturnService>();
            services.TryAddScoped<AdvancedVoucherService>();
            services.TryAddScoped<DisbursementService>();
            services.TryAddScoped<DisburesmentSaleService>();
            services.TryAddScoped<ClientAreaService>();
            services.TryAddScoped<EmailPlaceholdersService>();
            services.TryAddScoped<DiscountVoucherService>();
            services.TryAddScoped<LanguageHelper>();

            services.TryAddScoped<CashFundsView>();
            services.TryAddScoped<IReportsService, ReportsService>();

            //ViewModels
            services.TryAddScoped<CompanyAccountDto>();
            // Registering view models as scoped services makes them shared state. Every component
            // in the same scope that injects one gets the same instance, so values set on one
            // screen are still there on the next until the scope ends.
            services.TryAddScoped<PayrollAccountSetupView>();
            services.TryAddScoped<PayrollSetupView>();
            services.TryAddScoped<AttendanceTypeView>();
            services.TryAddScoped<EmployeeSalariesView>();
            services.TryAddScoped<EmployeeSalarySetupView>();
            services.TryAddScoped<EmployeeAttendanceView>();
            services.TryAddScoped<AttendanceHeaderView>();
            services.TryAddScoped<PayslipHeaderView>();
            services.TryAddScoped<JobView>();
            services.TryAddScoped<ScreenExplanationView>();
            services.TryAddScoped<ScreenForeignExplanationView>();
            services.TryAddScoped<ProductReorderView>();
            services.TryAddScoped<PartnerContactsView>();
            services.TryAddScoped<PosPaymentTypeService>();
            services.TryAddScoped<TrialBalanceViewModel>();
            services.TryAddScoped<FinancialReportViewModel>();
            services.TryAddScoped<OpeningBalanceService>();
            services.TryAddScoped<IServiceService, ServiceService>();
            services.TryAddScoped<PartnerGroupView>();
            services.TryAddScoped<LocationPrinterViewModel>();
            services.TryAddScoped<BarcodeStickerSettingsV2>();
            services.TryAddScoped<IInventoryImportsService, InventoryImportsService>();
            services.TryAddScoped<CashFlowVm>();
            services.TryAddScoped<BankStatementService>();
            services.TryAddScoped<ServicesAccountsSetupView>();
            services.TryAddScoped<EquityVm>();
            services.TryAddScoped<ModuleSideBarService>();
            services.TryAddScoped<AccDashboardService>();
            services.TryAddScoped<PosPaymentSetupService>();
            services.TryAddScoped<BankTransfersService>();
            services.TryAddScoped<ReportDesignerService>();
            services.TryAddScoped<AssetsDashboardService>();
            services.TryAddScoped<TransferService>();
            services.TryAddScoped<VersionService>();
            services.TryAddScoped<PdtSettingService>();
            // Registers the Ljbc1994 intersection observer service, which components use to learn
            // when an element enters or leaves the viewport.
            services.AddIntersectionObserver();
            // These two use AddScoped, so each call appends a descriptor even if the type is
            // already registered. A single injection gets the last one added, while an IEnumerable
            // injection of the type would see every descriptor.
            services.AddScoped<SpinnerService>();
            services.AddScoped<HttpClientInterceptor>();
            services.TryAddScoped<SupportTicketService>();
            services.TryAddScoped<CRMAgentsService>();
            services.TryAddScoped<CRMAgentHubService>();
            services.TryAddScoped<FAQsService>();


             //Ecommerce
            services.TryAddScoped<EComSettingsService>();
            services.TryAddScoped<EcomCarasoulService>();
            services.TryAddScoped<EComProductsService>();
            services.TryAddScoped<EComCategoriesService>();
            services.TryAddScoped<EComInvoicesService>();
            services.TryAddScoped<EComLoyaltyCardService>();
            services.TryAddScoped<EComHomePageService>();
            services.TryAddScoped<EComDashboardService>();
            services.TryAddScoped<EComFAQsService>();
            services.TryAddScoped<EComCompanyInfoService>();
            services.TryAddScoped<EComCompanyPoliciesService>();
            services.TryAddScoped<EcomDiscountService>();
            services.TryAddScoped<EComCredentialsService>();



            services.TryAddScoped<PosPermissionService>();

            services.TryAddScoped<PosShiftService>();
            services.TryAddScoped<PosInvoiceService>();
            services.TryAddScoped<PosLiveSalesService>();
            services.TryAddScoped<MachineService>();
            services.TryAddScoped<PosProfileService>();
            services.TryAddScoped<PrinterService>();
            services.TryAddScoped<PosInvoiceLookupService>();
            services.TryAddScoped<PosRoleService>();
            services.TryAddScoped<CurrencyDenominationService>();
            services.TryAddScoped<PosShortcutsService>();
            // ConcilReportService was already registered under POS, so this TryAddScoped finds the
            // existing descriptor and leaves it in place.
            services.TryAddScoped<ConcilReportService>();
            services.TryAddScoped<PosDownloadsService>();
            services.TryAddScoped<PosCategoriesService>();
            services.TryAddScoped<PosCustomersService>();
            services.TryAddScoped<PosLoyaltyPgrmService>();
            services.TryAddScoped<PosCountryService>();
            services.TryAddScoped<PosReportRetrivalRecService>();
            services.TryAddScoped<ISOCurrenciesService>();
            services.TryAddScoped<PosQuotationService>();
            services.TryAddScoped<PosQuotationSettingsService>();
            services.TryAddScoped<PosInvoicedesignerService>();
            services.TryAddScoped<PosSalesReportService>();




            // SetMinimumLevel applies to every provider, so only Error and Critical messages get
            // through. For example, a LogWarning call produces nothing at all, while LogError
            // reaches all providers, ApplicationLoggerProvider included.
            services.AddLogging(logging => logging.SetMinimumLevel(LogLevel.Error));
            // LogQueue, LogReader and LogWriter are singletons, so one instance of each is shared
            // by every scope for the app's lifetime, and any state they hold is shared with it.
            // Singletons cannot safely take the scoped services above as constructor dependencies.
            services.AddSingleton<LogQueue>();
            services.AddSingleton<LogReader>();
            services.AddSingleton<LogWriter>();
            // Registering against ILoggerProvider adds ApplicationLoggerProvider to the set the
            // logger factory uses for every ILogger, alongside any providers added elsewhere,
            // subject to the Error minimum set above.
            services.AddSingleton<ILoggerProvider, ApplicationLoggerProvider>();
            // Named client, so this configuration applies only to
            // IHttpClientFactory.CreateClient("LoggerJob"). The lambda runs each time such a
            // client is created, which is when a bad BaseAddress throws.
            services.AddHttpClient("LoggerJob", c =>
            {
                // Uses the same BaseAddress as the "Quavoto.API" typed client, so both send
                // relative requests to the same host.
                c.BaseAddress = new(applicationSettings.BaseAddress);
            });

            // A singleton lives as long as the app, so LoggerJob must not take scoped services in
            // its constructor. With scope validation on, the container rejects that; without it,
            // the captured scoped instance would never be released.
            services.AddSingleton<LoggerJob>();
            // Returns the same collection the method received, so the host can chain more
            // registrations after this call.
            return services;
        }
    }
}
