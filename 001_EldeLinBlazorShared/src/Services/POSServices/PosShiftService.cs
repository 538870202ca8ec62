/*
 * Client for point-of-sale shifts. It loads, lists, opens and closes shifts, and drives a user's
 * session within a shift through create, start, reconcile and end, each step being an
 * HttpClientHelper call to a route under api/Shifts. Session calls send a ShiftUserView and get
 * back the view or, for reconcile and end, an EndShiftResponseDto. Two local helpers sort a time
 * string into a part of the day, with LanguageHelper choosing the label's language.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;



namespace EldeLin.Blazor.Shared.Services.POSServices
{
    public class PosShiftService
    {
        private readonly HttpClientHelper httpClientHelper;

        /// <summary>
        /// Read for its IsRTL flag, which GetPartOfDay uses to choose between the right-to-left
        /// label and the English one.
        /// </summary>
        private readonly LanguageHelper _languageHelper;

        public PosShiftService(HttpClientHelper httpClientHelper, LanguageHelper languageHelper)
        {
            this.httpClientHelper = httpClientHelper;
            _languageHelper = languageHelper;
        }



        public async Task<ShiftView> GetShifts()
        {
            return await httpClientHelper.Get<ShiftView>("api/Shifts", true);
        }

        public async Task<IEnumerable<global::EldeLin.Blazor.Shared.ViewModels.POS.PosLoginView>> GetConnectionStrings(int ShiftId)
        {
            return await httpClientHelper.Get<IEnumerable<PosLoginView>>($"api/Shifts/PosLogins?ShiftId={ShiftId}", true);
        }
        /// <summary>
        /// An id of 0 returns null at once without any request, so callers must check for null
        /// before enumerating. Any other id goes to the RemoveDuplicatesPosLogins route.
        /// </summary>
        public async Task<IEnumerable<global::EldeLin.Blazor.Shared.ViewModels.POS.PosLoginView>> RemoveDuplicateConnectionStrings(int ShiftId)
        {
            if (ShiftId == 0)
            {
                return null;
            }
            return await httpClientHelper.Get<IEnumerable<PosLoginView>>($"api/Shifts/RemoveDuplicatesPosLogins?ShiftId={ShiftId}", true);
        }

        /// <summary>
        /// The search text is escaped with Uri.EscapeDataString and a null search becomes an empty
        /// string, so "a b" is sent as SearchString=a%20b. Page number and size go into the query
        /// as given.
        /// </summary>
        public async Task<PagedList<DetailedUserShiftView>> GetAllShifts(PaginationParams paginationParams)
        {
            return await httpClientHelper.Get<PagedList<DetailedUserShiftView>>($"api/Shifts/AllShifts?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
        }

        public async Task<ShiftView> GetShift(int Id)
        {
            return await httpClientHelper.Get<ShiftView>($"api/Shifts/{Id}", true);
        }
        public async Task<ShiftView> GetLocationShift()
        {
            return await httpClientHelper.Get<ShiftView>($"api/Shifts/ActiveLocationShift", true);
        }
        public async Task<ShiftUserView> CheckUserShift(int UserID)
        {
            return await httpClientHelper.Get<ShiftUserView>($"api/Shifts/CheckIfConcurrentShift/{UserID}", true);
        }

        public async Task<ShiftUserView> GetUserShift(int UserID, int ShiftId, int ShiftUserId)
        {
            return await httpClientHelper.Get<ShiftUserView>($"api/Shifts/{UserID}/{ShiftId}/{ShiftUserId}", true);
        }

        /// <summary>
        /// No body is sent; the new shift comes entirely from what the server returns.
        /// </summary>
        public async Task<ShiftView> CreateShift()
        {
            return await httpClientHelper.Add<ShiftView>($"api/Shifts", true);
        }

        public async Task<ShiftView> CloseShift(int Id)
        {
            return await httpClientHelper.Update<ShiftView>($"api/Shifts/{Id}", true);
        }

        /// <summary>
        /// Posts to the bare api/Shifts route. Update, delete, start, reconcile and end each use
        /// their own sub-route with the same ShiftUserView body.
        /// </summary>
        public async Task<ShiftUserView> CreateUserSesion(ShiftUserView shiftUser)
        {
            return await httpClientHelper.Update<ShiftUserView, ShiftUserView>("api/Shifts", shiftUser, true);
        }

        public async Task<ShiftUserView> UpdateUserSesion(ShiftUserView shiftUser)
        {
            return await httpClientHelper.Update<ShiftUserView, ShiftUserView>("api/Shifts/Update", shiftUser, true);
        }
        public async Task<ShiftUserView> DeleteUserSesion(ShiftUserView shiftUser)
        {
            return await httpClientHelper.Update<ShiftUserView, ShiftUserView>("api/Shifts/Delete", shiftUser, true);
        }

        public async Task<ShiftUserView> StartUserSesion(ShiftUserView shiftUser)
        {
            return await httpClientHelper.Update<ShiftUserView, ShiftUserView>("api/Shifts/StartShift", shiftUser, true);
        }

        /// <summary>
        /// Unlike the other session calls, reconcile and end return an EndShiftResponseDto rather
        /// than the session view.
        /// </summary>
        public async Task<EndShiftResponseDto> ReconcilUserSesion(ShiftUserView shiftUser)
        {
            return await httpClientHelper.Update<EndShiftResponseDto, ShiftUserView>("api/Shifts/ReconcilShift", shiftUser, true);
        }

        public async Task<EndShiftResponseDto> EndUserSesion(ShiftUserView shiftUser)
        {
            return await httpClientHelper.Update<EndShiftResponseDto, ShiftUserView>("api/Shifts/EndShift", shiftUser, true);
        }

        public async Task<CompanyCurrencyView> GetCurrencyFormat()
        {
            return await httpClientHelper.Get<CompanyCurrencyView>($"api/PosDownloads/CompanyCurrencyInfo", true);
        }



        /// <summary>
        /// Parses with DateTime.TryParse, which uses the current culture, then groups the hour:
        /// 0–11 morning, 12–17 afternoon, 18–20 evening and 21–23 night. For example, "14:30" gives
        /// the afternoon label, "20:59" gives evening and "21:00" gives night. Unparsable text
        /// returns an invalid-format message instead of throwing.
        /// </summary>
        public string GetPartOfDay(string timeString)
        {
            bool isRtl = _languageHelper.IsRTL;
            // Parse the time string
            if (DateTime.TryParse(timeString, out DateTime time))
            {
                int hour = time.Hour;

                if (hour >= 0 && hour < 12)
                    return isRtl ? "مناوبة صباحية" : "Morning Shift"; // Morning
                else if (hour >= 12 && hour < 18)
                    return isRtl ? "مناوبة بعد الظهر" : "Afternoon Shift"; // Afternoon
                else if (hour >= 18 && hour < 21)
                    return isRtl ? "المناوبة المسائية" : "Evening Shift"; // Evening
                else
                    return isRtl ? "المناوبة الليلية" : "Night Shift"; // Night
            }
            else
            {
                return isRtl ? "تنسيق الوقت غير صالح" : "Invalid Time Format"; // Handle invalid time format
            }
        }

        /// <summary>
        /// Uses the same hour groups as GetPartOfDay but merges them: hours 0–17 and unparsable
        /// text give true, and hours 18–23 give false, so "17:59" returns true and "18:00" returns
        /// false.
        /// </summary>
        public bool GetPartOfDayBool(string timeString)
        {
            bool isRtl = _languageHelper.IsRTL;
            // Parse the time string
            if (DateTime.TryParse(timeString, out DateTime time))
            {
                int hour = time.Hour;

                if (hour >= 0 && hour < 12)
                    return true; // Morning
                else if (hour >= 12 && hour < 18)
                    return true; // Afternoon
                else if (hour >= 18 && hour < 21)
                    return false; // Evening
                else
                    return false; // Night
            }
            else
            {
                return true; // return true as morning
            }
        }


    }
}
