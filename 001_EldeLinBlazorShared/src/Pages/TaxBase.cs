/*
 * Keeps one draft tax for the dialog, which starts out active, and the list of existing taxes
 * loaded at start. OK sends the draft to the service, appends the returned tax to the list, then
 * resets the draft and closes the dialog, while Cancel only resets and closes.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// Code-behind for the new-tax dialog: OK stores the entered tax, Cancel closes the dialog.
    /// </summary>
    public class TaxBase : ComponentBase
    {
        [Inject]
        public ITaxesService TaxesService { get; set; }

        [Inject]
        public IToastService toastService { get; set; }

        [CascadingParameter]
        public Error Error { get; set; }

        [Parameter]
        public bool IsTaxOpen { get; set; } = true;

        public TaxesView taxesView { get; set; } = new TaxesView { IsActive = true };

        public List<TaxesView> TaxesViewModel { get; set; } = new List<TaxesView>();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // On failure the message goes to the console and the list stays empty.
                TaxesViewModel = (await TaxesService.GetTaxes()).ToList();
            }
            catch (Exception e)
            { Console.WriteLine(e.Message); }
        }

        public string GetHeaderText(TaxesView tax)
        {
            // A missing tax, or one with Id 0, counts as new.
            return tax == null || tax.Id == 0 ? "Add New Tax" : "Edit Tax";
        }

        public async Task CreateTax()
        {
            try
            {
                var added = await TaxesService.AddTax(taxesView);
                if (added != null)
                {
                    // Only a tax returned by the service is appended, so the list holds stored
                    // rows.
                    TaxesViewModel.Add(added);
                }
                toastService.ShowSuccess("Tax was added successfully");
                // A fresh active draft means the next open starts blank.
                taxesView = new TaxesView { IsActive = true };
                IsTaxOpen = false;
            }
            catch (Exception e)
            {
                // With no cascaded Error the exception is dropped; either way the dialog stays
                // open with the entered values.
                if (Error != null)
                {
                    await Error.ProcessError(e);
                }
            }
        }

        public void CancelTax()
        {
            taxesView = new TaxesView { IsActive = true };
            IsTaxOpen = false;
        }
    }
}
