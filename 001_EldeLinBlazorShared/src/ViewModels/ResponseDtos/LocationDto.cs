/*
 * Declares no members, so an instance carries no data.
 */
namespace EldeLin.Blazor.Shared.ViewModels.ResponseDtos
{
    public class LocationDto
    {
    }
}
