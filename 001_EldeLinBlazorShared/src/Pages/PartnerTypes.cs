namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// The kinds of partner (PartnerTypeId): customers, suppliers and employees.
    /// </summary>
    public enum PartnerTypes : byte
    {
        Customer = 1,
        Supplier = 2,
        Employee = 3
    }
}
