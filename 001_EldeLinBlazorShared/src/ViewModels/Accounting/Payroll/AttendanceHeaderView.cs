/*
 * Holds an attendance record of a month with its employees' lines, and also serves as the client
 * for api/Attendance: the paged list, one record by id or by code, adding, editing and changing
 * status. The HTTP methods must be called on an instance built with the HttpClientHelper
 * constructor, because the parameterless one leaves httpClientHelper null. Every call passes true
 * as the helper's last argument.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll
{
    /// <summary>
    /// An attendance record of a month (optionally of one cost centre) with its employees' lines.
    /// The attendance and payslip screens also inject it to read and store the records through
    /// api/Attendance.
    /// </summary>
    public class AttendanceHeaderView
    {
        private readonly HttpClientHelper httpClientHelper;

        public AttendanceHeaderView()
        {
        }

        public AttendanceHeaderView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public int Id { get; set; }
        public string AttendanceCode { get; set; }
        public DateTime Date { get; set; }
        public byte? Month { get; set; }
        public short? Year { get; set; }
        public int? CostCentreId { get; set; }
        public string CostCentreName { get; set; }
        public string Notes { get; set; }
        public byte? StatusId { get; set; }
        public string StatusName { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new record's lines can be added without a null check.
        /// </summary>
        public List<AttendanceDtailsView> AttendanceDetails { get; set; } = new();

        public async Task<AttendanceHeaderView> Get(int Id)
        {
            return await httpClientHelper.Get<AttendanceHeaderView>($"api/Attendance/{Id}", true);
        }

        public async Task<PagedList<AttendanceHeaderView>> GetAll(PaginationParams paginationParams)
        {
            // A null SearchString is sent as empty, and the text is escaped so spaces or an
            // ampersand cannot break the query. PageNumber and PageSize are sent as given.
            return await httpClientHelper.Get<PagedList<AttendanceHeaderView>>($"api/Attendance/Paged?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }

        /// <summary>
        /// The record with this code, as a payslip batch takes it over.
        /// </summary>
        public async Task<AttendanceHeaderView> RetrieveAttendance(string AttendanceCode)
        {
            // The ?? string.Empty step keeps Uri.EscapeDataString from throwing when the code is
            // null.
            return await httpClientHelper.Get<AttendanceHeaderView>($"api/Attendance/Retrieve?AttendanceCode={Uri.EscapeDataString(AttendanceCode ?? string.Empty)}", true);
        }

        public async Task<AttendanceHeaderView> AddAttendance(AttendanceHeaderView attendance)
        {
            return await httpClientHelper.Add<AttendanceHeaderView, AttendanceHeaderView>("api/Attendance", attendance, true);
        }

        public async Task<AttendanceHeaderView> Edit(int Id, AttendanceHeaderView attendance)
        {
            // The id goes in the route and the whole record in the body. The server's answer is
            // returned, and this instance is not changed.
            return await httpClientHelper.Update<AttendanceHeaderView, AttendanceHeaderView>($"api/Attendance/{Id}", attendance, true);
        }

        /// <summary>
        /// Posts (2) or deletes (0) the record.
        /// </summary>
        public async Task ChangeAtendanceStatus(byte StatusId, int Id)
        {
            // The status goes as a query value with no body; for example, StatusId 2 and Id 7 give
            // api/Attendance/7/Status?StatusId=2.
            await httpClientHelper.Update<AttendanceHeaderView>($"api/Attendance/{Id}/Status?StatusId={StatusId}", true);
        }
    }
}
