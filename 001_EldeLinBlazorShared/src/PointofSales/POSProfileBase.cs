/*
 * Backs a Blazor page for editing one point-of-sale profile, chosen by the Id parameter. The page
 * loads the profile, payment types, currencies, denominations, default opening balance and the
 * location's active shift in a fixed order, then stores cloned copies of the loaded data as a
 * baseline. Edit handlers change the live objects and set change flags. Discard rebuilds the live
 * data from the baseline. Save checks policy changes against the active shift and other required
 * settings, writes through the services, and then takes a new baseline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.helper;
using Blazored.Toast.Services;

namespace EldeLin.Blazor.Shared.PointofSales
{
    /// <summary>
    /// Page base class. The live state is posProfile plus the denomination and currency lists, and
    /// the Temp fields hold the cloned baseline that discard restores and save compares against.
    /// </summary>
    public class PosProfileBase : ComponentBase
    {
        public List<CustomerServiceDeviceView> TempCustomerServiceDevice { get; set; } = new List<CustomerServiceDeviceView>();
        public List<PaymentType> paymentTypes { get; set; } = new List<PaymentType>();
        public SfMultiSelect<List<string>, PaymentType> PaySelect { get; set; } = new SfMultiSelect<List<string>, PaymentType>();
        public PosProfileView posProfile { get; set; } = new PosProfileView();
        /// <summary>
        /// Baseline clones set by CopyProfile. Edits never touch them directly, so ConfirmSave can
        /// compare live policies with them and ConfirmDiscard can rebuild from them.
        /// </summary>
        public PosProfileView TempPosProfieView { get; set; } = new PosProfileView();
        public List<PosProfilePaymentView> TempPosProfilePayments { get; set; } = new List<PosProfilePaymentView>();
        public List<PosProfilePolicyView> TempPosProfilePolicies { get; set; } = new List<PosProfilePolicyView>();
        public List<PosProfileProductView> TempPosProfileProducts { get; set; } = new List<PosProfileProductView>();
        public PosDeliveryProfileView TempPosDeliveryProfile { get; set; } = new PosDeliveryProfileView();
        /// <summary>
        /// Field-by-field copy of the opening-balance rows. ConfirmDiscard copies its counts back
        /// into the live rows by index.
        /// </summary>
        private List<PosOpeningBalanceByDenominationView> TempDenominationCount = new List<PosOpeningBalanceByDenominationView>();


        public SfGrid<PosProfilePolicyView> PolicyGrid { get; set; } = new SfGrid<PosProfilePolicyView>();
        [Inject]
        public PosProfileService posProfileService { get; set; }
        [Inject]
        public PosLoyaltyPgrmService posRoyaltyPgrmService { get; set; }
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        public Dictionary<string, string> Dictionary { get; set; }
        [Inject]
        public PosShiftService posShiftService { get; set; }
        [Inject]
        public ConcilReportService concilReportService { get; set; }
        [Inject]
        public CurrencyDenominationService currencyDenominationService { get; set; }
        public ShiftView LocationActiveShift { get; set; }
        [Inject]
        public IToastService toastService { get; set; }
        [Parameter]
        public int Id { get; set; }
        /// <summary>
        /// Set by every edit handler through ChangeHasOccured and cleared only by a successful save
        /// or a discard.
        /// </summary>
        public bool ChangeOccured { get; set; }
        /// <summary>
        /// Set only by CountDenomination. It decides whether ConfirmSave sends the opening balance
        /// and whether an active shift blocks the save.
        /// </summary>
        public bool DenominationChangeOccured { get; set; }
        public bool ShowAlertDialogBox { get; set; }
        public string AlertMessage { get; set; } = string.Empty;
        public string NavgationUrl { get; set; } = "PosProfile";
        public bool ShowConfirmationDialogBox { get; set; }

        public bool ShowDiscardDialogBox { get; set; }
        public bool ShowDenominationsDialogBox { get; set; }
        public string ConfirmationMessage { get; set; } = "Are You Sure? You Want To Discard The Changes.";
        public List<string> Types { get; set; } = new List<string>();
        public List<UserLocationAccessView> UserLocations { get; set; } = new List<UserLocationAccessView>();
        public List<PosOpeningBalanceByDenominationView> DenominationCount { get; set; } = new List<PosOpeningBalanceByDenominationView>();
        public List<CurrencyView> AllPosCurrencies { get; set; } = new List<CurrencyView>();
        public List<CurrencyView> SelectedPosCurrencies { get; set; } = new List<CurrencyView>();
        public List<CurrencyView> TempSelectedPosCurrencies { get; set; } = new List<CurrencyView>();
        public List<CurrencyView> PosDenominations { get; set; } = new List<CurrencyView>();
        public CurrencyView CompanyCurrencyDenominations { get; set; } = new CurrencyView();
        public double TotalOpeningBalance { get; set; }
        public bool IsRender { get; set; }
        public bool ShowLoadingSpinner { get; set; }
        public SfSlider<int[]> DeliverySlider { get; set; } = new SfSlider<int[]>();
        /// <summary>
        /// Start and end of the delivery window in milliseconds since midnight, each shifted 15
        /// minutes later than the stored time.
        /// </summary>
        public int[] SliderValues;
        public int[] InvoiceDesigner = new[] { 11, 13, 14, 39, 40, 41 };
        public int[] Configration = new[] { 17, 19, 20 };
        public int[] NoShow = new[] { 22, 30, 33, 35, 36 };
        public CompanyCurrencyView CurrencyFormat { get; set; }

        #region Loaading Data

        /// <summary>
        /// The load steps depend on each other in order. The profile call also fetches
        /// CurrencyFormat, which LoadCurrencyData needs to find the main currency. That currency's
        /// denominations seed the default opening balance when none is saved. CopyProfile runs last
        /// so the baseline holds all loaded data. Any failure is rethrown wrapped with the original
        /// as its inner exception.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {

            try
            {
                Dictionary = await DictionaryService.GetDictionary(238);
                ShowLoadingSpinner = true;
                UserLocations = await GetUserLocations();

                // Only requests navigation when the user cannot access this location. The
                // remaining load steps still run afterwards.
                ValidateUserLocationExists();
                await LoadPaymentTypeAndProfile();
                await LoadCurrencyData();
                await LoadOpeningBalanceData();
                await LoadPosCurrencies();
                LoadDeliveryTimeSlider();
                LocationActiveShift = await posShiftService.GetLocationShift();
                ShowLoadingSpinner = false;
                IsRender = true;
                CopyProfile();
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred in OnParametersSetAsync.", ex);
            }
           
        }

        /// <summary>
        /// Passes true to the access service and materialises the result so the later lookup by
        /// LocationId can enumerate it.
        /// </summary>
        private async Task<List<UserLocationAccessView>> GetUserLocations()
        {
            var userLocationView = await UserLocationAccessService.GetUserLocations(true);
            return userLocationView.ToList();
        }

        private void ValidateUserLocationExists()
        {
            if (!UserLocations.Any(v => v.LocationId == Id))
            {
                NavigationManager.NavigateTo(NavgationUrl);
            }
        }

        /// <summary>
        /// Starts the payment-type request before awaiting the profile, so the two calls overlap.
        /// Types holds the names of the profile's payments, which the multiselect uses as its
        /// selected values.
        /// </summary>
        private async Task LoadPaymentTypeAndProfile()
        {
            Task<IEnumerable<PaymentType>> paymentTypesTask = posProfileService.GetPaymentType();
            posProfile = await posProfileService.GetProfile((short)Id);
            paymentTypes = (await paymentTypesTask).ToList();
            Types = posProfile.PosProfilePayments.Select(v => v.PaymentTypeName).ToList();
            CurrencyFormat = await concilReportService.GetCompanyCurrrency();
        }

        /// <summary>
        /// Sorts each currency's denominations by ascending value, so the rows built from them are
        /// in that order. CompanyCurrencyDenominations becomes null when no POS currency matches
        /// the main currency id.
        /// </summary>
        private async Task LoadCurrencyData()
        {
            PosDenominations = (await currencyDenominationService.GetPosCurrencies()).ToList();
            PosDenominations?.ForEach(currency => { currency.PosCurrencyDenominations = currency.PosCurrencyDenominations?.OrderBy(v => v.DenominationValue).ToList(); });
            CompanyCurrencyDenominations = PosDenominations.FirstOrDefault(v => v.Id == CurrencyFormat.MainCurrencyId);
        }

        /// <summary>
        /// With no saved balance, one zero-count row is built for each main-currency denomination,
        /// so the total stays at its current value. If there is no main currency, the list is
        /// empty, and ShowDenominations then blocks its dialog. A saved balance is used as is, and
        /// its total is the sum of count times value.
        /// </summary>
        private async Task LoadOpeningBalanceData()
        {
            var denominations = await posProfileService.GetDefaultOpeningBalance(posProfile.Id);

            if (denominations == null || !denominations.Any())
            {
                DenominationCount = CompanyCurrencyDenominations?.PosCurrencyDenominations
                    ?.Select(currency => new PosOpeningBalanceByDenominationView()
                    {
                        Id = 0,
                        PosProfileId = posProfile.Id,
                        PosCurrencyDenominationsId = currency.Id,
                        DenominationValue = currency.DenominationValue,
                        DenominationUnit = currency.DenominationUnit,
                        Count = 0
                    }).ToList() ?? new List<PosOpeningBalanceByDenominationView>();
            }
            else
            {
                DenominationCount = denominations.ToList();
                TotalOpeningBalance = DenominationCount.Sum(v => v.Count * v.DenominationValue);
            }
        }

        /// <summary>
        /// Loads every available POS currency and the currently selected ones. Only the selected
        /// list is cloned into the baseline and saved.
        /// </summary>
        private async Task LoadPosCurrencies()
        {
            AllPosCurrencies = (await posProfileService.GetAllPosCurrencies()).ToList();
            SelectedPosCurrencies = (await posProfileService.GetSelectedPosCurrencies()).ToList();
        }

        /// <summary>
        /// Only the time of day is used. For example, a stored start of 9:00 becomes 9:15, which is
        /// 33,300,000 ms. TooltipChange takes the 15 minutes back off.
        /// </summary>
        private void LoadDeliveryTimeSlider()
        {
            SliderValues = new int[] { (int)posProfile.PosDeliveryPolicies.DeliveryStartDate.AddMinutes(15).TimeOfDay.TotalMilliseconds, (int)posProfile.PosDeliveryPolicies.DeliveryEndDate.AddMinutes(15).TimeOfDay.TotalMilliseconds };
        }

        /// <summary>
        /// Called after loading and after each successful save. Every collection is cloned item by
        /// item, so later edits to posProfile leave the baseline unchanged.
        /// </summary>
        private void CopyProfile()
        {
            TempPosProfieView = posProfile.Clone();
            TempPosProfilePayments = posProfile.PosProfilePayments.Select(v => v.Clone()).ToList();
            TempPosProfileProducts = posProfile.PosProfileProducts.Select(v => v.Clone()).ToList();
            TempPosProfilePolicies = posProfile.PosProfilePolicies.Select(v => v.Clone()).ToList();
            TempSelectedPosCurrencies = SelectedPosCurrencies.Select(v => v.Clone()).ToList();
            TempCustomerServiceDevice = posProfile.CustomerServiceDevices.Select(v => v.Clone()).ToList();
            TempPosDeliveryProfile = posProfile.PosDeliveryPolicies.Clone();
            TempDenominationCount = DenominationCount.Select(v => new PosOpeningBalanceByDenominationView()
            {
                Id = v.Id,
                PosProfileId = v.PosProfileId,
                PosCurrencyDenominationsId = v.PosCurrencyDenominationsId,
                DenominationValue = v.DenominationValue,
                DenominationUnit = v.DenominationUnit,
                Count = v.Count
            }).ToList();
        }
        #endregion Loaading Data
        #region Save Data
        /// <summary>
        /// Only opens the confirmation dialog. The actual work runs in ConfirmSave. Reset first
        /// closes any other dialog.
        /// </summary>
        public void Save()
        {
            Reset();
            ConfirmationMessage = "Are You Sure? You Want To Save The Changes.";
            ShowConfirmationDialogBox = true;
        }

        /// <summary>
        /// Grid edits still in progress are committed first, so the policy comparison sees them.
        /// Each flag is true when a policy's active state now differs from the baseline. When an
        /// alert blocks the save, the live edits and change flags are kept, so the user can adjust
        /// them and try again.
        /// </summary>
        public async Task ConfirmSave()
        {

            ShowConfirmationDialogBox = false;

            await PolicyGrid.EndEditAsync();
            var stockByChanged = posProfile.PosProfilePolicies.Any(policy => policy.PolicyId == 1 && policy.IsActive) != TempPosProfilePolicies.Any(policy => policy.PolicyId == 1 && policy.IsActive);
            var orderBackDays = posProfile.PosProfilePolicies.Any(policy => policy.PolicyId == 22 && policy.IsActive) != TempPosProfilePolicies.Any(policy => policy.PolicyId == 22 && policy.IsActive);
            var currencyNotMatched = posProfile.PosProfilePolicies.Any(policy => policy.PolicyId == 30 && policy.IsActive) != TempPosProfilePolicies.Any(policy => policy.PolicyId == 30 && policy.IsActive);
            var loyaltyNotMatched = posProfile.PosProfilePolicies.Any(policy => policy.PolicyId == 31 && policy.IsActive) != TempPosProfilePolicies.Any(policy => policy.PolicyId == 31 && policy.IsActive);

            // A change to policy 1 is checked before the others, so it gets its own message.
            if (stockByChanged && LocationActiveShift != null)
            {
                AlertMessage = Dictionary["'Update Inventory Stock' Policy Can't Be Updated During An Active Shift"];
                ShowAlertDialogBox = true;
            }
            else if ((orderBackDays || currencyNotMatched || DenominationChangeOccured) && LocationActiveShift!=null)
            {
                AlertMessage = Dictionary["Shift Policies Can't Be Updated During An Active Shift"];
                ShowAlertDialogBox = true;
            }

            else
            {
                // Only a currency with an empty denomination list fails this check. A null list
                // gives a null count, which does not equal 0.
                if (currencyNotMatched)
                {
                    var Currencyvalid = PosDenominations.Any(v => v.PosCurrencyDenominations?.Count ==0);
                    if (Currencyvalid)
                    {
                        AlertMessage = Dictionary["Please provide the currency denominations for the POS currencies that are missing entries in the system"];
                        ShowAlertDialogBox = true;
                        return;
                    }

                }
                if (loyaltyNotMatched)
                {
                    var loyaltySettings= await posRoyaltyPgrmService.GetLoyaltyPgrmSettings();
                    if(loyaltySettings == null)
                    {
                        AlertMessage = Dictionary["Kindly furnish the absent entries in the system's Loyalty Settings."];
                        ShowAlertDialogBox = true;

                        return;
                    }

                }
            
                // Device rows missing either a name or an IP address, such as blank rows added by
                // AddNewDevice, are dropped before the profile is sent.
                posProfile.CustomerServiceDevices.RemoveAll(v => string.IsNullOrEmpty(v.DeviceName) || string.IsNullOrEmpty(v.DeviceIpAddress));
                await posProfileService.UpdateProfile(posProfile);
                await posProfileService.UpdatePosCurrencies(SelectedPosCurrencies);
                // The opening balance is written only after counts were recalculated. This keeps
                // the zero-count default rows from being stored just because the profile was
                // saved.
                if (DenominationChangeOccured)
                {
                    await posProfileService.UpdateDefaultOpeningBalance(Id, DenominationCount);
                }

            
                // The saved state becomes the new baseline, so a later discard returns to it
                // rather than to the first load.
                CopyProfile();
                ChangeOccured = false;
                DenominationChangeOccured = false;
                toastService.ShowSuccess(Dictionary["Changes Have Been Saved Successfully"]);
            }
        }

        #endregion Save Data
        #region Discard Data
        /// <summary>
        /// Opens the discard dialog. ConfirmDiscard does the restore.
        /// </summary>
        public void Discard()
        {
            Reset();
            ConfirmationMessage = "Are You Sure? You Want To Discard The Changes.";
            ShowDiscardDialogBox = true;
        }

        /// <summary>
        /// The baseline is cloned again rather than assigned, so it stays separate from the
        /// restored live objects. The slider gets the same +15-minute offset that
        /// LoadDeliveryTimeSlider applies.
        /// </summary>
        public async Task ConfirmDiscard()
        {
            ShowDiscardDialogBox = false;
            posProfile = TempPosProfieView.Clone();
            posProfile.PosProfilePayments = TempPosProfilePayments.Select(v => v.Clone()).ToList();
            posProfile.PosProfileProducts = TempPosProfileProducts.Select(v => v.Clone()).ToList();
            posProfile.PosProfilePolicies = TempPosProfilePolicies.Select(v => v.Clone()).ToList();
            posProfile.CustomerServiceDevices = TempCustomerServiceDevice.Select(v => v.Clone()).ToList();
            SelectedPosCurrencies = TempSelectedPosCurrencies.Select(v => v.Clone()).ToList();
            posProfile.PosDeliveryPolicies = TempPosDeliveryProfile.Clone();
            SliderValues = new int[] { (int)TempPosDeliveryProfile.DeliveryStartDate.AddMinutes(15).TimeOfDay.TotalMilliseconds, (int)TempPosDeliveryProfile.DeliveryEndDate.AddMinutes(15).TimeOfDay.TotalMilliseconds };
            ChangeOccured = false;
            // Counts are copied into the existing rows by position instead of replacing the list,
            // and only up to the shorter of the two lists. The total is then recalculated, for
            // example 3 × 20 + 2 × 5 = 70.
            for (int i = 0; i < DenominationCount.Count && i < TempDenominationCount.Count; i++)
            {
                DenominationCount[i].Count = TempDenominationCount[i].Count;
            }
            TotalOpeningBalance = DenominationCount.Sum(v => v.Count * v.DenominationValue);
            DenominationChangeOccured = false;
            // The grid and the slider are refreshed so they show the restored policies and
            // delivery times.
            await PolicyGrid.Refresh();
            await DeliverySlider.RepositionAsync();
            StateHasChanged();
        }
        #endregion Discard Data
        /// <summary>
        /// Closes all three dialogs so that only the one opened next is visible.
        /// </summary>
        public void Reset()
        {
            ShowDiscardDialogBox = false;
            ShowConfirmationDialogBox = false;
            ShowAlertDialogBox = false;
        }

        #region Currency Type MultiSelect

        /// <summary>
        /// Finds the selected entry by Id. If none matches, Remove gets null and the list is left
        /// as it is.
        /// </summary>
        public void HandleRemoveCurrencyType(RemoveEventArgs<CurrencyView> args)
        {
            ChangeHasOccured();
            CurrencyView item = SelectedPosCurrencies.FirstOrDefault(p => p.Id == args.ItemData.Id);
            SelectedPosCurrencies.Remove(item);
        }

        /// <summary>
        /// Stores a new CurrencyView built from the dropdown item's fields instead of the item
        /// itself. An empty or null selection list is replaced by a new list before the add.
        /// </summary>
        public void HandleAddCurrencyType(SelectEventArgs<CurrencyView> args)
        {
            ChangeHasOccured();
            CurrencyView currency = new CurrencyView()
            {
                Id = args.ItemData.Id,
                CurrencyName = args.ItemData.CurrencyName,
                CurrencyFullName = args.ItemData.CurrencyFullName,
                Rate = args.ItemData.Rate,
                BaseUnit = args.ItemData.BaseUnit,
                Symbol = args.ItemData.Symbol,
                DecimalPlaces = args.ItemData.DecimalPlaces,
                Rounding = args.ItemData.Rounding,
                IsRight = args.ItemData.IsRight,
                Label = args.ItemData.Label,
                LabelSubUnit = args.ItemData.LabelSubUnit,
                ShowInProfiles = args.ItemData.ShowInProfiles,
            };
            if (SelectedPosCurrencies == null || SelectedPosCurrencies.Count == 0)
            {
                SelectedPosCurrencies = new List<CurrencyView>();
            }
            SelectedPosCurrencies.Add(currency);
        }
        #endregion
        #region Payment Types

        public void HandleRemovePaymentType(RemoveEventArgs<PaymentType> args)
        {
            ChangeHasOccured();
            // A payment type with Id 0 is matched by name instead, and every entry with that name
            // is removed.
            if (args.ItemData.Id == 0)
            {
                posProfile.PosProfilePayments.RemoveAll(a => a.PaymentTypeName == args.ItemData.PaymentTypeName);
            }
            else
            {
                PosProfilePaymentView item = posProfile.PosProfilePayments.FirstOrDefault(p => p.PaymentTypeId == args.ItemData.Id);
                posProfile.PosProfilePayments.Remove(item);
            }
        }

        /// <summary>
        /// Adds a payment with no id of its own, linked to this profile and to the chosen type. An
        /// existing entry for the same type is not checked for.
        /// </summary>
        public void HandleAddPaymentType(SelectEventArgs<PaymentType> args)
        {
            ChangeHasOccured();
            posProfile.PosProfilePayments.Add(new PosProfilePaymentView
            {
                PaymentTypeId = args.ItemData.Id,
                PosProfileId = posProfile.Id,
                PaymentTypeName = args.ItemData.PaymentTypeName,
            });
        }
        #endregion
        #region Profile Configration

        /// <summary>
        /// Runs on every edit. It also keeps policies 33 and 35 consistent: when both exist and 33
        /// is inactive, 35 is switched off, and the page re-renders so the change shows.
        /// </summary>
        public void ChangeHasOccured()
        {
            ChangeOccured = true;
            PosProfilePolicyView d1 = posProfile.PosProfilePolicies.FirstOrDefault(v => v.PolicyId == 33);
            PosProfilePolicyView d2 = posProfile.PosProfilePolicies.FirstOrDefault(v => v.PolicyId == 35);
            if (d1 != null && d2 != null)
            {

                if (!d1.IsActive && d2.IsActive)
                {
                    d2.IsActive = false;
                    StateHasChanged();
                }
            }

        }

        #endregion

        #region Denomination Changes

        /// <summary>
        /// Recomputes the total from every row and marks the denominations as changed. A recount
        /// with unchanged values still sets the flag.
        /// </summary>
        public void CountDenomination()
        {
            TotalOpeningBalance = 0;
            foreach (PosOpeningBalanceByDenominationView item in DenominationCount)
            {
                TotalOpeningBalance += (item.Count) * (item.DenominationValue);
            }
            DenominationChangeOccured = true;
            StateHasChanged();
        }

        /// <summary>
        /// The value is added as given, so -1 decrements and +1 increments. The total and the
        /// change flag are then updated through CountDenomination.
        /// </summary>
        public void MinusorPlusCurrencyCount(PosOpeningBalanceByDenominationView Currency, int value)
        {
            Currency.Count = Currency.Count + value;
            CountDenomination();
            StateHasChanged();
        }

        /// <summary>
        /// Only Enter or NumpadEnter recomputes the total. Other keys leave the total and the
        /// change flag untouched.
        /// </summary>
        public void Enter(KeyboardEventArgs e)
        {
            if (e.Code == "Enter" || e.Code == "NumpadEnter")
            {
                CountDenomination();
            }
        }


        #endregion

        #region  Delivery Policy Profile

        /// <summary>
        /// Lower bound of the slider: midnight, which is 0 ms.
        /// </summary>
        public double MinValue()
        {
            DateTime customTime = new DateTime(2023, 1, 1, 0, 0, 0);
            return customTime.TimeOfDay.TotalMilliseconds;
        }

        /// <summary>
        /// Upper bound of the slider: 23:59:59, which is 86,399,000 ms.
        /// </summary>
        public double MaxValue()
        {
            DateTime customTime = new DateTime(2023, 1, 1, 23, 59, 59);
            return customTime.TimeOfDay.TotalMilliseconds;
        }

        /// <summary>
        /// Labels each tick with the time of its raw millisecond value, for example 33,300,000
        /// shows as "9:15 AM". The 15-minute offset used by the tooltip is not applied here.
        /// </summary>
        public void TickesRendering(SliderTickEventArgs args)
        {
            TimeSpan ts = TimeSpan.FromMilliseconds(args.Value);
            DateTime dt = DateTime.Today.Add(ts);
            string time = dt.ToString("h:mm tt");
            args.Text = time;
        }

        /// <summary>
        /// Also writes the chosen window back to the live profile, so dragging the slider counts as
        /// an edit. For example, a slider start of 9:23 becomes 9:08 after the offset and is then
        /// floored to 9:00.
        /// </summary>
        public void TooltipChange(SliderTooltipEventArgs<int[]> args)
        {
            DateTime startTime = DateTime.Today.AddMilliseconds(args.Value[0]);
            DateTime endTime = DateTime.Today.AddMilliseconds(args.Value[1]);

            startTime = startTime.AddMinutes(-15);
            endTime = endTime.AddMinutes(-15);

            // The start is floored to a quarter hour but the end is rounded to the nearest one, so
            // 9:08 to 17:08 becomes 9:00 to 17:15. An end minute that rounds to 60 carries into
            // the next hour.
            int roundedStartMinutes = (int)(Math.Floor(startTime.Minute / 15.0) * 15);
            int roundedEndMinutes = (int)(Math.Round(endTime.Minute / 15.0) * 15);

            startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, roundedStartMinutes, 0);
            endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, 0, 0).AddMinutes(roundedEndMinutes);

            string start = startTime.ToString("h:mm tt");
            string end = endTime.ToString("h:mm tt");
            args.Text = $"{start}" + " - " + $"{end}";
            // The hour and minute are read back from the formatted times and stored on a fixed
            // calendar day, so only the time of day changes between edits.
            posProfile.PosDeliveryPolicies.DeliveryStartDate = new DateTime(2023, 1, 1, int.Parse(startTime.ToString("HH")), int.Parse(startTime.ToString("mm")), 0);
            posProfile.PosDeliveryPolicies.DeliveryEndDate = new DateTime(2023, 1, 1, int.Parse(endTime.ToString("HH")), int.Parse(endTime.ToString("mm")), 0);
            ChangeHasOccured();
            StateHasChanged();
        }

        #endregion

        #region Customer Service Device

        /// <summary>
        /// Adds a blank device row for the user to fill in. Rows still missing a name or an IP
        /// address are removed when saving.
        /// </summary>
        public void AddNewDevice()
        {
            ChangeHasOccured();

            posProfile.CustomerServiceDevices.Add(new CustomerServiceDeviceView()
            {
                DeviceIpAddress = "",
                DeviceName = "",
            });
        }

        /// <summary>
        /// Removes the given row object itself, not a row matched by value.
        /// </summary>
        public void RemoveLine(CustomerServiceDeviceView line)
        {
            ChangeHasOccured();

            posProfile.CustomerServiceDevices.Remove(line);
        }

        #endregion
        public void ShowDenominations()
        {
            // Blocks the dialog when a POS currency has no denominations or no opening-balance
            // rows exist. In that case policy 30 in the live profile is put back to a clone of the
            // baseline object.
            if (PosDenominations.Any(v => v.PosCurrencyDenominations?.Count == 0) || (DenominationCount == null || DenominationCount.Any()==false))
            {
                AlertMessage = Dictionary["Please provide the currency denominations for the POS currencies that are missing entries in the system"];
                ShowAlertDialogBox = true;
                var currencyPolicyProfile = TempPosProfilePolicies.FirstOrDefault(policy => policy.PolicyId == 30);
                if (currencyPolicyProfile != null)
                {
                    var currencyPolicy = posProfile.PosProfilePolicies.FirstOrDefault(policy => policy.PolicyId == 30);
                    if (currencyPolicy != null)
                    {
                        var index = posProfile.PosProfilePolicies.IndexOf(currencyPolicy);
                        posProfile.PosProfilePolicies[index] = currencyPolicyProfile.Clone();
                    }
                }
            }
            else
            {
                // Opened only when every POS currency has denominations and at least one
                // opening-balance row exists.
                ShowDenominationsDialogBox = true;
            }
        }
    }
}
