/*
 * Holds a name paired with a boolean value for a depreciation method.
 */
namespace EldeLin.Blazor.Shared.AccountingPages.Products
{
    public class DepreciationMethod
    {
        public string name { get; set; }
        public bool value { get; set; }
    }
}
