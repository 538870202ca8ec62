/*
 * Loads the lists that the equity statement editor picks from, and sends statement lines to the
 * server, all through the injected HttpClientHelper with its last argument set to true. Each Get
 * method replaces one list with the server's reply, or with an empty list when the reply is null,
 * so bound views never see a null list once loading has run. The add, edit and delete methods
 * await their request, discard any reply and return a fixed message for display.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Reports
{
    /// <summary>
    /// The statement of changes in equity's template lines and the lists its editor picks from,
    /// through api/EquityStatement.
    /// </summary>
    public class EquityVm
    {
        private readonly HttpClientHelper httpClientHelper;

        public EquityVm(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// Has no initializer, unlike the lists below, so it stays null until GetEquityStatements
        /// has completed.
        /// </summary>
        public List<EquityStatement> EquityStatements { get; set; }
        public List<EquityLineType> EquityLineTypes { get; set; } = new List<EquityLineType>();
        public List<AccountCombo> Accounts { get; set; } = new List<AccountCombo>();
        public List<DocumentCombo> DocumentTypes { get; set; } = new List<DocumentCombo>();
        /// <summary>
        /// No method of this class sets or reads this flag.
        /// </summary>
        public bool CurrentLangISDefault { get; set; }

        public async Task GetEquityStatements()
        {
            EquityStatements = (await httpClientHelper.Get<List<EquityStatement>>("api/EquityStatement", true)) ?? new List<EquityStatement>();
        }

        public async Task GetLineTypes()
        {
            EquityLineTypes = (await httpClientHelper.Get<List<EquityLineType>>("api/EquityStatement/LineTypes", true)) ?? new List<EquityLineType>();
        }

        public async Task GetAccounts()
        {
            // Passes SearchString with no value, so the leaf accounts come back unfiltered.
            Accounts = (await httpClientHelper.Get<List<AccountCombo>>("api/ChartOfAccounts/Leaves?SearchString=", true)) ?? new List<AccountCombo>();
        }

        public async Task GetDocumentTypes()
        {
            DocumentTypes = (await httpClientHelper.Get<List<DocumentCombo>>("api/EquityStatement/DocumentTypes", true)) ?? new List<DocumentCombo>();
        }

        public async Task<string> AddSatatment(EquityStatement statement)
        {
            // The added statement returned by Add is dropped, and the message is returned as soon
            // as this await completes; a failed call reaches the caller only if Add throws.
            await httpClientHelper.Add<EquityStatement, EquityStatement>("api/EquityStatement", statement, true);
            return "Saved Successfully";
        }

        public async Task<string> EditStatement(EquityStatement statement)
        {
            // The URL takes statement.Id, so the statement passed in must already carry the id of
            // an existing line.
            await httpClientHelper.Update<EquityStatement, EquityStatement>($"api/EquityStatement/{statement.Id}", statement, true);
            return "Updated Successfully";
        }

        public async Task<string> DeleteSatatment(short id)
        {
            // The id is a short, matching the key type this endpoint is called with.
            await httpClientHelper.Delete($"api/EquityStatement/{id}", true);
            return "Deleted Successfully";
        }
    }
}
