namespace EldeLin.Blazor.Shared.helper
{
    /// <summary>
    /// Page ids of the screens' word dictionaries (IDictionaryService.GetDictionary), by screen.
    /// </summary>
    public static class DictionaryPages
    {
        /// <summary>
        /// The product attributes screen; both of its versions read the same words.
        /// </summary>
        public const int AttributesV2 = 28;
    }
}
