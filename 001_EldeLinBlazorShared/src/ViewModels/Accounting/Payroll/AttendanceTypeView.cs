using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// A kind of attendance (full time, part time...) with its working hours a day. The payroll
    /// screens also inject it to read and store the kinds through api/AttendanceType.
    /// </summary>
    public class AttendanceTypeView
    {
        private readonly HttpClientHelper httpClientHelper;

        public AttendanceTypeView()
        {
        }

        public AttendanceTypeView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public byte Id { get; set; }
        public string TypeName { get; set; }
        public byte? DayWorkHours { get; set; }

        public async Task<IEnumerable<AttendanceTypeView>> Get()
        {
            return await httpClientHelper.Get<IEnumerable<AttendanceTypeView>>("api/AttendanceType", true);
        }

        public async Task<AttendanceTypeView> Add(AttendanceTypeView attendanceType)
        {
            return await httpClientHelper.Add<AttendanceTypeView, AttendanceTypeView>("api/AttendanceType", attendanceType, true);
        }

        public async Task Delete(byte Id)
        {
            await httpClientHelper.Delete($"api/AttendanceType/{Id}", true);
        }
    }
}
