/*
 * Holds a username and password pair and has no behavior of its own.
 */
namespace EldeLin.Blazor.Shared.Services.POSServices;

public class userAuth
{
    public string Password { get; set; }

    public string Username { get; set; }
}
