namespace EldeLin.Blazor.Shared.helper
{
    /// <summary>
    /// Page ids of the word dictionaries that several screens share.
    /// </summary>
    public enum LanguagesEnum
    {
        OrderPlans = 29,
        Stock = 169,
        DocumentTypes = 314,
    }

    /// <summary>
    /// Page ids of the word dictionaries of the product operation dialogs.
    /// </summary>
    public enum TranslateSections
    {
        BundlesInfo = 252,
    }
}
