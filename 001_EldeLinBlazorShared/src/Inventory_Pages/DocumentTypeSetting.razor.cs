/*
 * Backs a page for editing per-document-type settings. On load it fetches all settings, the
 * translation dictionary and the document type list. Picking a type sets ChoosenDocumentTypeId and
 * points DocumentTypeSettingToEdit at the matching setting or a blank one. Save and delete both go
 * through CUDDocumentTypeSetting, which reloads the list and re-selects the chosen type; IsEditing
 * is cleared afterwards.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public class DocumentTypeSettingBase : ComponentBase
    {
        [Inject]
        public IPolicySetupService PolicySetupService { get; set; }
        [Inject]
        public IPurchaseOrderService _PurchaseOrderService { get; set; }
        [Inject]
        public IToastService _ToastService { get; set; }
        [Inject]
        public IDictionaryService _DictionaryService { get; set; }
        /// <summary>
        /// Looks Txt up as a key in DTSDictionary; a missing key, or a call before the dictionary
        /// has loaded, yields null.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return DTSDictionary.GetValueOrDefault(Txt);
        }
        /// <summary>
        /// Null until a type is picked; while it is null, CUDDocumentTypeSetting sends nothing to
        /// the service.
        /// </summary>
        public Byte? ChoosenDocumentTypeId { get; set; }
        public List<DocumentTypeSetting> DocumentTypeSettings { get; set; } = new();
        public IEnumerable<DocumentTypeViewModel> DocumentTypesList { get; set; } = new List<DocumentTypeViewModel>();
        public DocumentTypeSetting DocumentTypeSettingToEdit { get; set; } = new();

        public bool IsEditing { get; set; }

        public Dictionary<string, string> DTSDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Settings and the dictionary load before the type list, and any failure is rethrown
        /// unchanged.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                await GetAllDocumentTypeSettings();
                DocumentTypesList = await _PurchaseOrderService.getDocumentTypes();

            }
            catch (Exception)
            {
                throw;
            }
        }
        private async Task GetAllDocumentTypeSettings()
        {
            DocumentTypeSettings = await PolicySetupService.GetAllDocumentTypeSettings();
            DTSDictionary = await _DictionaryService.GetDictionary((int)LanguagesEnum.DocumentTypes);
        }
        /// <summary>
        /// IsEditing is cleared only when validation passes, so a rejected setting leaves the page
        /// in edit mode.
        /// </summary>
        public async Task SaveSetting(DocumentTypeSetting documentTypeSetting)
        {
            if (ValidateSettings(documentTypeSetting))
            {
                await CUDDocumentTypeSetting(documentTypeSetting, false);
                IsEditing = false;
            }
        }
        /// <summary>
        /// Deletes skip ValidateSettings, so a setting with a short or missing default term can
        /// still be removed.
        /// </summary>
        public async Task DeleteSetting(DocumentTypeSetting documentTypeSetting)
        {
            await CUDDocumentTypeSetting(documentTypeSetting, true);
            IsEditing = false;
        }
        /// <summary>
        /// Re-points DocumentTypeSettingToEdit at the loaded setting for the chosen type, or at a
        /// blank one, before leaving edit mode.
        /// </summary>
        public void DiscardChanges()
        {
            CheckSelectedDocTypeId();
            IsEditing = false;


        }
        public async Task<DocumentTypeSetting> CUDDocumentTypeSetting(DocumentTypeSetting documentTypeSetting, bool isDelete)
        {
            try
            {
                // With no chosen type, the argument is returned without any service call.
                if (ChoosenDocumentTypeId is not null)
                {
                    DocumentTypeSettingToEdit.DocumentTypeId = (byte)ChoosenDocumentTypeId;
                    await PolicySetupService.CUDDocumentTypeSetting(documentTypeSetting, isDelete);
                    Console.WriteLine(documentTypeSetting.DefaultTerm);
                    // Reloading and then re-selecting makes DocumentTypeSettingToEdit refer to the
                    // freshly loaded instance for the chosen type.
                    await GetAllDocumentTypeSettings();
                    CheckSelectedDocTypeId();
                }
                return documentTypeSetting;
            }
            catch (Exception)
            {
                throw;
            }




        }
        public bool ValidateSettings(DocumentTypeSetting documentTypeSetting)
        {
            // For a null term, ?.Length is null and the comparison is false, so the explicit null
            // check is what rejects it. A term of "abc" (length 3) fails with an error toast,
            // while "abcd" passes.
            if (documentTypeSetting.DefaultTerm?.Length < 4 || documentTypeSetting.DefaultTerm == null)
            {
                _ToastService.ShowError(TranslateTxt("Please enter valid default terms"));
                return false;
            }
            else
            {
                return true;
            }
        }

        public void DocTypeIdChangeHandler(byte id)
        {
            ChoosenDocumentTypeId = id;
            CheckSelectedDocTypeId();
        }

        public void CheckSelectedDocTypeId()
        {
            // If no loaded setting has the chosen type id, a new empty setting is edited instead.
            var SelectedDocumentTypeSettings = DocumentTypeSettings.FirstOrDefault(x => x.DocumentTypeId == ChoosenDocumentTypeId);
            if (SelectedDocumentTypeSettings != null)
            {
                DocumentTypeSettingToEdit = SelectedDocumentTypeSettings;
            }
            else
            {
                DocumentTypeSettingToEdit = new DocumentTypeSetting();
            }
        }

    }

}
