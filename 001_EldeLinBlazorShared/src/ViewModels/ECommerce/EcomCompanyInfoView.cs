/*
 * Holds one company info entry, linked to its type by InfoTypeId.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce ;

public class EcomCompanyInfoView
{
    public int Id { get; set; }
    public byte CompanyId { get; set; }
    public int InfoTypeId { get; set; }
    public string InfoName { get; set; } = string.Empty;
    public string ? Description { get; set; }
}
