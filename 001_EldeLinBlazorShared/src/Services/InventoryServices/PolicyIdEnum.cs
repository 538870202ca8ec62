namespace EldeLin.Blazor.Shared.Services.InventoryServices
{
    /// <summary>Inventory policy ids (PolicySetup) that the product screens read through getSinglePolicy.</summary>
    public static class PolicyIdEnum
    {
        public const byte ALLOW_ADDING_INVENTORY_VARIANTS = 43;
        public const byte AUTO_ASSIGN_SIMILLER_PRODUCTS_CATEGORY = 44;
        public const byte SHOW_PRICES_EDIT = 45;
    }
}
