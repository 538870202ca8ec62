using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/DocumentType.
    /// </summary>
    public class DocumentTypeService
    {
        private readonly HttpClientHelper httpClientHelper;

        public DocumentTypeService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// The document types of a module, by id, named in the user's language.
        /// </summary>
        public async Task<Dictionary<byte, string>> GetModuleDocTypes(string ModuleCode)
        {
            return await httpClientHelper.Get<Dictionary<byte, string>>($"api/DocumentType/Module/{ModuleCode}", true);
        }
    }
}
