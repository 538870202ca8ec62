/*
 * Validation attribute that requires the validated value, converted to double, to be at least 1,
 * and fails when the object under validation is not a PurchaseOrderDetail.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class CustomValidationQty : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var model = validationContext.ObjectInstance as PurchaseOrderDetail;
            var MagicNumber = System.Convert.ToDouble(value);
            if (model == null)
                return new ValidationResult("Qty required");
            // The cut-off is 1, so 0.5 is rejected and 1 passes; a null value converts to 0 and
            // fails.
            if (MagicNumber < 1)
            {
                return new ValidationResult("Please enter valid number > 0");
            }
            return ValidationResult.Success;
        }
    }
}
