/*
 * Acts both as the data shape of a screen explanation and as a client for its endpoints. Each
 * expression-bodied method passes a URL to HttpClientHelper, adds the explanation for writes, and
 * returns the helper's result. Only an instance built with the helper can make these calls.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// A screen's explanation (help text and its foreign-language text). Registered as a service
    /// too: the explanation screens inject it to read and write the explanations.
    /// </summary>
    public class ScreenExplanationView
    {
        /// <summary>
        /// The parameterless constructor leaves this null, so calls made on such an instance fail.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public ScreenExplanationView()
        {
        }

        public ScreenExplanationView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public string Explaination { get; set; }
        public string ForeignExplanation { get; set; }
        public int Id { get; set; }
        public int? ScreenId { get; set; }

        public async Task<ScreenExplanationView> GetScreenExplanationbyId(int id) =>
            await httpClientHelper.Get<ScreenExplanationView>($"api/ScreenExplanation/GetScreenExplanationbyId/{id}", true);

        /// <summary>
        /// Lists the explanations of one screen, with the screen id in the path.
        /// </summary>
        public async Task<IEnumerable<ScreenExplanationView>> GetAllScreenExplanationByScreen(int screenId) =>
            await httpClientHelper.Get<IEnumerable<ScreenExplanationView>>($"api/ScreenExplanation/GetAllScreenExplanationByScreen/{screenId}", true);

        public async Task<ScreenExplanationView> Add(ScreenExplanationView screenExplanation) =>
            await httpClientHelper.Add<ScreenExplanationView>("api/ScreenExplanation", screenExplanation, true);

        /// <summary>
        /// The id travels apart from the body, so it should match screenExplanation.Id. The method
        /// returns a bare Task, so the caller gets no updated view back.
        /// </summary>
        public async Task Update(int id, ScreenExplanationView screenExplanation) =>
            await httpClientHelper.Update<ScreenExplanationView>($"api/ScreenExplanation/{id}", screenExplanation, true);

        public async Task Delete(int id) =>
            await httpClientHelper.Delete($"api/ScreenExplanation/{id}", true);
    }
}
