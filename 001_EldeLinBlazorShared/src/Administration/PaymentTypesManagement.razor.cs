/*
 * Razor page component that lists POS payment types and lets the user create, edit and delete
 * them. On start it loads a translation dictionary and the payment type list, and TranslateTxt
 * looks up every user-facing message in that dictionary. The edit dialog binds to EditingEntity,
 * where an Id of 0 sends SaveChanges to the service's Add and any other Id to Update. After each
 * successful change the list is fetched again from the service and Clear resets the dialog state.
 * Deleting takes two steps: Remove remembers the row and opens the confirm modal, then
 * ConfirmDelete disables the record through the service.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using static EldeLin.Blazor.Shared.helper.DictionaryExtension;

namespace EldeLin.Blazor.Shared.Administration
{
    [Authorize]
    [Layout(typeof(UserMLayout))]
    [Route("/PaymentTypeManagement")]
    public partial class PaymentTypesManagement : ComponentBase
    {

        [Inject] public Blazored.Toast.Services.IToastService toastService { get; set; }
        [Inject] public helper.LanguageHelper languageHelper { get; set; }
        [Inject] public PosPaymentTypeService PosPaymentTypeService { get; set; }
        [Inject] public IDictionaryService DictionaryService { get; set; }
        /// <summary>
        /// Looks keys up in PDictionary, which stays empty until OnInitializedAsync has loaded it.
        /// </summary>
        public string TranslateTxt(string Txt) => PDictionary.GetValueOrDefault(Txt);
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Both loads share one try block, so if the dictionary call throws, the payment
                // types are never fetched. The page then renders with an empty list, and the error
                // only goes to the console.
                PDictionary = await DictionaryService.GetDictionary(1334);
                paymentTypes = (await PosPaymentTypeService.GetPaymentTypes()).ToList();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Create a new PaymentType
        /// </summary>
        public void CreateNewPaymentType()
        {
            // A new PaymentType is routed to Add by SaveChanges as long as its Id is 0.
            EditingEntity = new PaymentType();
            ShowEditDialog = true;
        }
        public DeleteConfirmModal DeleteConfirmation { get; set; }
        public PaymentType DataToDelete { get; set; }


        /// <summary>
        /// Set the editing values
        /// </summary>
        public void EditButtonClicked(PaymentType EntityToEdit)
        {
            // The dialog binds to a copy of the row, so typed values do not change the grid row
            // before Save succeeds.
            EditingEntity = JsonSerializer.Deserialize<PaymentType>(JsonSerializer.Serialize(EntityToEdit));
            ShowEditDialog = true;
        }
        /// <summary>
        /// Validate required fields
        /// </summary>
        public bool Validate()
        {
            // The null-conditional check also covers a null EditingEntity, so the ForeignName
            // check below cannot dereference null. Only the first failing field is reported.
            // StateHasChanged makes the message show at once.
            if (string.IsNullOrEmpty(EditingEntity?.PaymentTypeName))
            {
                ErrorMessage = TranslateTxt("The payment type name is required.");
                StateHasChanged();
                return false;
            }

            if (string.IsNullOrEmpty(EditingEntity.ForeignName))
            {
                ErrorMessage = TranslateTxt("The payment type foreign name is required.");
                StateHasChanged();
                return false;
            }

            // ErrorMessage is not cleared here when validation passes; only Clear resets it.
            return true;
        }

        /// <summary>
        /// Handles the save action for editing an entity.
        /// If the entity is new, it calls the Add method; otherwise, it calls the Edit method.
        /// </summary>
        public async Task SaveChanges()
        {
            try
            {
                // If the validation fails, return
                if (!Validate())
                {
                    return;
                }

                // If the entity is new, call Add
                if (EditingEntity.Id == 0)
                {
                    // ShowInPos can be null, and a missing value is sent as false.
                    EditingEntity.ShowInPos ??= false;
                    // A null result shows an error and keeps the dialog open with the entered data.
                    if(await PosPaymentTypeService.Add(EditingEntity) is null)
                    {
                        toastService.ShowError(TranslateTxt("An error occurred while updating the record."));
                        return;
                    }
                    toastService.ShowSuccess(TranslateTxt("Record was added successfully"));

                }
                else
                {

                    // Otherwise, call Edit
                    await PosPaymentTypeService.Update(EditingEntity.Id, EditingEntity);
                    // Update's result is not checked, so the success toast shows unless the call
                    // throws.
                    toastService.ShowSuccess(TranslateTxt("Record was updated successfully"));
                }

                // Reload payment types and close the dialog
                paymentTypes = (await PosPaymentTypeService.GetPaymentTypes()).ToList();
                ShowEditDialog = false;

                // Clear the fields and state
                Clear();
            }
            catch (Exception)
            {
                // Any exception, including one from the reload, ends here. The dialog then stays
                // open with the entered data.
                toastService.ShowError(TranslateTxt("An error occurred while updating the record."));
            }
        }




        /// <summary>
        /// Clear all payment type fields
        /// </summary>
        public void Clear()
        {
            ShowEditDialog = false;
            EditingEntity = new PaymentType();
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Follows the same path as the add branch of SaveChanges, but without a try block. A null
        /// result leaves the dialog open with no message, and exceptions pass to the caller.
        /// </summary>
        public async Task Add()
        {
            if (!Validate())
            {
                return;
            }
            EditingEntity.ShowInPos ??= false;
            if(await PosPaymentTypeService.Add(EditingEntity) is not null)
            {
                paymentTypes = (await PosPaymentTypeService.GetPaymentTypes()).ToList();
                ShowEditDialog = false;
                toastService.ShowSuccess(TranslateTxt("Record was added successfully"));
                Clear();
            }
        }

        /// <summary>
        /// Update existing payment type
        /// </summary>
        public async Task Edit()
        {
            try
            {
                if (!Validate())
                {
                    return;
                }
                await PosPaymentTypeService.Update(EditingEntity.Id, EditingEntity);
                paymentTypes = (await PosPaymentTypeService.GetPaymentTypes()).ToList();
                toastService.ShowSuccess(TranslateTxt("Record was updated successfully"));
                // Clear also sets ShowEditDialog to false, which closes the dialog after an
                // update.
                Clear();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                toastService.ShowError(TranslateTxt("An error occurred while updating the record."));
            }
        }


        /// <summary>
        /// Remove existing payment type
        /// </summary>
        public void Remove(PaymentType Args)
        {
            // The edit dialog is closed first so that only the confirm modal is visible.
            ShowEditDialog = false;
            // Kept until ConfirmDelete runs, which reads its Id and passes it to the service.
            DataToDelete = Args;
            // Show Confirmation Message
            DeleteConfirmation.Show();
        }

        /// <summary>
        /// Confirm the deletion of a payment type.
        /// </summary>
        public async Task ConfirmDelete(bool deleteConfirmed)
        {
            try
            {

                // False means the user declined. Nothing changes and the modal is not closed here.
                if (!deleteConfirmed) return;

                // Deleting is a Disable call on the service, and a non-null result counts as
                // success.
                if (await PosPaymentTypeService.Disable(DataToDelete.Id, DataToDelete) is not null)
                {
                    // With no arguments, the Syncfusion grid removes its currently selected row.
                    // The list is then reloaded from the service.
                    await PaymentGrid.DeleteRecordAsync();
                    paymentTypes = (await PosPaymentTypeService.GetPaymentTypes()).ToList();
                    DeleteConfirmation.close();
                    toastService.ShowSuccess(TranslateTxt("Record was deleted successfully"));
                    Clear();
                }
                else
                {
                    // On failure the confirm modal stays open and DataToDelete keeps the row.
                    toastService.ShowError(TranslateTxt("Failed to delete the record."));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                toastService.ShowError(TranslateTxt("An error occurred while deleting the record."));
            }
        }
        public Dictionary<string, string> PDictionary { get; set; } = new();
        public List<PaymentType> paymentTypes { get; set; } = new List<PaymentType>();
        public SfGrid<PaymentType> PaymentGrid { get; set; } = new SfGrid<PaymentType>();
        public PaymentType EditingEntity { get; set; } = new PaymentType();
        public int[] DisableShowInPos { get; set; } = { 18, 19, 20, 21, 22 };
        public int[] DisableNameUpdate { get; set; } = { 1, 2, 16 };
        /// <summary>
        /// Passed as extra HTML attributes, so the browser caps typed text at 49 characters.
        /// Validate checks only for empty values, not length.
        /// </summary>
        public Dictionary<string, object> htmlattribute { get; set; } = new Dictionary<string, object>() { { "maxlength", "49" } };
        public string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// Set to true by CreateNewPaymentType and EditButtonClicked. Set to false by a successful
        /// save, by Clear and by Remove.
        /// </summary>
        public bool ShowEditDialog { get; set; }

    }
}
