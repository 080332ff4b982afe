/*
 * Tests the Cytoscape diagram viewer against an in-process server session. RenderViewerAsync posts
 * an ecosystem with two roles and an agent, then wires the signed-in client, a capturing download
 * service and the Fluxor store into bUnit. It replays the result actions the surrounding page
 * would dispatch and renders the viewer. One test drives the Export menu and decodes the Excel and
 * AnyLogic files. The other checks that the viewer draws the ecosystem until a layout is saved,
 * and loads that layout afterwards.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Xml.Linq;
using BlazorDownloadFile;
using Bunit;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.CytoscapeViewer;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllAgents;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllRoles;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadEcosystem;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using MiniExcelLibs;

namespace EcosystemMapGenerator.Tests.Client;

/// <summary>The diagram viewer over a store loaded with an ecosystem kept by the server stand-in.</summary>
public class ViewerTests : BunitContext
{
    /// <summary>
    /// Records every file the viewer hands to the download service, in order, so the tests can open
    /// the bytes.
    /// </summary>
    private readonly Downloads _downloads = new();
    /// <summary>
    /// Exceptions raised inside the store are collected here instead of reaching the test. The
    /// layout test asserts this list is empty.
    /// </summary>
    private readonly List<Exception> _storeErrors = new();

    private async Task<(ServerSession, Ecosystem, IRenderedComponent<Viewer>)> RenderViewerAsync()
    {
        // The session owns the server and its client, and each test disposes it with using.
        var session = await ServerSession.SignInAsync("viewer");
        var created = await (await session.Client.PostAsJsonAsync("ecosystem", new Ecosystem
        {
            Name = "Grid",
            Roles = { new() { Id = "r1", Name = "Buyer" }, new() { Id = "r2", Name = "Seller" } },
            Agents = { new() { Id = "a1", Name = "Shop", Roles = { new() { Id = "r2" } } } }
        })).Content.ReadFromJsonAsync<Ecosystem>();

        // Loose mode lets unplanned JS calls return defaults. bUnit still records each invocation,
        // which VerifyInvoke and VerifyNotInvoke read.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddSingleton(session.Client);
        Services.AddSingleton<IBlazorDownloadFileService>(_downloads);
        Services.AddFluxor(o => o.ScanAssemblies(typeof(EcosystemState).Assembly));
        var store = Services.GetRequiredService<IStore>();
        // The handler is subscribed before InitializeAsync, so failures during store start-up are
        // captured too.
        store.UnhandledException += (_, e) => _storeErrors.Add(e.Exception);
        await store.InitializeAsync();
        var dispatcher = Services.GetRequiredService<IDispatcher>();
        // The page around the viewer has its tables load the user's ecosystem list.
        dispatcher.Dispatch(new ReadAllEcosystemsResultAction(new List<Ecosystem> { created! }));
        dispatcher.Dispatch(new ReadEcosystemResultAction(created!));
        // The created ecosystem's roles and agents, as the server returned them, fill the state's
        // role and agent lists.
        dispatcher.Dispatch(new ReadAllRolesResultAction(created!.Id, created.Roles));
        dispatcher.Dispatch(new ReadAllAgentsResultAction(created.Agents));
        return (session, created, Render<Viewer>());
    }

    private static void Choose(IRenderedComponent<Viewer> cut, string item)
    {
        // Opens the Export dropdown and clicks the entry with exactly that caption. Single fails
        // if no button or several buttons match.
        cut.FindAll("button.dropdown-toggle").Single(b => b.TextContent == "Export").Click();
        cut.FindAll("button.dropdown-item").Single(b => b.TextContent == item).Click();
    }

    [Fact]
    public async Task ExportsDownloadTheEcosystemAsExcelAndAsAnyLogicModel()
    {
        var (session, _, cut) = await RenderViewerAsync();
        using var _ = session;

        Choose(cut, "Export to Excel");
        var excel = Assert.Single(_downloads.Files);
        Assert.Equal("Grid.xlsx", excel.Name);
        // The workbook must contain a Roles sheet whose Name column, read with the header row,
        // lists Buyer and then Seller.
        Assert.Contains("Roles", MiniExcel.GetSheetNames(new MemoryStream(excel.Bytes)));
        Assert.Equal(new[] { "Buyer", "Seller" },
            MiniExcel.Query(new MemoryStream(excel.Bytes), useHeaderRow: true, sheetName: "Roles").Select(r => (string)((IDictionary<string, object>)r)["Name"]));

        Choose(cut, "Export to AnyLogic");
        // The Excel file was already present right after its click, but the AnyLogic download is
        // awaited for up to bUnit's wait timeout.
        cut.WaitForAssertion(() => Assert.Equal(2, _downloads.Files.Count));
        Assert.Equal("Grid.alp", _downloads.Files[1].Name);
        var model = XDocument.Load(new MemoryStream(_downloads.Files[1].Bytes)).Root!;
        Assert.Equal("Grid", (string?)model.Attribute("name"));
        Assert.Equal(new[] { "Buyer", "Seller" }, model.Element("Roles")!.Elements().Select(r => (string?)r.Attribute("name")));
        // The agent was posted with a role carrying only Id r2, yet the export writes the name
        // Seller for it.
        var agent = Assert.Single(model.Element("Agents")!.Elements());
        Assert.Equal("Shop", (string?)agent.Attribute("name"));
        Assert.Equal("Seller", (string?)agent.Element("Role")!.Attribute("name"));
    }

    [Fact]
    public async Task DrawsTheEcosystemUntilALayoutIsSavedAndThenLoadsThatLayout()
    {
        var (session, created, cut) = await RenderViewerAsync();
        using var _ = session;
        var state = Services.GetRequiredService<IState<EcosystemState>>();

        // RenderAsync runs on the renderer's dispatcher. With no layout saved yet, it passes the
        // ecosystem as a JSON string to CytoscapeViewer.render and does not call load.
        await cut.InvokeAsync(cut.Instance.RenderAsync);
        var drawn = JsonSerializer.Deserialize<Ecosystem>((string)JSInterop.VerifyInvoke("CytoscapeViewer.render").Arguments[0]!)!;
        Assert.Equal(new[] { "Buyer", "Seller" }, drawn.Roles.Select(r => r.Name));
        JSInterop.VerifyNotInvoke("CytoscapeViewer.load");

        // The stubbed save returns an object, which the viewer keeps serialized, so zoom 2 becomes
        // the text {"zoom":2}.
        JSInterop.Setup<object>("CytoscapeViewer.save").SetResult(new { zoom = 2 });
        cut.FindAll("button").Single(b => b.TextContent == "Save Layout").Click();
        Assert.Equal("""{"zoom":2}""", state.Value.CurrentEcosystem.SavedLayout);
        cut.WaitForAssertion(() => Assert.Contains("Your layout has been saved!", cut.Markup));
        // The confirmation removes itself after a while, so the 10-second wait allows for that
        // delay.
        cut.WaitForAssertion(() => Assert.DoesNotContain("Your layout has been saved!", cut.Markup), TimeSpan.FromSeconds(10));
        // Reading the ecosystem back from the server shows the layout was persisted, not only kept
        // in the store.
        var stored = await session.Client.GetFromJsonAsync<Ecosystem>($"ecosystem/{created.Id}");
        Assert.Equal("""{"zoom":2}""", stored!.SavedLayout);

        await cut.InvokeAsync(cut.Instance.RenderAsync);
        // With a layout saved, rendering passes the stored JSON to load. render stays at one
        // recorded call, the one from before the save.
        Assert.Equal("""{"zoom":2}""", JSInterop.VerifyInvoke("CytoscapeViewer.load").Arguments[0]);
        JSInterop.VerifyInvoke("CytoscapeViewer.render", calledTimes: 1);
        Assert.Empty(_storeErrors);
    }

    private sealed class Downloads : IBlazorDownloadFileService
    {
        public List<(string Name, byte[] Bytes)> Files { get; } = new();

        /// <summary>
        /// The stream is copied before returning, so the recorded bytes do not depend on the
        /// caller's stream afterwards.
        /// </summary>
        public async Task DownloadFile(string fileName, Stream stream, string contentType)
        {
            using var copy = new MemoryStream();
            await stream.CopyToAsync(copy);
            Files.Add((fileName, copy.ToArray()));
        }
    }
}
