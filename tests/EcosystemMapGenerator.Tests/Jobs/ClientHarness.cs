#nullable enable
using System.Net.Http.Json;
using BlazorDownloadFile;
using AngleSharp.Dom;
using Bunit;
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllAgents;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllRoles;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadEcosystem;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace EcosystemMapGenerator.Tests.Jobs;

/// <summary>
/// The client joined as Program.cs joins it, inside bUnit: the Fluxor store from the client assembly, the
/// HttpClient its effects call being a signed-in account's client on the in-process server, loose
/// JS interop, and that account as the signed-in user (no user: signed out, no server).
/// </summary>
public sealed class ClientHarness : IDisposable
{
    private readonly ServerSession? _server;

    private ClientHarness(HttpClient? api, string? userName, ServerSession? server = null)
    {
        (Api, _server) = (api!, server);
        // The effects answer from a server: let bUnit's waits allow seconds, not its default one.
        BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(5);
        Ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        // Signed out, the client's own AddApiAuthorization answers (its script, loose here, has no user).
        if (userName == null)
        {
            Ctx.Services.RemoveAll<AuthenticationStateProvider>();
            Ctx.Services.RemoveAll<IAuthorizationService>();
            Ctx.Services.RemoveAll<IAuthorizationPolicyProvider>();
            Ctx.Services.AddApiAuthorization();
            // Asked to sign in, the script leaves for the sign-in server.
            Ctx.JSInterop.Setup<RemoteAuthenticationResult<RemoteAuthenticationState>>("AuthenticationService.signIn", _ => true)
                .SetResult(new() { Status = RemoteAuthenticationStatus.Redirect });
        }
        else Ctx.AddAuthorization().SetAuthorized(userName);
        Ctx.Services.AddScoped(_ => api ?? new HttpClient { BaseAddress = new Uri("http://localhost/") });
        Ctx.Services.AddBlazorDownloadFile();
        Ctx.Services.AddFluxor(o => o.ScanAssemblies(typeof(EcosystemState).Assembly));
    }

    public BunitContext Ctx { get; } = new();
    public HttpClient Api { get; }
    public IDispatcher Dispatcher => Ctx.Services.GetRequiredService<IDispatcher>();
    public EcosystemState State => Ctx.Services.GetRequiredService<IState<EcosystemState>>().Value;
    public NavigationManager Navigation => Ctx.Services.GetRequiredService<NavigationManager>();

    public static ClientHarness SignedOut() => new(null, null);

    public static async Task<ClientHarness> SignInAsync(string userName = "alice")
    {
        var server = await ServerSession.SignInAsync(userName);
        return await new ClientHarness(server.Client, userName, server).StartAsync();
    }

    /// <summary>A second account's client on the same server (dispose it before this one).</summary>
    public async Task<ClientHarness> SignInAnotherAsync(string userName) =>
        await new ClientHarness(await _server!.SignInAnotherAsync(userName), userName).StartAsync();

    private async Task<ClientHarness> StartAsync()
    {
        await Ctx.Services.GetRequiredService<IStore>().InitializeAsync();
        return this;
    }

    /// <summary>
    /// The one wait: effects are asynchronous, so poll (the store or the server) until the condition holds;
    /// a throw counts as not yet.
    /// </summary>
    public static async Task Until(Func<Task<bool>> condition, string what, int timeoutMs = 5000)
    {
        var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        while (true)
        {
            try { if (await condition()) return; } catch (Exception) when (DateTime.UtcNow < end) { }
            if (DateTime.UtcNow >= end) throw new TimeoutException("Timed out waiting for: " + what);
            await Task.Delay(20);
        }
    }

    public static Task Until(Func<bool> condition, string what) => Until(() => Task.FromResult(condition()), what);

    public async Task<T> PostAsync<T>(string path, T body) =>
        (await (await Api.PostAsJsonAsync(path, body)).Content.ReadFromJsonAsync<T>())!;

    public async Task<T> GetAsync<T>(string path) => (await Api.GetFromJsonAsync<T>(path))!;

    /// <summary>
    /// An ecosystem on the server with the named roles (and agents), opened as the Ecosystem page opens
    /// it: its ReadEcosystemAction, and the roles and agents its RoleTable and AgentTable read (the other
    /// tables' check boxes and selects list them); then the table under the cascading EcosystemId, as
    /// the page's tabs render it.
    /// </summary>
    public async Task<(IRenderedComponent<TTable> Table, string EcosystemId)> RenderTableAsync<TTable>(string[] roles, params string[] agents)
        where TTable : IComponent
    {
        var id = (await PostAsync("ecosystem", new Ecosystem { Name = "Shop" })).Id;
        foreach (var role in roles) await PostAsync("ecosystem/role", new Role { EcosystemId = id, Name = role });
        foreach (var agent in agents) await PostAsync("ecosystem/agent", new Agent { EcosystemId = id, Name = agent, AgentType = AgentType.Actor });
        Dispatcher.Dispatch(new ReadEcosystemAction(id));
        Dispatcher.Dispatch(new ReadAllRolesAction(id));
        Dispatcher.Dispatch(new ReadAllAgentsAction(id));
        await Until(() => State.CurrentEcosystem.Id == id && State.CurrentEcosystem.Roles.Count == roles.Length
                          && State.CurrentEcosystem.Agents.Count == agents.Length, "ecosystem opened");
        var host = Ctx.Render<CascadingValue<string>>(p => p.Add(c => c.Value, id).AddChildContent<TTable>());
        return (host.FindComponent<TTable>(), id);
    }

    public void Dispose()
    {
        Ctx.Dispose();
        _server?.Dispose();
    }
}

/// <summary>
/// Finding the client's controls the way a user sees them: buttons by caption or icon, inputs by
/// placeholder, options and check boxes by text. Each waits for its control: a click is handled when the
/// renderer is free, which Fluxor's re-renders (from the effects' threads) can delay.
/// </summary>
public static class Markup
{
    private static IElement WaitFor<T>(IRenderedComponent<T> cut, Func<IElement?> find) where T : IComponent
    {
        IElement? found = null;
        cut.WaitForAssertion(() => Assert.NotNull(found = find()));
        return found!;
    }

    public static IElement Button<T>(this IRenderedComponent<T> cut, string captionOrIcon) where T : IComponent =>
        WaitFor(cut, () => cut.FindAll("button").FirstOrDefault(b => captionOrIcon.StartsWith("fa-")
            ? b.QuerySelector("i." + captionOrIcon) != null : b.TextContent.Trim() == captionOrIcon));

    public static IElement Input<T>(this IRenderedComponent<T> cut, string placeholder) where T : IComponent =>
        cut.WaitForElement($"[placeholder='{placeholder}']");

    /// <summary>Picks the option showing that text in the index-th select.</summary>
    public static void Choose<T>(this IRenderedComponent<T> cut, int select, string option) where T : IComponent
    {
        var element = WaitFor(cut, () => cut.FindAll("select").ElementAtOrDefault(select));
        element.Change(element.QuerySelectorAll("option").First(o => o.TextContent.Trim() == option).GetAttribute("value"));
    }

    public static void Tick<T>(this IRenderedComponent<T> cut, string label) where T : IComponent =>
        WaitFor(cut, () => cut.FindAll(".custom-checkbox").FirstOrDefault(c => c.TextContent.Trim() == label))
            .QuerySelector("input")!.Change(true);
}
