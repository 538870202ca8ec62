/*
 * Links a product category to the account used for one kind of account setup, with a flag that
 * marks asset categories.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class ProductAccountSetupView
    {
        public ProductAccountSetupView()
        {
        }

        /// <summary>
        /// The parameters come in a different order from the properties: setup type, then category,
        /// then account. IsAsset is left false and Id is left 0.
        /// </summary>
        public ProductAccountSetupView(byte? AccountSetupTypeId, int CategoryId, int? AccountId)
        {
            this.AccountSetupTypeId = AccountSetupTypeId;
            this.CategoryId = CategoryId;
            this.AccountId = AccountId;
        }

        public int? AccountId { get; set; }
        public byte? AccountSetupTypeId { get; set; }
        public int CategoryId { get; set; }
        public bool IsAsset { get; set; }
        public int Id { get; set; }
    }
}
