/*
 * Screen type with no members; instances serialize as an empty object.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class Screen
    {
    }
}
