/*
 * Wraps the CRM agent endpoints: the current user's agent record, open sessions, dashboard card
 * counts, level and level-role lookups, a duplicate check, and adding or updating an agent. Each
 * method sends one request and returns what the server returns, with no state kept.
 * AddSupportAgent does no duplicate check on this side, so CheckForAgentDuplication is the call
 * that tells whether an employee is already an agent.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services.CRMServices
{
    /// <summary>
    /// Client for api/CRMAgents: support agents, their levels and roles, and the open sessions.
    /// </summary>
    public class CRMAgentsService
    {
        private readonly HttpClientHelper httpClientHelper;

        public CRMAgentsService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        /// <summary>
        /// The signed-in user's agent record; null when the user is no agent.
        /// </summary>
        public async Task<SupportAgentView> GetSupportAgentInfo()
        {
            return await httpClientHelper.Get<SupportAgentView>("api/CRMAgents/Current", true);
        }

        public async Task<List<CrmAgentSessionView>> GetAgentSessions()
        {
            return await httpClientHelper.Get<List<CrmAgentSessionView>>("api/CRMAgents/Sessions", true);
        }

        public async Task<CrmDashBoardCountView> GetCardsData()
        {
            // All dashboard counts come back in one object, so the cards load with a single
            // request.
            return await httpClientHelper.Get<CrmDashBoardCountView>("api/CRMAgents/Cards", true);
        }

        public async Task<List<LevelLookUpView>> GetLevelLookUp()
        {
            return await httpClientHelper.Get<List<LevelLookUpView>>("api/CRMAgents/Levels", true);
        }

        public async Task<List<LevelRoleLookUpView>> GetLevelRoleLookUp()
        {
            return await httpClientHelper.Get<List<LevelRoleLookUpView>>("api/CRMAgents/LevelRoles", true);
        }

        /// <summary>
        /// True when the employee is an agent already.
        /// </summary>
        public async Task<bool> CheckForAgentDuplication(int EmployeeId)
        {
            return await httpClientHelper.Get<bool>($"api/CRMAgents/Exists/{EmployeeId}", true);
        }

        public async Task<SupportAgentView> AddSupportAgent(SupportAgentView agent)
        {
            // Nothing here checks for an existing agent first; that answer comes only from
            // CheckForAgentDuplication.
            return await httpClientHelper.Add<SupportAgentView, SupportAgentView>("api/CRMAgents", agent, true);
        }

        public async Task<SupportAgentView> UpdateSupportAgent(SupportAgentView agent)
        {
            // The agent goes to the base route, so which agent changes rests on the body.
            return await httpClientHelper.Update<SupportAgentView, SupportAgentView>("api/CRMAgents", agent, true);
        }
    }
}
