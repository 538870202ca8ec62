/*
 * Client-side sign-in and session setup for a Blazor app, built on the api/Auth, api/Company and
 * api/UserLocationAccess endpoints. AuthService sends login, registration and password calls; on
 * login it reads the token pair from response headers, saves it in local storage, adds the token
 * as a default HttpClient header and tells AuthStateProvider. AuthStateProvider rebuilds claims
 * from the stored token, and on its first successful call per session it also sets the LangCode,
 * CompanyId and LocationId headers, refreshes the token and fills SharedAuthService's caches.
 * SharedAuthService holds menus, modules and companies in memory until Logout clears them. All
 * three share state through the HttpClient's DefaultRequestHeaders and the "token", "refreshToken"
 * and "CompanyId" storage keys, so the headers a request carries depend on which of these calls
 * ran before it.
 */
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using NPOI.SS.Formula.Functions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AuthProvider
{
    
        /// <summary>
        /// Wraps the api/Auth calls; Login and Logout also change the shared HttpClient headers and
        /// cast the injected provider to AuthStateProvider, so that cast throws if a different
        /// AuthenticationStateProvider is registered.
        /// </summary>
        public class  AuthService : IAuthService
        {
            private readonly HttpClient httpClient;
            private readonly ILocalStorageService localStorageService;
            private readonly AuthenticationStateProvider _authStateProvider;
            private readonly HttpClientHelper httpClientHelper;
            private readonly Microsoft.AspNetCore.Components.NavigationManager navManager;
           
            private Dictionary<string, string> UserModules{ get; set; }
         

        public AuthService(HttpClient httpClient, ILocalStorageService localStorageService, AuthenticationStateProvider authenticationStateProvider, HttpClientHelper httpClientHelper, Microsoft.AspNetCore.Components.NavigationManager navManager)
            {
                this.httpClient = httpClient;
                this.localStorageService = localStorageService;
                this._authStateProvider = authenticationStateProvider;
                this.httpClientHelper = httpClientHelper;
                this.navManager = navManager;
            }

            /// <summary>
            /// Returns the server's map for one screen; a non-success status becomes an Exception
            /// whose message is the response body, and the catch only rethrows it.
            /// </summary>
            public async Task<Dictionary<string, string>> GetUserScreenPerms(string ScreenCode)
            {
                try
                {
                    var response = await httpClient.GetAsync("api/Auth/GetUserScreenPerms?screenCode=" + ScreenCode);

                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception(await response.Content.ReadAsStringAsync());
                    }
                    return await response.Content.ReadFromJsonAsync<Dictionary<string, string>>();
                    
                }
                catch (Exception ex )
                {
                    throw ;
                }
            }
            /// <summary>
            /// Same pattern as GetUserScreenPerms, keyed by module code instead of screen code.
            /// </summary>
            public async Task<Dictionary<string, string>> GetViewableModuleScreen(string ModuleCode)
            {
                try
                {
                    var response = await httpClient.GetAsync("api/Auth/GetUserScreens?ModuleCode=" +ModuleCode);

                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception(await response.Content.ReadAsStringAsync());
                    }
                    return await response.Content.ReadFromJsonAsync<Dictionary<string, string>>();

                }
                catch (Exception ex)
                {
                    throw;
                }
            }
                /// <summary>
                /// Unlike SharedAuthService.GetUserMenus, this keeps no cache and calls the
                /// endpoint on every use.
                /// </summary>
                public async Task<List<UserMenuViewModel>> GetUserMenus( )
                {
                try
                {
                    HttpResponseMessage response = await httpClient.GetAsync("api/Auth/GetUserMenus");

                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception(await response.Content.ReadAsStringAsync());
                    }
                    return await response.Content.ReadFromJsonAsync<List<UserMenuViewModel>>();

                }
                catch (Exception ex)
                {
                    throw;
                }
            }

            /// <summary>
            /// The request body is serialized with Newtonsoft while the response is read with
            /// System.Text.Json. The tokens come from the "token" and "refreshToken" response
            /// headers, not the body, and GetValues throws if either header is missing, which the
            /// catch rethrows.
            /// </summary>
            public async Task<AuthResponseDto> Login(LogInRequestDto logInRequestDto)
            {
            try
            {

                var content = new StringContent(JsonConvert.SerializeObject(logInRequestDto), Encoding.UTF8, "application/json");

                HttpResponseMessage response = await httpClient.PostAsync("api/Auth/Login", content);

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }

                AuthResponseDto responseData = await response.Content.ReadFromJsonAsync<AuthResponseDto>();


                

                // Set the JWT token and refresh token in local storage
                string token = response.Headers.GetValues("token").FirstOrDefault();
                string refreshToken = response.Headers.GetValues("refreshToken").FirstOrDefault();

                await localStorageService.SetItemAsync("token", token);
                // Both keys are stored before the header and provider are updated, so
                // GetAuthenticationStateAsync and SharedAuthService.Refresh can find them after a
                // page reload. The provider notification then pushes the new claims to subscribers
                // without resetting its first-load flag.
                await localStorageService.SetItemAsync("refreshToken", refreshToken);

                // Attach the JWT token to future requests
                httpClient.DefaultRequestHeaders.Add("token", token);

                ((AuthStateProvider)_authStateProvider).NotifyUserAuthentication(token);



                return responseData;
            }
            catch (Exception e)
            {
                throw ;
            }
        }

        /// <summary>
        /// Storage is cleared first, then the provider clears SharedAuthService's caches. Clearing
        /// DefaultRequestHeaders drops token, LangCode, CompanyId and LocationId together;
        /// subdomain is added back at once because GetAuthenticationStateAsync only adds it when
        /// absent, so later anonymous requests still carry the tenant.
        /// </summary>
        public async Task Logout()
        {
            await localStorageService.RemoveItemAsync("token");
            await localStorageService.RemoveItemAsync("refreshToken");

            ((AuthStateProvider)_authStateProvider).NotifyUserLogout();
            this.httpClient.DefaultRequestHeaders.Clear();
            string tenant = this.navManager.GetSubdomain();
            httpClient.DefaultRequestHeaders.Add("subdomain", tenant);

        }

            /// <summary>
            /// The body is read as AuthResponseDto before the status check, so only a 400 becomes
            /// an exception carrying result.Message; other failure statuses return whatever the
            /// body deserialized to, and a body that is not that JSON throws from the read.
            /// </summary>
            public async Task<AuthResponseDto> Register(RegistrationRequestDto registrationRequestDto)
            {
                try
                {

                    var response = await httpClient.PostAsJsonAsync("api/Auth/Register", registrationRequestDto);

                    // Handle HTTP error responses
                    var result = await response.Content.ReadFromJsonAsync<AuthResponseDto>();
                    if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    {
                        throw new Exception(result.Message);
                    }

                    // Return the result if successful
                    return result;

                   
               }
               catch (Exception ex)
               {
                   throw;
               }
           }


            /// <summary>
            /// The email is posted as a bare JSON string and urifromheader goes in the fullUri
            /// query value. The response is not inspected and every exception is caught, so callers
            /// get no signal whether the request worked.
            /// </summary>
            public async Task ForgotPassword(string Email,string urifromheader)
            {
                try
                {
                    var response = await httpClient.PostAsJsonAsync($"api/Auth/ForgotPassword?fullUri={urifromheader}",Email);
                }
                catch (Exception e)
                {
                }
            }

            /// <summary>
            /// Any exception from the helper call is reported as false, so an unreachable server
            /// reads the same as a non-admin user.
            /// </summary>
            public async Task<bool> IsAdmin()
            {
                try
                {
                    return await httpClientHelper.Get<bool>("api/Auth/IsAdmin");
                }
                catch (Exception ex )
                {
                    return false;
                }
            }

            public async Task ResetPassword(ResetPasswordReq resetPassword)
            {
                try
                {
                    HttpResponseMessage responseMessage = await httpClient.PostAsJsonAsync("api/Auth/ResetPassword", resetPassword);
                    // Any non-success status is raised to the caller.
                    if (!responseMessage.IsSuccessStatusCode)
                    {
                        throw new Exception(await responseMessage.Content.ReadAsStringAsync());
                    }
                    
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
    }
    /// <summary>
    /// Derives AuthenticationState from the JWT in local storage. FirstLoad splits the work: the
    /// first successful call per session does the setup (headers, token refresh, company, caches),
    /// and later calls only reparse claims until NotifyUserLogout sets the flag back.
    /// </summary>
    public class AuthStateProvider : AuthenticationStateProvider
    {


        private readonly HttpClient _httpClient;
        private readonly ILocalStorageService _localStorage;
        private readonly SharedAuthService authService;
        private readonly Microsoft.AspNetCore.Components.NavigationManager navManager;
        private readonly RefreshTokenService refreshTokenService;
        /// <summary>
        /// One shared unauthenticated state; a ClaimsIdentity with no authentication type reports
        /// IsAuthenticated as false.
        /// </summary>
        private readonly AuthenticationState _anonymous;
        private readonly LanguageHelper _languageHelper;

        public AuthStateProvider(HttpClient httpClient, ILocalStorageService localStorage,SharedAuthService AuthService, Microsoft.AspNetCore.Components.NavigationManager navManager, RefreshTokenService refreshTokenService, LanguageHelper languageHelper)
        {
            _httpClient = httpClient;
            _localStorage = localStorage;
            this.authService = AuthService;
            this.navManager = navManager;
            this.refreshTokenService = refreshTokenService;
            this._anonymous = new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
            _languageHelper = languageHelper;
        }
        private bool FirstLoad { get; set; } = true;
        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            try
            {
                string token = await _localStorage.GetItemAsync<string>("token");
                string tenant= this.navManager.GetSubdomain();
                // The subdomain header is set before the token check, so requests carry the tenant
                // even when nobody is signed in.
                if(_httpClient.DefaultRequestHeaders.Contains("subdomain") ==false)
                {
                    _httpClient.DefaultRequestHeaders.Add("subdomain", tenant);
                }

                if (string.IsNullOrEmpty(token))
                {
                    return _anonymous;
                }

                // Claims are parsed from the stored token on the client; if parsing throws, the
                // outer catch returns the anonymous state.
                IEnumerable<Claim> claims = JwtParser.ParseClaimsFromJwt(token);

                // After the first successful load, claims come straight from the stored token with
                // no header setup or server calls.
                if (!FirstLoad)
                    return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(claims, "custom")));


                // Headers are added only when missing because DefaultRequestHeaders.Add appends
                // another value instead of replacing; after a Login in this session the token
                // header is already present.
                if (!_httpClient.DefaultRequestHeaders.Contains("token"))
                {
                    _httpClient.DefaultRequestHeaders.Add("token", token);
                }

                if (!_httpClient.DefaultRequestHeaders.Contains("LangCode"))
                {
                    _httpClient.DefaultRequestHeaders.Add("LangCode", _languageHelper.LangCode);
                }
                // Runs only once the token and LangCode headers are in place, so the refresh
                // request carries them.
                await this.refreshTokenService.TryRefreshToken();

                // If this throws, for example when First in GetActiveUserCompany meets an empty
                // company list, the outer catch returns anonymous and FirstLoad stays true, so the
                // next call retries the whole setup.
                CompaniesView ActiveCompany = await authService.GetActiveUserCompany();
                // Only added when absent, so a CompanyId already set by SwitchCompanies is kept.
                if (!_httpClient.DefaultRequestHeaders.Contains("CompanyId"))
                {
                    _httpClient.DefaultRequestHeaders.Add("CompanyId", ActiveCompany.Id.ToString());
                }


                // Modules and menus are requested without awaiting so they run while the default
                // location is fetched; they can therefore be sent before LocationId is set. Their
                // results are only kept in SharedAuthService's caches, and awaiting them later
                // lets their exceptions reach the outer catch.
                Task<Dictionary<string, Module>> UserModules = authService.GetUserModules();
                Task<List<UserMenuViewModel>> UserMenus = authService.GetUserMenus( );
                try
                {
                    // A failed location lookup is ignored and the session continues without a
                    // LocationId header; Remove before Add leaves a single value.
                    var UserLocationAccess = await authService.GetUserDefaultLocation();
                    if (UserLocationAccess is not null)
                    {
                        _httpClient.DefaultRequestHeaders.Remove("LocationId");
                        _httpClient.DefaultRequestHeaders.Add("LocationId", UserLocationAccess.LocationId.ToString());
                    }
                }
                catch (Exception e) { }
                await UserModules;
                await UserMenus;
                // Reached only when every step above succeeded, so any failure leaves the full
                // setup to be retried.
                FirstLoad = false;
                return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(claims, "custom")));
            }
            catch (Exception e)
            {
                return _anonymous;
            }

        }
        /// <summary>
        /// Claims are built with the authentication type "jwtAuthType" and pushed to subscribers;
        /// FirstLoad is left as it is, so the next GetAuthenticationStateAsync still runs the
        /// first-load setup.
        /// </summary>
        public void NotifyUserAuthentication(string token)
        {
            Task<AuthenticationState> authState = Task.FromResult(new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(JwtParser.ParseClaimsFromJwt(token), "jwtAuthType"))));

            NotifyAuthenticationStateChanged(authState);
        }

        /// <summary>
        /// Clears SharedAuthService's caches and resets FirstLoad, so the next sign-in reloads
        /// company, menus, modules and headers. SharedAuthService.Logout is synchronous, so the
        /// caches are already null when subscribers are notified.
        /// </summary>
        public void NotifyUserLogout()
        {
            Task<AuthenticationState> authState = Task.FromResult(_anonymous);
            this.authService.Logout();
            FirstLoad = true;

            NotifyAuthenticationStateChanged(authState);
        }

        /// <summary>
        /// Takes the first host label when the host has more than two labels: "shop.host.net" gives
        /// "shop", while "host.net" gives an empty string. The Uri constructor throws if url is not
        /// absolute.
        /// </summary>
        private string GetSubdomain(string url)
        {
            Uri hostname = new Uri(url);
            string[] arrayHostname = hostname.Host.Split('.');
            if (arrayHostname.Length > 2)
            {
                return arrayHostname[0];
            }
            return string.Empty;
        }

    }
    /// <summary>
    /// Holds per-instance caches where null means "not loaded yet"; Logout nulls all four so the
    /// next session reloads them. The chosen company id is kept in local storage as a byte.
    /// </summary>
    public class SharedAuthService 
    {
        private readonly HttpClient httpClient;
        private readonly ILocalStorageService localStorageService;
        private readonly HttpClientHelper httpClientHelper;

        private Dictionary<string, Module> UserModules { get; set; }
        private List<UserMenuViewModel> UserMenus { get; set; }

        public List<CompaniesView> UserCompanies {  get; set; }    
        public CompaniesView ActiveCompany {  get; set; }

        public SharedAuthService(HttpClient httpClient, ILocalStorageService localStorageService, HttpClientHelper httpClientHelper)
        {
            this.httpClient = httpClient;
            this.localStorageService = localStorageService;
            this.httpClientHelper = httpClientHelper;
        }
        public void Logout()
        {
            this.UserMenus= null;   
            this.UserModules    = null;
            this.UserCompanies  = null; 
            this.ActiveCompany = null;  
        }
        /// <summary>
        /// Cached after the first call. Example: a stored CompanyId of 3 with companies {1, 2}
        /// makes FirstOrDefault return null, so company 1 is chosen, and storage still holds 3. An
        /// empty list makes First throw.
        /// </summary>
        public async Task<CompaniesView> GetActiveUserCompany()
        {
            if (ActiveCompany is not null)
            {
                return ActiveCompany;
            }
            byte? SelectedCompany = await localStorageService.GetItemAsync<byte?>("CompanyId");

            UserCompanies = await this.httpClientHelper.Get<List<CompaniesView>>("api/Company/UserCompanies");

            if (SelectedCompany.HasValue)
            {
                 ActiveCompany = UserCompanies.FirstOrDefault(v => v.Id == SelectedCompany.Value);

                ActiveCompany = ActiveCompany is null ? UserCompanies.First() : ActiveCompany;
            }
            else
            {
                ActiveCompany = UserCompanies.First();
            }
            return ActiveCompany;
            
        }
        /// <summary>
        /// The active company's name, loading the company first when needed.
        /// </summary>
        public async Task<string> GetCompanyName()
        {
            return (await GetActiveUserCompany()).CompanyName;
        }
        public async Task<ComanySettings> GetActiveCompanySettings()
        {
            return await this.httpClientHelper.Get<ComanySettings>("api/Company/ActiveCompany");
        }
        public async Task<UserLocationAccessView?> GetUserDefaultLocation()
        {
            return await this.httpClientHelper.Get<UserLocationAccessView?>("api/UserLocationAccess/GetDefaultLocation");
        }
        /// <summary>
        /// UserCompanies must already be loaded by GetActiveUserCompany, and First throws if
        /// CompanyId is not in it. The choice is saved so the next load picks it, and the header is
        /// removed before being added so only one value is sent.
        /// </summary>
        public async Task SwitchCompanies(byte CompanyId)
        {
            ActiveCompany = this.UserCompanies.First(C => C.Id == CompanyId);
            await localStorageService.SetItemAsync("CompanyId", ActiveCompany.Id);
            this.httpClient.DefaultRequestHeaders.Remove("CompanyId");
            httpClient.DefaultRequestHeaders.Add("CompanyId", ActiveCompany.Id.ToString());
        }
        /// <summary>
        /// Returns the cache as it stands: null until GetUserMenus has completed, and again after
        /// Logout.
        /// </summary>
        public List<UserMenuViewModel> ReturnUserMenus()
        {

            return UserMenus;
        }
        /// <summary>
        /// With no lock, two first calls running at once each send a request, and whichever
        /// finishes last sets the cache.
        /// </summary>
        public async Task<List<UserMenuViewModel>> GetUserMenus()
        {
            try
            {
                if (this.UserMenus is not null)
                {
                    return this.UserMenus;
                }
                HttpResponseMessage response = await httpClient.GetAsync("api/Auth/GetUserMenus");

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                List<UserMenuViewModel> responseData = await response.Content.ReadFromJsonAsync<List<UserMenuViewModel>>();
                this.UserMenus= responseData;
                return this.UserMenus;

            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// The result is cached as returned; if the helper yields null, the cache stays empty and
        /// the next call fetches again.
        /// </summary>
        public async Task<Dictionary<string, Module>> GetUserModules()
        {
            try
            {
                if (UserModules is not null)
                {
                    return UserModules;
                }

                UserModules = await httpClientHelper.Get<Dictionary<string, Module>>("api/Auth/GetUserModules");

                return UserModules;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Posts the stored token pair and takes the new pair from the response headers, the same
        /// way Login does. On failure, the message carries both the status code and the body.
        /// </summary>
        public async Task<string> Refresh()
        {

            try
            {
                var token = await localStorageService.GetItemAsync<string>("token");
                var refreshToken = await localStorageService.GetItemAsync<string>("refreshToken");
                var content = new StringContent(JsonConvert.SerializeObject(new RefreshTokenRequestDto
                {
                    RefreshToken = refreshToken,
                    Token = token
                }), Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync("api/Auth/Refresh", content);

                if (!response.IsSuccessStatusCode)
                {
                    var Message = await response.Content.ReadAsStringAsync();
                    throw new Exception($"Http status code: {response.StatusCode} message: {Message}");
                }

                var authResponse = await response.Content.ReadFromJsonAsync<AuthResponseDto>();

                //set the new tokens
                token = response.Headers.GetValues("token").FirstOrDefault();
                refreshToken = response.Headers.GetValues("refreshToken").FirstOrDefault();

                // Both new values are saved before the header is replaced, so a reload after this
                // point uses the refreshed pair.
                await localStorageService.SetItemAsync("token", token);
                await localStorageService.SetItemAsync("refreshToken", refreshToken);

                //Attach the token to every request
                httpClient.DefaultRequestHeaders.Remove("token");
                httpClient.DefaultRequestHeaders.Add("token", token);
                return token;
            }
            catch (Exception ex)
            {
                throw;
            }

        }
    }
}
