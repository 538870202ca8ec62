/*
 * Checks that every service type RegisterServices adds can be resolved from the bUnit context's
 * container built by the fixture. It builds a separate ServiceCollection only to list those
 * registrations. Open generic types are skipped, because they cannot be resolved as they stand.
 * Each type that returns null or throws is collected with its message, so one assertion reports
 * all failures together.
 */
using EldeLin.Blazor.Shared;
using Microsoft.Extensions.DependencyInjection;

namespace EldeLin.Tests;

public class StartupTests : IClassFixture<StandInHost>
{
    private readonly StandInHost host;

    public StartupTests(StandInHost host) => this.host = host;

    [Fact]
    public void Every_type_Startup_registers_resolves_from_the_clients_container()
    {
        using var context = host.CreateContext();
        var registered = new ServiceCollection().RegisterServices(new ApplicationSettings { BaseAddress = "http://localhost/" });

        var unresolved = new List<string>();
        foreach (var descriptor in registered.Where(d => !d.ServiceType.IsGenericTypeDefinition))
        {
            try
            {
                if (context.Services.GetService(descriptor.ServiceType) is null) unresolved.Add(descriptor.ServiceType.Name);
            }
            catch (Exception e)
            {
                unresolved.Add($"{descriptor.ServiceType.Name}: {e.Message}");
            }
        }

        Assert.Empty(unresolved);
    }
}
