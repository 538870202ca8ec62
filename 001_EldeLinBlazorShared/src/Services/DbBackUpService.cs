/*
 * Wraps the database back-up endpoints for the Blazor client. Each method builds one fixed
 * api/DbBackUp route, hands it to the injected HttpClientHelper, and returns whatever that helper
 * yields. No state is kept between calls, so they can be made in any order.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Client for api/DbBackUp: the database back-up settings and schedules, and an immediate
    /// back-up.
    /// </summary>
    public class DbBackUpService
    {
        /// <summary>
        /// The only dependency. It is set once in the constructor and used by every method.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public DbBackUpService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<bool> GenerateBackUp()
        {
            // Add is called with only the route and the flag and no body. The bool it yields is
            // passed back as the outcome of the back-up request.
            return await httpClientHelper.Add<bool>("api/DbBackUp/Generate", true);
        }

        public async Task<List<BackUpFrequencyType>> GetBackUpOptions()
        {
            return await httpClientHelper.Get<List<BackUpFrequencyType>>("api/DbBackUp/Options", true);
        }

        public async Task<BackUpSettings> GetBackUpSettings()
        {
            return await httpClientHelper.Get<BackUpSettings>("api/DbBackUp/Settings", true);
        }

        public async Task<BackUpSettings> UpdateBackUpSettings(BackUpSettings backUpSettings)
        {
            // The whole settings object is sent. The BackUpSettings that comes back is returned to
            // the caller unchanged.
            return await httpClientHelper.Update<BackUpSettings, BackUpSettings>("api/DbBackUp/Settings", backUpSettings, true);
        }

        public async Task<BackUpSchedule> GetFullBackUpSchedules()
        {
            // Full and differential schedules are read from two separate routes but share the
            // BackUpSchedule shape. That is why one UpdateBackUpSchedules serves both.
            return await httpClientHelper.Get<BackUpSchedule>("api/DbBackUp/Schedules/Full", true);
        }

        public async Task<BackUpSchedule> GetDiffBackUpSchedules()
        {
            return await httpClientHelper.Get<BackUpSchedule>("api/DbBackUp/Schedules/Differential", true);
        }

        /// <summary>
        /// Saves a full or differential schedule; the schedule says which.
        /// </summary>
        public async Task<BackUpSchedule> UpdateBackUpSchedules(BackUpSchedule backUpSchedule)
        {
            return await httpClientHelper.Update<BackUpSchedule, BackUpSchedule>("api/DbBackUp/Schedules", backUpSchedule, true);
        }
    }
}
