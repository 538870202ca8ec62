/*
 * Dialog code-behind that assigns an existing employee to the caller's partner type as a
 * representative. On initialization it loads a string dictionary that supplies the toast text.
 * When EmployeeSelected fires while the dialog is open, it fetches the employee for EmployeeId and
 * shows the add button. AddProRef then sets CallerId as the partner type, saves the employee, and
 * reloads the employee list for that type. It passes that list to the parent through
 * EmployeeViewModelsParameter and clears the selection.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;


namespace EldeLin.Blazor.Shared.Components
{
    [Route("/TesterTester")]
    public partial class AddNewRepresentitve
    {
        [Inject] public EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; }

        public bool IsVisible { get; set; }
       
        private bool IsSupplierChoosen { get; set; }
        public bool IsCompleted { get; set; } 
        public IEnumerable<EmployeeViewModel> EmployeeViewModels { get; set; } 
        [Parameter]  public EventCallback<IEnumerable<EmployeeViewModel>> EmployeeViewModelsParameter { get; set; } 
   
        [Parameter]

        public int? EmployeeId { get; set; } = 2583; 

        public bool ShowClose { get; set; } = true;
        private bool ShowAddButtom { get; set; } 
        [Inject] public  IEmployeeService EmployeeService { get; set; }  
        public EmployeeViewModel employeeView { get; set; }
        private string departmentname = "Test";
        [Parameter]
        public int? CallerId { get; set; } = 4;
        [Inject] public IDictionaryService DictionaryService { get; set; }

        public bool Render { get; set; }
       
                
        [Inject] private EldeLin.Blazor.Shared.helper.LanguageHelper lang { get; set; }

        public Dictionary<string, string> OPDictionary { get; set; }
		
        protected override async Task OnInitializedAsync()
        {
			OPDictionary = await DictionaryService.GetDictionary(20);
            Render = true;
		}
		public async Task OpenDialog()
        {
      
          
            IsVisible = true;
            StateHasChanged();
        }
     
        public void VisibleChanged(bool args)
        {
            IsVisible = args;
        }
        /// <summary>
        /// Discard also drops the selected employee and hides the add button, so the dialog reopens
        /// with no selection.
        /// </summary>
        public void Discard()
        {
            IsVisible = false;

            ShowAddButtom = false;
            employeeView = null;
        }
        [Inject]public IToastService ToastService { get; set; }


        /// <summary>
        /// The fetch runs only when EmployeeId has a value and the dialog is open. A null result
        /// leaves the earlier selection and button state as they were. The re-render goes through
        /// InvokeAsync so it runs on the component's dispatcher.
        /// </summary>
        public async void EmployeeSelected(bool arg)
        {
            IsSupplierChoosen = arg;
            if (EmployeeId.HasValue && IsVisible)
                
            {

                var result = await EmployeeService.GetEmployee(EmployeeId.Value);
                if (result !=null)
                {
                   employeeView = result;
                   ShowAddButtom = true;
                   ShowClose = false;
                }

            }

            await InvokeAsync(StateHasChanged);
        }


        public async Task AddProRef()
        {
            
           // EmployeeSelected must have succeeded first, because employeeView is dereferenced
           // here. CallerId becomes the partner type, and the reload below filters by the same
           // value.
           employeeView.PartnerTypeId = (byte)CallerId;

           await EmployeeService.UpdateEmolpyee(employeeView);
            // The toast text is looked up with its English wording as the key in the dictionary
            // loaded at initialization.
            ToastService.ShowSuccess(OPDictionary["Representative was added successfully."]) ;
            ShowAddButtom = false;
            IsVisible = false;

            EmployeeViewModels = await EmployeeService.GetEmployees(1, (byte)CallerId);

            await EmployeeViewModelsParameter.InvokeAsync(EmployeeViewModels);

            employeeView = null;

            await InvokeAsync(StateHasChanged);
        }
    
    }
}
