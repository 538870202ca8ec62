/*
 * Client-side implementation of IDictionaryService for the screen, module, menu and claim
 * dictionary endpoints. Most reads, adds and updates go through HttpClientHelper and return its
 * deserialized result. GetDictionary and the three deletes use the raw HttpClient, so they handle
 * responses themselves. AddNewScreenClaim is the only method that chains two requests: it fetches
 * the claim types before posting the claim.
 */
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ResponseDto;
using System.Net.Http.Json;
using System;

namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    public class DictionaryService : IDictionaryService
    {
        /// <summary>
        /// Used for every typed Get, Add and Update call in this class.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;
        /// <summary>
        /// Used where the response is handled directly: GetDictionary and the Delete methods.
        /// </summary>
        private readonly HttpClient httpClient;

        
        public DictionaryService(HttpClientHelper httpClientHelper, HttpClient httpClient)
        {
            this.httpClientHelper = httpClientHelper;
            this.httpClient = httpClient;
        }

        
        public async Task<IEnumerable<ScreenDictionaryViewModel>> GetScreenDictionaries()
        { 
            // The helper deserializes into a List, which is returned as the IEnumerable the
            // interface declares; the same pattern is used by the other list reads.
            return await httpClientHelper.Get<List<ScreenDictionaryViewModel>>("api/Dictionaries/ScreenDictionaries/");
        }

        
        public async Task<IEnumerable<ModuleMenuDictionaryViewModel>> GetModuleMenuDictionaries()
        { 
            return await httpClientHelper.Get<List<ModuleMenuDictionaryViewModel>>("api/Dictionaries/ModuleMenuDictionaries/");
        }


        public async Task<IEnumerable<ModelTypeViewModel>> GetModelTypes()
        {
            return await httpClientHelper.Get<List<ModelTypeViewModel>>("api/Dictionaries/GetModelTypes/");
        }


        public async Task<ModuleMenuDictionaryViewModel> GetSingleModuleMenuDictionary(int id)
        {
            return await httpClientHelper.Get<ModuleMenuDictionaryViewModel>($"api/Dictionaries/SingleModuleDictionary/{id}");
        }


        public async Task<IEnumerable<ModuleMenuViewModel>> GetModuleMenus()
        {
            return await httpClientHelper.Get<List<ModuleMenuViewModel>>("api/Dictionaries/GetAllModuleMenus/");
        }


        public async Task<IEnumerable<ScreenViewModel>> GetAllScreens()
        {
            return await httpClientHelper.Get<List<ScreenViewModel>>("api/Dictionaries/GetAllScreens/");
        }


        /// <summary>
        /// Returns the key and value pairs for one screen.
        /// </summary>
        public async Task<Dictionary<string,string>> GetDictionary(int screenid)
        {
            try
            {
                var response = await httpClient.GetAsync($"api/Dictionaries/ScreenDictionary/{screenid}");
                // Non-success replies are turned into an Exception whose message is the response
                // body text.
                if(!response.IsSuccessStatusCode)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                // JSON that does not map to a string-to-string dictionary fails here and is caught
                // below like any other error.
                return await response.Content.ReadFromJsonAsync<Dictionary<string, string>>();
            }
            catch (Exception e)
            {
                // The message is written to the console and the exception is rethrown unchanged,
                // so callers still see the failure.
                Console.WriteLine(e.Message);
                throw;
            }
        }


        /// <summary>
        /// To get all the company modules our company has subscribed
        /// </summary>
        public async Task<IEnumerable<ModuleViewModel>> GetAllModules()
        {
            return await httpClientHelper.Get<List<ModuleViewModel>>("api/Dictionaries/GetAllModules/");
        }


        public async Task<IEnumerable<ScreenTypeViewModel>> GetScreenTypes()
        {
            return await httpClientHelper.Get<List<ScreenTypeViewModel>>("api/Dictionaries/GetScreenTypes/");
        }


        public async Task<IEnumerable<ScreenClaimTypeViewModel>> GetScreenClaimTypes()
        {
            return await httpClientHelper.Get<List<ScreenClaimTypeViewModel>>("api/Dictionaries/GetAllScreenClaimTypes/");
        }


        public async Task<ScreenDictionaryViewModel> AddNewScreenDictionary(ScreenDictionaryViewModel newDictionary)
        {
            return await httpClientHelper.Add<ScreenDictionaryViewModel, ScreenDictionaryViewModel>("api/Dictionaries/AddNewScreenDictionary", newDictionary);
        }

        
        public async Task<ScreenClaimDto> AddNewScreenClaim(ScreenClaimDto screenClaim, byte typeId)
        {   
            // The claim types are fetched on every call, even when typeId is 0 and they are not
            // used.
            var ClaimTypes = await httpClientHelper.Get<List<ScreenClaimTypeViewModel>>("api/Dictionaries/GetAllScreenClaimTypes/"); 
            // A typeId of 0 leaves the ClaimType and ClaimTypeId already on screenClaim as they
            // are.
            if (typeId != 0)
            {
                // For example, typeId 3 copies the name of the type whose Id is 3 and sets
                // ClaimTypeId to 3. If no fetched type has that Id, FirstOrDefault gives null and
                // reading ClaimTypeName throws a NullReferenceException before anything is posted.
                screenClaim.ClaimType = ClaimTypes.FirstOrDefault(a=> a.Id == typeId).ClaimTypeName;
                screenClaim.ClaimTypeId = typeId;
            }
            return await httpClientHelper.Add<ScreenClaimDto, ScreenClaimDto>("api/Dictionaries/AddNewScreenClaim", screenClaim);
        }

        
        public async Task<ModuleMenuDictionaryViewModel> AddNewModuleMenuDictionary(ModuleMenuDictionaryViewModel newDictionary)
        { 
            return await httpClientHelper.Add<ModuleMenuDictionaryViewModel, ModuleMenuDictionaryViewModel>("api/Dictionaries/AddNewModuleMenuDictionary", newDictionary);
        }

        
        public async Task<ScreenViewModel> AddNewScreen(ScreenViewModel newScreen)
        { 
            return await httpClientHelper.Add<ScreenViewModel, ScreenViewModel>("api/Dictionaries/AddNewScreen", newScreen);
        }

        
        public async Task<ScreenClaimTypeViewModel> AddNewScreenClaimType(ScreenClaimTypeViewModel newScreen)
        { 
            return await httpClientHelper.Add<ScreenClaimTypeViewModel, ScreenClaimTypeViewModel>("api/Dictionaries/AddNewScreenClaimType", newScreen);
        }

        
        public async Task<ModuleMenuViewModel> AddNewModuleMenu(ModuleMenuViewModel newModuleMenu)
        { 
            return await httpClientHelper.Add<ModuleMenuViewModel, ModuleMenuViewModel>("api/Dictionaries/AddNewModuleMenu", newModuleMenu);
        }



        //******** Update section

        public async Task<ScreenClaimDto> UpdateClaim(ScreenClaimDto screenClaimDto)
        { 
            // This route is under api/Screen, not api/Dictionaries like the other update calls.
            return await httpClientHelper.Update<ScreenClaimDto, ScreenClaimDto>("api/Screen/updateclaim", screenClaimDto);
        }

        
        public async Task<ModuleMenuDictionaryViewModel> UpdateModuleMenuDictionary(ModuleMenuDictionaryViewModel newDictionary)
        { 
            // The Id is read from the argument for the route and the whole object is sent as the
            // body; UpdateModuleMenu, UpdateScreen and UpdateScreenDictionary follow the same
            // pattern.
            return await httpClientHelper.Update<ModuleMenuDictionaryViewModel, ModuleMenuDictionaryViewModel>($"api/Dictionaries/updateModuleMenuDictionary/{newDictionary.Id}", newDictionary);
        }


        public async Task<ModuleMenuViewModel> UpdateModuleMenu(ModuleMenuViewModel UpdatedMenu)
        { 
            return await httpClientHelper.Update<ModuleMenuViewModel, ModuleMenuViewModel>($"api/Dictionaries/updateModuleMenu/{UpdatedMenu.Id}", UpdatedMenu);
        }


        /// <summary>
        /// Update Screen information
        /// </summary>
        public async Task<ScreenViewModel> UpdateScreen(ScreenViewModel UpdateScreen)
        {
            return await httpClientHelper.Update<ScreenViewModel, ScreenViewModel>($"api/Dictionaries/updateScreen/{UpdateScreen.Id}", UpdateScreen);
        }


        /// <summary>
        /// Update screen dictionary information
        /// </summary>
        public async Task<ScreenDictionaryViewModel> UpdateScreenDictionary(ScreenDictionaryViewModel UpdateScreen)
        {
            return await httpClientHelper.Update<ScreenDictionaryViewModel, ScreenDictionaryViewModel>($"api/Dictionaries/updateScreenDictionary/{UpdateScreen.Id}", UpdateScreen);
        }

        
        public async Task DeleteScreenDictionary(int Id)
        {
            // The returned HttpResponseMessage is not inspected. HttpClient.DeleteAsync does not
            // throw on an error status, so a rejected delete completes normally here.
            await httpClient.DeleteAsync($"api/Dictionaries/DeleteScreenDictionary/{Id}");
        }


        public async Task DeleteScreenClaim(int Id)
        {
            // Handles its response the same way as DeleteScreenDictionary.
            await httpClient.DeleteAsync($"api/Dictionaries/DeleteScreenClaim/{Id}");
        }

        
        public async Task DeleteModuleMenuDictionary(int Id)
        {
            // Handles its response the same way as the other two deletes.
            await httpClient.DeleteAsync($"api/Dictionaries/DeleteModuleMenuDictionary/{Id}");
        }
    }
}
