/*
 * A customer lookup component built around a combo box of CustomerDTO items. It loads a dictionary
 * and the user's screen permissions on startup. When the selected id changes, it pushes the new
 * value to the parent through two-way binding. It then finds the matching customer among the combo
 * box's items and raises OnCustomerSelected with the outcome, plus CustomerChosen with the record
 * when one is found. A customer added through the add dialog is refreshed into the list and then
 * selected by the same route.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Pages;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public partial class SearchCustomers
    {
        /// <summary>
        /// Both valueChanged and NewCustomer call this reference directly, so it must be assigned
        /// before either one runs.
        /// </summary>
        public SfComboBox<int?, CustomerDTO> ComboBox { get; set; }

        [Inject]
        public IAuthService authService { get; set; }

        [Parameter]
        public int? CustomerIdValue { get; set; }

        [Parameter]
        public EventCallback<int?> CustomerIdValueChanged { get; set; }

        [Parameter]
        public EventCallback<bool> OnCustomerSelected { get; set; }

        [Parameter]
        public EventCallback<CustomerDTO> CustomerChosen { get; set; }

        [Parameter]
        public EventCallback<bool> IsEditingChanged { get; set; }

        [Parameter]
        public bool AllowEdit { get; set; }

        [Inject]
        public IDictionaryService _DictionaryService { get; set; }

        public Dictionary<string, string> Dictionary { get; set; }

        public bool ShowAddDialog { get; set; }

        public AddCustomerDialog AddCustomerDialog { get; set; }

        /// <summary>
        /// The two loads are awaited one after the other before the first render finishes. Perms
        /// keeps its empty initial value until the second call returns.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Dictionary = await _DictionaryService.GetDictionary(266);
            Perms = await authService.GetUserScreenPerms("SCUS");
        }

        public void ClientChosen(CustomerDTO customerDTO)
        {
            CustomerChosen.InvokeAsync(customerDTO);
        }

        /// <summary>
        /// CustomerIdValueChanged fires before the lookup, so the parent sees a new id even when no
        /// customer matches it. For example, a cleared value of null matches no item, because Id is
        /// a non-nullable int, so only OnCustomerSelected(false) is raised.
        /// </summary>
        public async Task valueChanged(int? value)
        {
            CustomerIdValue = value;
            await CustomerIdValueChanged.InvokeAsync(CustomerIdValue);
            IEnumerable<CustomerDTO> items = await ComboBox.GetItemsAsync();
            CustomerDTO customer = items.FirstOrDefault(S => S.Id == value);
            if (customer != null)
            {
                await OnCustomerSelected.InvokeAsync(true);
                await CustomerChosen.InvokeAsync(customer);
            }
            else
            {
                await OnCustomerSelected.InvokeAsync(false);
            }
        }

        /// <summary>
        /// The data is refreshed first so the new record is among the items valueChanged searches.
        /// Without the refresh the lookup could miss it and report false.
        /// </summary>
        public async void NewCustomer(CustomerDto newCustomer)
        {
            await ComboBox.RefreshDataAsync();
            await valueChanged(newCustomer.Id);
        }

        /// <summary>
        /// The flag is passed on to IsEditingChanged without being changed.
        /// </summary>
        public async void UpdateCustomer(bool currencyupdated)
        {
            await IsEditingChanged.InvokeAsync(currencyupdated);
        }

        /// <summary>
        /// The query fetches only these columns of CustomerDTO, at most 20 rows per request, and
        /// also asks for the total record count.
        /// </summary>
        public Query Query = new Query().Select(new List<string> { nameof(CustomerDTO.Id), nameof(CustomerDTO.IsIndividual), nameof(CustomerDTO.PriceListId), nameof(CustomerDTO.PaymentTerms), nameof(CustomerDTO.CustomerName), nameof(CustomerDTO.CustomerCode), nameof(CustomerDTO.Address), nameof(CustomerDTO.Mobile), nameof(CustomerDTO.Phone), nameof(CustomerDTO.Email), nameof(CustomerDTO.WebSite), nameof(CustomerDTO.CurrencyId), nameof(CustomerDTO.CurrencyName), nameof(CustomerDTO.CompanyId), nameof(CustomerDTO.PaymentTemplateName) }).Take(20).RequiresCount();

        [Parameter]
        public bool IsEditing { get; set; } = true;

        [Parameter]
        public byte CallerId { get; set; } = 2;

        [Parameter]
        public bool AllowAdding { get; set; } = true;

        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The property names here must match the names listed in Query, since that query selects
        /// by nameof. CurrencyId and CompanyId start at 1 when not set.
        /// </summary>
        public class CustomerDTO
        {
            public int Id { get; set; }
            public bool? IsIndividual { get; set; }
            public short? PriceListId { get; set; }
            public virtual ICollection<PaymentTermView> PaymentTerms { get; set; }
            public string CustomerName { get; set; } = string.Empty;
            public string CustomerCode { get; set; } = string.Empty;
            public string Address { get; set; } = string.Empty;
            public string Mobile { get; set; } = string.Empty;
            public string Phone { get; set; } = string.Empty;
            public string Email { get; set; } = string.Empty;
            public string WebSite { get; set; } = string.Empty;
            public byte CurrencyId { get; set; } = 1;
            public string CurrencyName { get; set; } = string.Empty;
            public byte CompanyId { get; set; } = 1;
            public string PaymentTemplateName { get; set; } = string.Empty;
        }
    }
}
