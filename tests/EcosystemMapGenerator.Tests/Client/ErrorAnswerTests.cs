/*
 * Makes every HTTP call get a 400 answer with a problem-details body. It then checks that the
 * effects for creating an ecosystem, copying one and creating an agent each report an
 * HttpRequestException through the store's UnhandledException event, and that they leave the
 * ecosystem list and the current ecosystem's agents unchanged.
 */
using System.Net;
using System.Text;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CopyEcosystem;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateAgent;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateEcosystem;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadEcosystem;
using Fluxor;
using EcosystemMapGenerator.Tests.Jobs;
using Microsoft.Extensions.DependencyInjection;

namespace EcosystemMapGenerator.Tests.Client;

/// <summary>The create effects when the back end refuses with a JSON error body, as a validation error has.</summary>
public class ErrorAnswerTests
{
    /// <summary>
    /// Every request, whatever its method or address, gets the same 400 response, so each effect's
    /// call fails the same way.
    /// </summary>
    private sealed class Refusing : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(HttpStatusCode.BadRequest)
            {
                Content = new StringContent("{\"title\":\"One or more validation errors occurred.\",\"status\":400}", Encoding.UTF8, "application/problem+json")
            });
    }

    [Fact]
    public async Task RefusedCreateCopyAndNewAgentAddNothingAndAreReported()
    {
        var services = new ServiceCollection()
            .AddScoped(_ => new HttpClient(new Refusing()) { BaseAddress = new Uri("http://localhost/") })
            .AddFluxor(options => options.ScanAssemblies(typeof(EcosystemState).Assembly))
            .BuildServiceProvider();
        var store = services.GetRequiredService<IStore>();
        var errors = new List<Exception>();
        // Exceptions from effects reach this event rather than the Dispatch call. The lock guards
        // the list because the handler can run on another thread while Until polls it.
        store.UnhandledException += (_, e) => { lock (errors) errors.Add(e.Exception); };
        await store.InitializeAsync();
        var dispatcher = services.GetRequiredService<IDispatcher>();
        var state = services.GetRequiredService<IState<EcosystemState>>();
        var farm = new Ecosystem { Id = "e1", Name = "Farm" };
        // These two actions load Farm as the whole list and as the current ecosystem, which gives
        // the final asserts their baseline.
        dispatcher.Dispatch(new ReadAllEcosystemsResultAction(new List<Ecosystem> { farm }));
        dispatcher.Dispatch(new ReadEcosystemResultAction(farm));

        dispatcher.Dispatch(new CreateEcosystemAction(new Ecosystem { Name = "Orchard" }));
        dispatcher.Dispatch(new CopyEcosystemAction(farm));
        dispatcher.Dispatch(new CreateAgentAction(new Agent { EcosystemId = "e1", Name = "Shop" }));

        // The test waits for all three refusals, one for each create action dispatched above.
        await ClientHarness.Until(() => { lock (errors) return errors.Count == 3; }, "three refusals reported");
        Assert.All(errors, e => Assert.IsType<HttpRequestException>(e));
        // Only Farm remains: neither Orchard nor the copy was added, and Shop did not join the
        // current ecosystem.
        Assert.Equal(new[] { "Farm" }, state.Value.Ecosystems.Select(e => e.Name));
        Assert.Empty(state.Value.CurrentEcosystem.Agents);
    }
}
