/*
 * Declares the asynchronous contract for screen and module-menu metadata: screens, screen
 * dictionaries, screen claims and claim types, model and screen types, modules, and module menus
 * with their dictionaries. Every entity kind has an add method that returns the saved view model.
 * Most kinds also have update or delete methods, and every delete returns a bare Task.
 */
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.Contracts
{
    public interface IDictionaryService
    {
        Task<ScreenClaimDto> UpdateClaim(ScreenClaimDto screenClaimDto);
        Task<IEnumerable<ScreenDictionaryViewModel>> GetScreenDictionaries();
        Task<IEnumerable<ModelTypeViewModel>> GetModelTypes();
        Task<IEnumerable<ScreenTypeViewModel>> GetScreenTypes();
        Task<ScreenDictionaryViewModel> AddNewScreenDictionary(ScreenDictionaryViewModel newDictionary);
        Task<ScreenViewModel> AddNewScreen(ScreenViewModel newScreen);
        Task DeleteScreenDictionary(int Id);
        /// <summary>
        /// Unlike the other reads, this returns a Dictionary&lt;string,string&gt; for one int
        /// screen id rather than a view model sequence.
        /// </summary>
        Task<Dictionary<string,string>> GetDictionary(int screenid);
        Task<IEnumerable<ScreenViewModel>> GetAllScreens();
        Task<IEnumerable<ModuleViewModel>> GetAllModules();
        Task<ModuleMenuDictionaryViewModel> GetSingleModuleMenuDictionary(int id);
        Task<IEnumerable<ModuleMenuDictionaryViewModel>> GetModuleMenuDictionaries();
        /// <summary>
        /// Deletion is by int Id and returns no value, so callers get no confirmation object back.
        /// </summary>
        Task DeleteScreenClaim(int Id);
        Task<ScreenClaimTypeViewModel> AddNewScreenClaimType(ScreenClaimTypeViewModel newScreen);
        Task<IEnumerable<ScreenClaimTypeViewModel>> GetScreenClaimTypes();
        /// <summary>
        /// The claim type is passed as a separate byte typeId beside the ScreenClaimDto, not read
        /// from the DTO argument.
        /// </summary>
        Task<ScreenClaimDto> AddNewScreenClaim(ScreenClaimDto screenClaim, byte typeId);
        Task<IEnumerable<ModuleMenuViewModel>> GetModuleMenus();
        Task<ModuleMenuViewModel> UpdateModuleMenu(ModuleMenuViewModel UpdatedMenu);
        Task<ModuleMenuDictionaryViewModel> AddNewModuleMenuDictionary(ModuleMenuDictionaryViewModel newDictionary);
        Task<ModuleMenuViewModel> AddNewModuleMenu(ModuleMenuViewModel newModuleMenu);
        Task<ModuleMenuDictionaryViewModel> UpdateModuleMenuDictionary(ModuleMenuDictionaryViewModel newDictionary);
        Task<ScreenViewModel> UpdateScreen(ScreenViewModel UpdateScreen);
        Task<ScreenDictionaryViewModel> UpdateScreenDictionary(ScreenDictionaryViewModel UpdateScreen);
        Task DeleteModuleMenuDictionary(int Id);
    }
}
