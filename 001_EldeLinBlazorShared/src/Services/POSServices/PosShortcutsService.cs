/*
 * Loads the list of POS shortcuts and saves one edited shortcut through HttpClientHelper, using
 * the GetPosShortcuts and UpdatePosShortcuts routes under api/PosShortcuts. Editing sends the
 * whole view and returns the helper's copy.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosShortcutsService
    {
        private readonly HttpClientHelper httpClientHelper;

       

        public PosShortcutsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<IEnumerable<PosShortcutsView>> GetShortcuts()
        {
            return await httpClientHelper.Get<IEnumerable<PosShortcutsView>>($"api/PosShortcuts/GetPosShortcuts", true);
        }

        /// <summary>
        /// Edits one shortcut per call; this class has no batch save.
        /// </summary>
        public async Task<PosShortcutsView> EditShortcut(PosShortcutsView Shortcut)
        {
            return await httpClientHelper.Update<PosShortcutsView, PosShortcutsView>("api/PosShortcuts/UpdatePosShortcuts", Shortcut, true);
        }
    }
}
