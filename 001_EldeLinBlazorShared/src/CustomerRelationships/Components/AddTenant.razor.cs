/*
 * Code-behind for a dialog that edits a tenant and its list of SQL Server connection settings. On
 * each parameter update without pending edits, it loads the translations and the tenant, works out
 * the phone country, and takes a snapshot that Discard can restore. Save checks and formats the
 * phone, applies the plan-type rules and updates the tenant through clientAreaService. Only
 * existing tenants (Id above zero) are updated; otherwise a notice is shown. Connection settings
 * are edited as separate fields in SqlServerSettingViewV2 and stored as one connection string in
 * SqlServerSettingView, with MapSqlServerSettingToV1 and MapSqlServerSettingToV2 converting
 * between the two forms.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using static Syncfusion.Blazor.Notifications.SfToast;


namespace EldeLin.Blazor.Shared.CustomerRelationships.Components
{
    [Authorize]

    public partial class AddTenant
    {
        /// <summary>
        /// Fixed billing cycles with IDs 1 and 2. Each has an English Name and an Arabic
        /// ForeignName.
        /// </summary>
        private List<TenantBillingCycleView> TenantBillingCycles = new List<TenantBillingCycleView>()
    {
        new TenantBillingCycleView()
        {
            ID=1,
            Name="Monthly",
            ForeignName="شهريا"
        },
        new TenantBillingCycleView()
        {
            ID=2,
            Name="Yearly",
            ForeignName="سنويا"
        }
    };
        /// <summary>
        /// Fixed plan types. Save treats ID 1 specially: it clears the user count and forces POS
        /// on.
        /// </summary>
        private List<TenantPlanTypeView> TenantPlanTypes = new List<TenantPlanTypeView>()
    {
        new TenantPlanTypeView()
        {
            ID=1,
            Name="Lite",
            ForeignName="لايت",
        },
        new TenantPlanTypeView()
        {
            ID=2,
            Name="Professional",
            ForeignName="احترافي",
        },
        new TenantPlanTypeView()
        {
            ID=3,
            Name="Enterprise",
            ForeignName="مؤسسي",
        }
    };




        /// <summary>
        /// Fixed connection string names keyed by ID. AddProRef turns the chosen ID into a Name,
        /// and MapSqlServerSettingToV2 turns a stored Name back into an ID.
        /// </summary>
        private List<ConnectionStringType> ConnectionStringTypes = new List<ConnectionStringType>()
    {
        new ConnectionStringType()
        {
            ID=1,
            Name="UserManagmentConnectionString"
        },
        new ConnectionStringType()
        {
            ID=2,
            Name="InventoryConnectionString",
        },
        new ConnectionStringType()
        {
            ID=3,
            Name="AccountingConnectionString",
        },
        new ConnectionStringType()
        {
            ID=4,
            Name="POSConnectionString",
        },
        new ConnectionStringType()
        {
            ID=5,
            Name="ECommerceConnectionString",
        },
        new ConnectionStringType()
        {
            ID=6,
            Name="LoggingConnectionString",
        },
    };





        /// <summary>
        /// Filled in OnParametersSetAsync. Translate reads from it, so texts are null until the
        /// first load finishes.
        /// </summary>
        public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
        [Inject] public ClientAreaService? clientAreaService { get; set; }
        [Inject] public Services.POSServices.PosCountryService? countryService { get; set; }


        [Inject] public Services.POSServices.MachineService? machineService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; } = null!;
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [Parameter]
        public EventCallback<bool> ClientChanged { get; set; }
        /// <summary>
        /// A new Id clears ChangeOccured, so the next OnParametersSetAsync reloads instead of
        /// keeping edits that belong to the previous tenant.
        /// </summary>
        [Parameter]
        public int Id
        {
            get => _Id;
            set
            {
                if (_Id == value)
                    return;

                _Id = value;



                ChangeOccured = false;
            }
        }
        private int _Id;
        public TenantView TenantInfo { get; set; } = new TenantView();
        public TenantView TempTenantInfo { get; set; } = new TenantView();
        public SqlServerSettingViewV2 SelectedConnectionString { get; set; } = new SqlServerSettingViewV2();
        /// <summary>
        /// Raises ShowDialogBoxChanged only when the value really changes, following Blazor's
        /// two-way binding pattern. Setting it to false inside the component therefore also tells
        /// the parent.
        /// </summary>
        [Parameter]
        public bool ShowDialogBox
        {
            get => _ShowDialogBox;
            set
            {
                if (_ShowDialogBox == value) return;

                _ShowDialogBox = value;
                ShowDialogBoxChanged.InvokeAsync(value);
            }
        }
        private bool _ShowDialogBox;



        [Parameter]
        public EventCallback<bool> ShowDialogBoxChanged { get; set; }


        /// <summary>
        /// Refreshed by AddProRef after each added or edited connection string, so the grid shows
        /// the changed list.
        /// </summary>
        public SfGrid<SqlServerSettingView> SqlServerSettingGrid { get; set; }



        /// <summary>
        /// Returns null when the key is missing from the loaded dictionary. Save's error toast
        /// falls back to English text for that case.
        /// </summary>
        public string Translate(string key)
        {
            return langDictionary.GetValueOrDefault(key);
        }

        public bool ShowEditConnectionStringBox { get; set; }
        public bool ChangeOccured { get; set; }

        public bool ShowAlertDialogBox { get; set; }

        public string AlertMessage { get; set; } = "No Alert Found";
        public bool DuplicateRecord { get; set; }
        /// <summary>
        /// Id 0 or below means a new tenant, which Save does not send to the service.
        /// </summary>
        public bool IsEditPage => Id > 0;
        /// <summary>
        /// False while OnParametersSetAsync loads. It stays false if loading throws, because the
        /// catch block does not set it.
        /// </summary>
        public bool IsRender { get; set; }
        private string Errormessage { get; set; } = string.Empty;


        /// <summary>
        /// Two-letter country key into countryService.PhoneNumbers. Save uses it to check and
        /// format the phone number.
        /// </summary>
        private string SelectedCountry { get; set; } = "BH";
        /// <summary>
        /// Runs on every parameter update, not just the first. Each run without pending changes
        /// reloads the tenant and retakes the discard snapshot.
        /// </summary>
        protected override async Task OnParametersSetAsync()

        {
            // Pending edits for the same tenant are kept; a different Id clears ChangeOccured.
            if (ChangeOccured) return;
            try
            {
                IsRender = false;

                // Reloaded on every run, not only the first.
                langDictionary = await dictionaryService.GetDictionary(3405);
                if (IsEditPage)
                {
                    TenantInfo = await clientAreaService.GetTenant(Id);
                    // Reset before the lookup so a tenant without a known calling code falls back
                    // to the default country, not to the previous tenant's.
                    SelectedCountry = "BH";
                    if (!string.IsNullOrEmpty(TenantInfo.CountryCode)) {
                        // The stored code may start with "+" or "00". It is normalised to the "00"
                        // form, e.g. "+973" -> "973" -> "00973". If nothing matches,
                        // SelectedCountry stays "BH".
                        var countryResult = countryService.GetPhoneNumberInfoByCallingCode("00" + RemoveCountryCodePrefix(TenantInfo.CountryCode));
                        if (countryResult.HasValue)
                        {
                            SelectedCountry = countryResult.Value.Key;
                        }

                    }
                }
                else
                    TenantInfo = new TenantView();

                IsRender = true;
                // Snapshot is taken only after a successful load, so Discard returns to the data
                // just loaded.
                CloneData();
            }
            catch (Exception ex)
            {
                // Errors are only written to the console. TenantInfo and the snapshot keep
                // whatever they held before the failure.
                Console.WriteLine("Error during OnParametersSetAsync: " + ex.Message);
            }
        }
        /// <summary>
        /// Strips one leading "+" or "00": "+973" -&gt; "973", "00973" -&gt; "973", and "973" is
        /// returned unchanged. Null or whitespace input is returned as is.
        /// </summary>
        public string RemoveCountryCodePrefix(string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                return phoneNumber;
            }

            if (phoneNumber.StartsWith("+"))
            {
                return phoneNumber.Substring(1);
            }
            if (phoneNumber.StartsWith("00"))
            {
                return phoneNumber.Substring(2);
            }
            return phoneNumber;
        }






        /// <summary>
        /// Called after a load and after a successful save, so TempTenantInfo always holds the last
        /// loaded or saved state.
        /// </summary>
        public void CloneData()
        {
            TempTenantInfo = TenantInfo.Clone();

        }
        /// <summary>
        /// Only opens the confirmation dialog. ConfirmDiscard does the actual restore.
        /// </summary>
        public void Discard()
        {
            AlertMessage = "Are You Sure? You Want To Discard The Changes.";
            ShowAlertDialogBox = true;
            DuplicateRecord = false;

        }

        public void ConfirmDiscard()
        {
            // Restores from the snapshot and clears the pending flag, so the next parameter update
            // may reload the tenant.
            TenantInfo = TempTenantInfo.Clone();
            ChangeOccured = false;
            ChangeOccured = false;
            ShowAlertDialogBox = false;
        }



        /// <summary>
        /// Closes just the alert and leaves the edit dialog open. dialogeClose below also hides the
        /// dialog and tells the parent through the ShowDialogBox setter.
        /// </summary>
        public void close()
        {
            DuplicateRecord = false;
            ShowAlertDialogBox = false;
        }

        public void dialogeClose()
        {
            ShowDialogBox = false;
            DuplicateRecord = false;
            ShowAlertDialogBox = false;
        }

        public async Task Save()
        {
            // Kept so that a failed save can undo the phone formatting applied below before the
            // update call.
            var originalPhoneNumber = TenantInfo.PhoneNumber;
            var originalCountryCode = TenantInfo.CountryCode;
            try
            {

                // A phone number without a selected country cannot be checked, so the save stops
                // with a toast.
                if (string.IsNullOrEmpty(SelectedCountry) && !string.IsNullOrEmpty(TenantInfo.PhoneNumber))
                {
                    toastService.ShowInfo(Translate("Phone Number or Country Is Not Valid"));
                    return;
                }
                // An empty phone skips all checks and leaves CountryCode untouched.
                if (!string.IsNullOrEmpty(TenantInfo.PhoneNumber))
                {
                    if (!countryService.IsValidPhoneNumber(TenantInfo.PhoneNumber, SelectedCountry))
                    {
                        toastService.ShowInfo(Translate("Phone Number or Country Is Not Valid"));
                        return;
                    }
                    // Stores the national part of the number and takes the calling code from the
                    // selected country's entry, so the two are saved as separate fields.
                    TenantInfo.PhoneNumber = countryService.FormatPhoneNumberWithoutCountryCode(TenantInfo.PhoneNumber, SelectedCountry);
                    TenantInfo.CountryCode = countryService.PhoneNumbers.GetValueOrDefault(SelectedCountry).CallingCode;
                }



                // Plan rules. Plan 1: users set to null, devices kept, POS forced on. Other plans
                // keep users; devices become 0 when POS is not required, e.g. plan 2 with 5
                // devices and no POS saves 0 devices. The device rule reads IsPosRequired before
                // the next statement changes it.
                TenantInfo.NumberOfUsers = TenantInfo.PlanTypeId == 1 ? null : TenantInfo.NumberOfUsers;
                TenantInfo.NumberOfDevices = TenantInfo.PlanTypeId == 1 ? TenantInfo.NumberOfDevices : TenantInfo.IsPosRequired ? TenantInfo.NumberOfDevices : 0;
                TenantInfo.IsPosRequired = TenantInfo.PlanTypeId == 1 ? true :
                TenantInfo.IsPosRequired;

                // Only the edit path calls the service. A new tenant gets an info toast and the
                // dialog stays open with ChangeOccured unchanged.
                if (IsEditPage)
                {
                    await clientAreaService.UpdateTenant(TenantInfo);
                }
                else
                {
                    toastService.ShowInfo(Translate("Feature Coming Soon"));

                    return;
                }
                // A new snapshot makes the saved data the point that Discard returns to.
                CloneData();
                toastService.ShowSuccess(Translate("Changes have been saved successfully"));
                ChangeOccured = false;
                ShowDialogBox = false;
                // Tells the parent that the tenant changed, after the dialog has been closed.
                await ClientChanged.InvokeAsync(true);

            }
            catch (Exception ex)
            {
                // Only the phone fields are rolled back.
                TenantInfo.PhoneNumber = originalPhoneNumber;
                TenantInfo.CountryCode = originalCountryCode;
                Console.WriteLine("Error during Save: " + ex.Message);
                toastService.ShowError(Translate("Changes could not be saved") ?? "Changes could not be saved");
            }
        }







        /// <summary>
        /// Edits are not counted as pending while the tenant has no name.
        /// </summary>
        public void Changehappend()
        {
            if (string.IsNullOrEmpty(TenantInfo.Name)) return;
            ChangeOccured = true;
        }


        /// <summary>
        /// An empty name clears the pending flag and leaves TenantInfo.Name as it was. Otherwise
        /// the trimmed name is stored.
        /// </summary>
        public void Changehappend(string Name)
        {
            if (string.IsNullOrEmpty(Name))
            {
                ChangeOccured = false;
                return;
            }
            TenantInfo.Name = Name.Trim();
            ChangeOccured = true;
        }


        public void AddOrEditConnectionString(SqlServerSettingView? SqlServerSetting = null)
        {
            // ID 0 marks an entry not saved yet. The mapping keeps the entry's TempKey, by which
            // AddProRef chooses between adding and replacing.
            SelectedConnectionString = new SqlServerSettingViewV2();
            // Null means a new entry. It gets ID 0 and the fixed Application value.
            if (SqlServerSetting == null)
            {
                SelectedConnectionString = new SqlServerSettingViewV2()
                {
                    ID = 0,
                    TenantID = 0,
                    Application = "EldeLin.Api",

                };
            }
            else
            {
                SelectedConnectionString = MapSqlServerSettingToV2(SqlServerSetting!);
            }
            ShowEditConnectionStringBox = true;
        }


        public async void AddProRef()
        {
            // Turns the dropdown's ID into the stored name. The grid and the duplicate check below
            // compare names.
            var selectedConnectionStringName = ConnectionStringTypes.Where(v => v.ID == SelectedConnectionString.ConnectionStringNameId).FirstOrDefault() ?? new ConnectionStringType();
            SelectedConnectionString.ConnectionStringName = selectedConnectionStringName.Name;
            // Only entries not saved yet (ID 0) are checked for a duplicate name, against the
            // other entries. The comparison ignores case.
            if (SelectedConnectionString.ID == 0 && TenantInfo.SqlServerSettings.Any(v => v.TempKey != SelectedConnectionString.TempKey && v.ConnectionStringName.ToLower() == SelectedConnectionString.ConnectionStringName.ToLower()))
            {
                Errormessage = Translate("The connection string with same name already exsists");
                return;
            }






            // Builds the single connection string from the separate fields before the entry is
            // stored.
            var mappedSqlServerSetting = MapSqlServerSettingToV1(SelectedConnectionString);
            // An entry with no matching TempKey is new and is appended.
            if (!TenantInfo.SqlServerSettings.Any(v => v.TempKey == SelectedConnectionString.TempKey))
            {

                TenantInfo.SqlServerSettings.Add(mappedSqlServerSetting);
            }
            else
            {
                // The old entry, saved or not, is removed and the mapped one appended, so an edited
                // row moves to the end of the grid.
                var alreadyExistsSqlServerSetting = TenantInfo.SqlServerSettings.Where(v => v.TempKey == SelectedConnectionString.TempKey).FirstOrDefault();
                TenantInfo.SqlServerSettings.Remove(alreadyExistsSqlServerSetting ?? new SqlServerSettingView());
                TenantInfo.SqlServerSettings.Add(mappedSqlServerSetting);
            }

            SqlServerSettingGrid ??= new SfGrid<SqlServerSettingView>();
            await SqlServerSettingGrid.Refresh(); // To Reload the Connection Strings
            await SqlServerSettingGrid.Refresh();

            // Clears the editor, closes it and marks the tenant as changed, so
            // OnParametersSetAsync will not reload and lose the list change before Save.
            SelectedConnectionString = new SqlServerSettingViewV2();
            ShowEditConnectionStringBox = false;
            ShowEditConnectionStringBox = false;
            ChangeOccured = true;
            ChangeOccured = true;
            StateHasChanged();
        }


        /// <summary>
        /// Joins the fields as Key=Value pairs with ";" and adds a closing ";". For example, Server
        /// srv, User ID app, Password pw, catalog Main and trust true give "Server=srv;User
        /// ID=app;Password=pw;Initial Catalog=Main;TrustServerCertificate=true;".
        /// </summary>
        public SqlServerSettingView MapSqlServerSettingToV1(SqlServerSettingViewV2 SqlServerSettings)
        {
            var Model = new SqlServerSettingView
            {
                ID = SqlServerSettings.ID,
                TempKey = SqlServerSettings.TempKey,
                TenantID = SqlServerSettings.TenantID,
                Application = SqlServerSettings.Application,
                ConnectionStringName = SqlServerSettings.ConnectionStringName,
                Version = SqlServerSettings.Version
            };

            var connectionStringBuilder = new List<string>
                {
                    $"Server={SqlServerSettings.Server}",
                    $"User ID={SqlServerSettings.UserID}",
                    $"Password={SqlServerSettings.Password}",
                    $"Initial Catalog={SqlServerSettings.InitialCatalog}",
                    $"TrustServerCertificate={SqlServerSettings.TrustServerCertificate.ToString().ToLower()}"
                };
            Model.ConnectionString = string.Join(";", connectionStringBuilder) + ";";

            return Model;
        }


        /// <summary>
        /// Reverses MapSqlServerSettingToV1. The name is matched exactly, including case. An
        /// unknown name yields a fresh ConnectionStringType's ID.
        /// </summary>
        public SqlServerSettingViewV2 MapSqlServerSettingToV2(SqlServerSettingView SqlServerSettings)
        {
            var Model = new SqlServerSettingViewV2();
            var SelectedConnectionStringName = ConnectionStringTypes.Where(v => v.Name.Equals(SqlServerSettings.ConnectionStringName)).FirstOrDefault() ?? new ConnectionStringType();


            Model.ID = SqlServerSettings.ID;
            Model.TempKey = SqlServerSettings.TempKey;
            Model.TenantID = SqlServerSettings.TenantID;
            Model.Application = SqlServerSettings.Application;
            Model.ConnectionStringName = SqlServerSettings.ConnectionStringName;
            Model.ConnectionStringNameId = SelectedConnectionStringName.ID;
            Model.Version = SqlServerSettings.Version;
            // Empty pieces are dropped, so the closing ";" written by MapSqlServerSettingToV1 does
            // no harm.
            var parts = SqlServerSettings.ConnectionString.Split(';', StringSplitOptions.RemoveEmptyEntries);

            foreach (var part in parts)
            {
                // Splits only at the first "=", so a value that itself contains "=" stays whole.
                // Pieces without "=" are skipped.
                var keyValue = part.Split('=', 2);
                if (keyValue.Length == 2)
                {
                    var key = keyValue[0].Trim();
                    var value = keyValue[1].Trim();

                    // Keys must match exactly after trimming, including case. Other keys are
                    // ignored, and their fields keep their defaults.
                    switch (key)
                    {
                        case "Server":
                            Model.Server = value;
                            break;
                        case "User ID":
                            Model.UserID = value;
                            break;
                        case "Password":
                            Model.Password = value;
                            break;
                        case "Initial Catalog":
                            Model.InitialCatalog = value;
                            break;
                        case "TrustServerCertificate":
                            // bool.TryParse ignores case, so "True" and "true" both give true. Any
                            // value it cannot parse gives false.
                            Model.TrustServerCertificate = bool.TryParse(value, out bool trustCert) && trustCert;
                            break;
                    }
                }
            }

            return Model;
        }










    }
}
