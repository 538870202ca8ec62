/*
 * Validation attribute that rejects a discount larger than the line Amount of the
 * PurchaseOrderDetail being validated, and fails when the object under validation is not a
 * PurchaseOrderDetail.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class CustomValidationDiscountAmount : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var model = validationContext.ObjectInstance as PurchaseOrderDetail;
            var discountAmount = System.Convert.ToDouble(value);
            if (model == null)
                return new ValidationResult("details required");
            // Equal values pass: a discount of 100 against an Amount of 100 succeeds, while 100.5
            // fails.
            if (discountAmount > model.Amount && model.Amount != null)
            {
                return new ValidationResult("Cannot be bigger than Amount");
            }
            return ValidationResult.Success;
        }
    }
}
