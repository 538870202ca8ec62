/*
 * Code-behind for a Blazor dialog that loads an existing employee by id and saves it with a
 * partner type taken from CallerId. On start it loads a text dictionary that supplies the success
 * toast. Visibility is two-way bound through IsVisible and IsVisibleChanged, and each real change
 * clears employeeView. EmployeeSelected fetches the employee while the dialog is open; AddProRef
 * then updates it, reloads the list and hands that list to the parent through
 * EmployeeViewModelsParameter.
 */
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.ECommerce.Component;

public partial class AddNewRepresentitveV2
{
   private bool _IsVisible;
    [Inject]
    private EldeLin.Blazor.Shared.helper.LanguageHelper lang { get; set; } = default!;
    [Inject]
    public EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; } = default!;
    [Inject]
    public Blazored.Toast.Services.IToastService ToastService { get; set; } = default!;
    [Inject]
    public EldeLin.Blazor.Shared.Services.AccountingServices.Contracts.IEmployeeService EmployeeService { get; set; } = default!;
    [Inject]
    public EldeLin.Blazor.Shared.Services.Contracts.IDictionaryService DictionaryService { get; set; } = default!;



    [Parameter]
    public int CallerId { get; set; } = 6;
    [Parameter]
    public int? EmployeeId { get; set; }
    [Parameter]
    public EventCallback<IEnumerable<EldeLin.Blazor.Shared.ViewModels.EmployeeViewModel>> EmployeeViewModelsParameter { get; set; } = default!;
    [Parameter]
    public bool IsVisible
    {
        get
        {
            return _IsVisible;
        }
        set
        {
            // The equality check stops a parent re-passing the same value from clearing
            // employeeView and raising IsVisibleChanged again.
            if (_IsVisible != value)
            {
                _IsVisible = value;
                employeeView = null!;
                IsVisibleChanged.InvokeAsync(value);
            }
        }
    }
    [Parameter]
    public EventCallback<bool> IsVisibleChanged { get; set; }
    public bool IsCompleted { get; set; }
    bool ShowAddButtom { get; set; }
    public bool Render { get; set; }
    public bool ShowClose { get; set; } = true;
    public EldeLin.Blazor.Shared.ViewModels.EmployeeViewModel employeeView { get; set; } = new EldeLin.Blazor.Shared.ViewModels.EmployeeViewModel();
    public bool ShowDiscardDialogBox { get; set; } = false;
    public bool ShowSaveDialogBox { get; set; } = false;
    bool IsSupplierChoosen { get; set; }
    public Dictionary<string, string> OPDictionary { get; set; } = new Dictionary<string, string>();

    public IEnumerable<EldeLin.Blazor.Shared.ViewModels.EmployeeViewModel> EmployeeViewModels { get; set; } = default!;


    protected override async Task OnInitializedAsync()
    {
        // AddProRef reads one fixed key from this dictionary, so that key must be present or the
        // indexer throws KeyNotFoundException.
        OPDictionary = await DictionaryService.GetDictionary(20);
        Render = true;
    }
    public void OpenDialog()
    {
        IsVisible = true;
        StateHasChanged();
    }
    public void VisibleChanged(bool args)
    {
        this.IsVisible = args;
    }
    public void Discard()
    {
        IsVisible = false;
        // EmployeeId becomes 0, not null, so a later EmployeeSelected still passes its null check
        // and requests id 0.
        EmployeeId = 0;
        ShowAddButtom = false;
        employeeView = null!;
    }

    public async void EmployeeSelected(bool arg)
    {
        IsSupplierChoosen = arg;
        // The fetch runs only with an id and an open dialog; a found employee shows the add button
        // and hides the close button.
        if (EmployeeId != null && IsVisible)
        {
            var RepresentitiveFullInformation = await EmployeeService.GetEmployee(EmployeeId.Value);
            if (RepresentitiveFullInformation != null)
            {
                employeeView = RepresentitiveFullInformation;
                ShowAddButtom = true;
                ShowClose = false;
            }

        }
        await InvokeAsync(() =>
        {
            StateHasChanged();
        });
    }

    public async Task AddProRef()
    {
        // The cast keeps only the low byte, so the default 6 stays 6 but 300 would become 44.
        employeeView.PartnerTypeId = (byte)CallerId;
        await EmployeeService.UpdateEmolpyee(employeeView);
        ToastService.ShowSuccess(OPDictionary["Representative was added successfully."]);
        ShowAddButtom = false;
        IsVisible = false;
        // The list is refetched for the same partner type and passed to the parent so it can show
        // the saved representative.
        EmployeeViewModels = await EmployeeService.GetEmployees(1, (byte)CallerId);
        await EmployeeViewModelsParameter.InvokeAsync(EmployeeViewModels);
        this.employeeView = null!;
        await InvokeAsync(() =>
        {
            StateHasChanged();
        });
    }
}
