using Bunit;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Pages;
using Ecosystem = EcosystemMapGenerator.Core.Domain.Model.Ecosystem;
using EcosystemPage = EcosystemMapGenerator.Presentation.Web.BlazorClient.Pages.Ecosystem;

namespace EcosystemMapGenerator.Tests.Jobs;

/// <summary>Jobs 5-11: the Ecosystems page's cards and dialogs, and the Ecosystem page, against the server.</summary>
public class EcosystemsTests
{
    private static async Task<(IRenderedComponent<Ecosystems> Page, Ecosystem Stored)> OpenPageWithAsync(ClientHarness client, Ecosystem ecosystem)
    {
        var stored = await client.PostAsync("ecosystem", ecosystem);
        var page = client.Ctx.Render<Ecosystems>();
        page.WaitForAssertion(() => Assert.Equal(stored.Name, page.Find(".card-title").TextContent));
        return (page, stored);
    }

    [Fact]
    public async Task RoundButtonCreatesAnEcosystemShownAsACard()
    {
        using var client = await ClientHarness.SignInAsync();
        var page = client.Ctx.Render<Ecosystems>();

        page.WaitForElement(".round-button button").Click();
        page.Input("Enter name...").Input("Farm");
        page.Input("Enter description...").Input("Grows food");
        page.Button("Add Ecosystem").Click();

        page.WaitForAssertion(() => Assert.Equal("Farm", page.Find(".card-title").TextContent));
        var stored = Assert.Single(await client.GetAsync<List<Ecosystem>>("ecosystem"));
        Assert.Equal(("Farm", "Grows food"), (stored.Name, stored.Description));
        Assert.Equal((await client.GetAsync<ApplicationUser>("user")).Id, stored.ApplicationUserId);
    }

    [Fact]
    public async Task EditDialogRenamesTheEcosystem()
    {
        using var client = await ClientHarness.SignInAsync();
        var (page, stored) = await OpenPageWithAsync(client, new Ecosystem { Name = "Farm", Description = "Old" });

        page.Button("fa-edit").Click();
        page.Input("Enter name...").Input("Orchard");
        page.Input("Enter description...").Input("Grows apples");
        page.Button("Save Ecosystem").Click();

        // The dialog edits the card's own object, so only the server tells that the update went out.
        await ClientHarness.Until(async () => (await client.GetAsync<Ecosystem>($"ecosystem/{stored.Id}")).Name == "Orchard", "rename stored");
        Assert.Equal("Grows apples", (await client.GetAsync<Ecosystem>($"ecosystem/{stored.Id}")).Description);
        page.WaitForAssertion(() => Assert.Equal("Orchard", page.Find(".card-title").TextContent));
    }

    [Fact]
    public async Task CardSwitchMakesTheEcosystemPublic()
    {
        using var client = await ClientHarness.SignInAsync();
        var (page, stored) = await OpenPageWithAsync(client, new Ecosystem { Name = "Farm" });

        page.Find(".custom-switch input").Change(true);

        await ClientHarness.Until(async () => (await client.GetAsync<Ecosystem>($"ecosystem/{stored.Id}")).IsPublic, "public stored");
    }

    [Fact]
    public async Task DeleteDialogRemovesTheEcosystem()
    {
        using var client = await ClientHarness.SignInAsync();
        var (page, _) = await OpenPageWithAsync(client, new Ecosystem { Name = "Farm" });

        page.Button("fa-trash-alt").Click();
        page.Button("Delete").Click();

        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".card-title")));
        Assert.Empty(await client.GetAsync<List<Ecosystem>>("ecosystem"));
    }

    [Fact]
    public async Task CopyDialogCopiesTheEcosystemWithItsElementsUnderNewIds()
    {
        using var client = await ClientHarness.SignInAsync();
        var (page, stored) = await OpenPageWithAsync(client, new Ecosystem { Name = "Farm", Roles = { new Role { Name = "Buyer" } } });

        page.Button("fa-copy").Click();
        page.Button("Make copy").Click();

        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll(".card-title").Count));
        var copy = Assert.Single(await client.GetAsync<List<Ecosystem>>("ecosystem"), e => e.Id != stored.Id);
        Assert.Equal("Farm", copy.Name);
        var role = Assert.Single(copy.Roles);
        Assert.Equal(("Buyer", copy.Id), (role.Name, role.EcosystemId));
        Assert.NotEqual(stored.Roles.Single().Id, role.Id);
    }

    [Fact]
    public async Task EnteringOwnEcosystemShowsItsNameAndTabs()
    {
        using var client = await ClientHarness.SignInAsync();
        var stored = await client.PostAsync("ecosystem", new Ecosystem { Name = "Farm" });

        var page = client.Ctx.Render<EcosystemPage>(p => p.Add(e => e.EcosystemId, stored.Id));

        page.WaitForAssertion(() => Assert.Equal("Farm", page.Find("h3").TextContent));
        Assert.Equal(stored.Id, client.State.CurrentEcosystem.Id);
        Assert.Equal(5, page.FindAll("#main-tabs [role=tab]").Count);
    }

    [Fact]
    public async Task AnotherUsersPrivateEcosystemIsRefused()
    {
        using var alice = await ClientHarness.SignInAsync("alice");
        var stored = await alice.PostAsync("ecosystem", new Ecosystem { Name = "Secret" });
        using var bob = await alice.SignInAnotherAsync("bob");

        var page = bob.Ctx.Render<EcosystemPage>(p => p.Add(e => e.EcosystemId, stored.Id));

        page.WaitForAssertion(() => Assert.Contains("You do not have access to this ecosystem!", page.Markup));
        Assert.DoesNotContain("Secret", page.Markup);
    }

    [Fact]
    public async Task AnotherUsersPublicEcosystemCopiesToOwnEcosystems()
    {
        using var alice = await ClientHarness.SignInAsync("alice");
        var stored = await alice.PostAsync("ecosystem", new Ecosystem { Name = "Open", IsPublic = true });
        using var bob = await alice.SignInAnotherAsync("bob");
        var page = bob.Ctx.Render<EcosystemPage>(p => p.Add(e => e.EcosystemId, stored.Id));

        page.Button("Copy to own ecosystems").Click();
        page.Button("Make copy").Click();

        await ClientHarness.Until(async () => (await bob.GetAsync<List<Ecosystem>>("ecosystem")).Count == 1, "copy stored for bob");
        var copy = (await bob.GetAsync<List<Ecosystem>>("ecosystem")).Single();
        Assert.Equal("Open", copy.Name);
        Assert.NotEqual(stored.Id, copy.Id);
    }
}
