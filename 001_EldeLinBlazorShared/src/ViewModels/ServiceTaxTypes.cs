namespace EldeLin.Blazor.Shared.ViewModels
{
    /// <summary>
    /// The tax types a service line can take, as the document header's tax types: 1 tax inside
    /// the price, 2 tax added to it, 3 no tax.
    /// </summary>
    public static class ServiceTaxTypes
    {
        public static List<TaxTypesView> TaxTypes { get; } = new List<TaxTypesView>
        {
            new TaxTypesView { Id = 1, TypeName = "Inclusive", TypeName2 = "شامل الضريبة" },
            new TaxTypesView { Id = 2, TypeName = "Exclusive", TypeName2 = "غير شامل الضريبة" },
            new TaxTypesView { Id = 3, TypeName = "None", TypeName2 = "بدون ضريبة" },
        };
    }
}
