using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// A job position of the payroll. The payroll screens also inject it to read and store the
    /// positions through api/Job.
    /// </summary>
    public class JobView
    {
        private readonly HttpClientHelper httpClientHelper;

        public JobView()
        {
        }

        public JobView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public byte Id { get; set; }
        public string JobName { get; set; }
        public string JobDescription { get; set; }
        public Guid Tempkey { get; set; } = Guid.NewGuid();

        public async Task<IEnumerable<JobView>> Get()
        {
            return await httpClientHelper.Get<IEnumerable<JobView>>("api/Job", true);
        }

        public async Task<JobView> Add(JobView job)
        {
            return await httpClientHelper.Add<JobView, JobView>("api/Job", job, true);
        }

        public async Task<JobView> Update(byte Id, JobView job)
        {
            return await httpClientHelper.Update<JobView, JobView>($"api/Job/{Id}", job, true);
        }

        /// <summary>
        /// Answers with the outcome's text, which the screen looks up in its dictionary.
        /// </summary>
        public async Task<string> Delete(byte Id)
        {
            return await httpClientHelper.Delete<string>($"api/Job/{Id}", true);
        }
    }
}
