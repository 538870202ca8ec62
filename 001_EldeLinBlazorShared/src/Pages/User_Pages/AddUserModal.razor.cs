/*
 * Backs a Blazor dialog that creates a user from a bound request object. Opening or closing the
 * dialog through Visible resets that request and reports the change to the parent. createUser
 * sends the request to the user service; when the result is not a success, it asks whether to open
 * an employee dialog prefilled with the user's name and email. After that employee is added,
 * OnEmployeeAdded resends the same request. Captions come from a dictionary loaded once at
 * initialization.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Pages.User_Pages
{
    public partial class AddUserModal : ComponentBase
    {
        [Inject] public ConfirmationService confirmationService { get; set; }
        [Inject] public UserService userService { get; set; }
        [Inject] public IAuthService authService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        public CreateUserRequestDto CreateUserRequestDto { get; set; } = new();
        public string ErrorMessage { get; set; } = string.Empty;
        public Dictionary<string, string> dictionary { get; set; } = new();
        private bool _visible { get; set; } = false;
        [Parameter]
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                // Returning on an unchanged value stops a two-way binding echo from wiping the
                // request and raising VisibleChanged again.
                if (_visible == value) return;
                else
                {
                    // Each open or close starts from an empty request, so fields typed earlier do
                    // not carry over.
                    CreateUserRequestDto = new CreateUserRequestDto();
                    _visible = value;
                    VisibleChanged.InvokeAsync(value);
                }
            }
        }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; } = new();
        [Parameter] public EventCallback<UserDto> OnUserCreated { get; set; }
        [Parameter] public bool IsPosUser { get; set; }
        public bool ShowAddEmployeeDialog { get; set; } = false;
        public bool ShowPassword { get; set; } = false;
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // If loading fails, the dictionary stays empty, Translate returns null for every
                // key, and the exception text is shown instead.
                dictionary = await dictionaryService.GetDictionary(7);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        public async Task createUser()
        {
            try
            {
                // The parameter can only set the flag, never clear it, so a request already marked
                // as a POS user stays marked.
                if (IsPosUser)
                {
                    CreateUserRequestDto.IsPosUser = IsPosUser;
                }
                // POS users are sent without a role, so any RoleId picked in the form is dropped
                // before the call.
                if (CreateUserRequestDto.IsPosUser)
                {
                    if (CreateUserRequestDto.RoleId != null) CreateUserRequestDto.RoleId = null;
                }
                CreateUserResposneDto user = await userService.AddUser(CreateUserRequestDto);
                // A failed result is taken to mean no employee matches the email. Confirming opens
                // the employee dialog, which gets an Employee prefilled from UserName and Email.
                // The return keeps OnUserCreated from firing.
                if (!user.Success)
                {
                    confirmationService.ShowConfirmation(ShowEmpModel, Translate("No Employee with a matching email found, do you want to add an employee"), "", "Confirm", "Cancel");
                    CreateUserRequestDto.Employee = new()
                    {
                        EmployeeName = CreateUserRequestDto.UserName,
                        Email = CreateUserRequestDto.Email
                    };
                    return;
                }
                await OnUserCreated.InvokeAsync(user.User);


            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
        public async Task ShowEmpModel()
        {
            // InvokeAsync runs the flag change and re-render on the component's dispatcher,
            // because this runs as the confirmation callback.
            await InvokeAsync(() =>
            {
                ShowAddEmployeeDialog = true;
                StateHasChanged();

            });
        }
        public async Task OnEmployeeAdded()
        {
            // Retries the same request now that the employee exists. A failure is thrown on to the
            // employee dialog, which shows it and stays open.
            var data = await userService.AddUser(CreateUserRequestDto);
            // On failure the parent is not notified.
            if (!data.Success) return;
            await OnUserCreated.InvokeAsync(data.User);

        }
        public void UserTypeChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> IsPosUSer)
        {
            // Unchecking leaves RoleId as it is; only checking clears it.
            if (IsPosUSer.Checked)
            {
                CreateUserRequestDto.RoleId = null;
                StateHasChanged();
            }
        }
        public List<short> temp { get; set; } = new();
        public string Translate(string key)
        {
            // A missing key yields null rather than an exception.
            return dictionary.GetValueOrDefault(key);
        }
        /// <summary>
        /// With CompanyId 5 this gives api/Locations/GetCompanyLocations/V2/5. It is recomputed on
        /// each read, so it follows the current request.
        /// </summary>
        public string LocationUrl => $"api/Locations/GetCompanyLocations/V2/{CreateUserRequestDto.CompanyId}";
    }
}
