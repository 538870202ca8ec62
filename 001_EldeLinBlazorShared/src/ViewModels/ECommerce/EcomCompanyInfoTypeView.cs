/*
 * Holds a company info type, with Name defaulting to empty.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ECommerce ;

public class EcomCompanyInfoTypeView
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string? ForiegnName { get; set; } = string.Empty;
}
