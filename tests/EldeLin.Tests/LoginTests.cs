/*
 * Drives the sign-in, registration, password-reset, lock-screen and routing components in bUnit
 * against one StandInHost, which xUnit shares across the class. An account registered by one test
 * therefore stays on the host for later tests. Each test takes a fresh context from the host,
 * signed out or through SignedIn, and renders a component in it. SignIn fills and submits the
 * login form, and asynchronous outcomes are awaited for up to ten seconds.
 */
using System.Net.Http.Json;
using Bunit;
using EldeLin.Api;
using EldeLin.Blazor.Shared.Pages;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace EldeLin.Tests;

public class LoginTests : IClassFixture<StandInHost>
{
    private readonly StandInHost host;

    public LoginTests(StandInHost host) => this.host = host;

    /// <summary>
    /// Navigates to /Login before rendering, so Login sees its own route. The first two inputs are
    /// taken as user name, then password, in that order. The form is submitted without waiting, so
    /// each caller waits for the outcome itself.
    /// </summary>
    private static IRenderedComponent<Login> SignIn(BunitContext context, string user, string password)
    {
        context.Services.GetRequiredService<NavigationManager>().NavigateTo("/Login");
        var login = context.Render<Login>();
        var inputs = login.FindAll("input");
        inputs[0].Change(user);
        inputs[1].Change(password);
        login.Find("form").Submit();
        return login;
    }

    [Fact]
    public void The_stand_ins_user_signs_in_and_reaches_the_home_page()
    {
        using var context = host.CreateContext();
        var navigation = context.Services.GetRequiredService<NavigationManager>();

        var login = SignIn(context, "admin", "Admin@123");

        // Success is the address coming back to the base address, the home page. The token check
        // runs only after this wait, once the sign-in has finished.
        login.WaitForAssertion(() => Assert.Equal(navigation.BaseUri, navigation.Uri), TimeSpan.FromSeconds(10));
        // The token must have been written to local storage under the key token, as seen in
        // bUnit's record of JS interop calls.
        Assert.Contains(context.JSInterop.Invocations, call => call.Identifier == "localStorage.setItem" && Equals(call.Arguments[0], "token"));
    }

    [Fact]
    public void A_wrong_password_is_refused_with_the_pages_message()
    {
        using var context = host.CreateContext();
        var navigation = context.Services.GetRequiredService<NavigationManager>();

        var login = SignIn(context, "admin", "wrong");

        login.WaitForAssertion(() => Assert.Contains("Invalid Email/UserName or Password", login.Find("h6").TextContent), TimeSpan.FromSeconds(10));
        // A refused sign-in must leave the address off the home page.
        Assert.NotEqual(navigation.BaseUri, navigation.Uri);
    }

    [Fact]
    public void The_registration_forms_password_recovery_link_says_so()
    {
        using var context = host.CreateContext();

        var register = context.Render<Register>();

        Assert.Equal("Forgot Password?", register.Find("a[href=ForgotPassword]").TextContent);
    }

    [Fact]
    public async Task A_new_password_changed_after_its_confirmation_is_not_sent()
    {
        (await host.CreateClient().PostAsJsonAsync("api/Auth/Register", new { Email = "sara@sample.example", UserName = "sara", Password = "Pass@1234" })).EnsureSuccessStatusCode();
        // The host's own Accounts service issues a reset token for the newly registered account,
        // with no mail step in between.
        var accounts = host.Services.GetRequiredService<Accounts>();
        using var context = host.CreateContext();
        var navigation = context.Services.GetRequiredService<NavigationManager>();
        // The token is put in the address as the Token query parameter before the page renders, so
        // ResetPassword can read it as it starts.
        navigation.NavigateTo(navigation.GetUriWithQueryParameter("Token", accounts.NewResetToken(accounts.Find("sara")!)));
        var reset = context.Render<ResetPassword>();

        var boxes = reset.FindAll("input");
        // Both boxes agree at first. Then only the first changes, so the two differ when the form
        // is submitted.
        boxes[0].Input("New@1234");
        boxes[1].Input("New@1234");
        reset.FindAll("input")[0].Input("Other@1234");
        await reset.Find("form").SubmitAsync();

        // The account must keep the password it was registered with.
        Assert.Equal("Pass@1234", accounts.Find("sara")!.Password);
    }

    [Fact]
    public void A_screen_locked_again_after_an_unlock_asks_for_the_password_anew()
    {
        using var context = host.SignedIn();
        var screen = context.Render<Microsoft.AspNetCore.Components.Authorization.CascadingAuthenticationState>(p => p.AddChildContent<LockScreen>());

        screen.Act(".icon", i => i.Click());
        // The user the screen asks the password of is known once it is shown.
        screen.WaitForAssertion(() => Assert.Equal("admin", screen.Find("#LoginDialogCss b").TextContent), TimeSpan.FromSeconds(10));
        screen.Act("#LoginDialogCss input[type=password]", i => i.Change("Admin@123"));
        screen.Act("#LoginDialogCss form", f => f.Submit());
        // The unlock counts as done once the dialog has no inputs left; only then is the screen
        // locked again.
        screen.WaitForAssertion(() => Assert.Empty(screen.FindAll("#LoginDialogCss input")), TimeSpan.FromSeconds(10));
        screen.Act(".icon", i => i.Click());

        // A password box with no value attribute counts as empty, through the fallback to an empty
        // string.
        screen.WaitForAssertion(() => Assert.Equal("", screen.Find("#LoginDialogCss input[type=password]").GetAttribute("value") ?? ""), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void An_unknown_address_sends_a_signed_out_user_to_sign_in()
    {
        using var context = host.CreateContext();
        // The app's own authorization service in place of bUnit's placeholder.
        context.Services.RemoveAll<Microsoft.AspNetCore.Authorization.IAuthorizationService>();
        context.Services.AddAuthorizationCore();
        var navigation = context.Services.GetRequiredService<NavigationManager>();
        // The unknown address is set before App renders, so its router meets that address on the
        // first render.
        navigation.NavigateTo("/NoSuchPage");

        var app = context.Render<EldeLin.Blazor.Shared.App>();

        app.WaitForAssertion(() => Assert.StartsWith(navigation.BaseUri + "Login", navigation.Uri), TimeSpan.FromSeconds(10));
    }
}
