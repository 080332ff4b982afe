using Bunit;
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Tables;

namespace EcosystemMapGenerator.Tests.Jobs;

/// <summary>
/// Jobs 12-15: in each table New, fill the row, Save, and the row comes back from the server; then Delete,
/// and the server no longer has it. A row shows in the table only once the server has answered (the
/// grid never changes its data itself), so the server is read after the table shows the change.
/// </summary>
public class TablesTests
{
    [Fact]
    public async Task RoleTableCreatesAndDeletesARole()
    {
        using var client = await ClientHarness.SignInAsync();
        var (table, id) = await client.RenderTableAsync<RoleTable>([]);

        table.Button("New").Click();
        table.Input("Type a name...").Input("Buyer");
        table.Input("Type a description...").Input("Pays");
        table.Input("Type references...").Input("Annual report");
        table.Button("Save").Click();

        table.WaitForAssertion(() => Assert.Contains("Buyer", table.Find("tbody").TextContent));
        var role = Assert.Single(await client.GetAsync<List<Role>>($"ecosystem/{id}/role"));
        Assert.Equal(("Buyer", "Pays", "Annual report"), (role.Name, role.Description, role.References));

        table.Button("Delete").Click();
        table.WaitForAssertion(() => Assert.DoesNotContain("Buyer", table.Find("tbody").TextContent));
        Assert.Empty(await client.GetAsync<List<Role>>($"ecosystem/{id}/role"));
    }

    [Fact]
    public async Task RoleWithoutNameShowsTheValidatorMessageAndIsNotSaved()
    {
        using var client = await ClientHarness.SignInAsync();
        var (table, id) = await client.RenderTableAsync<RoleTable>([]);

        table.Button("New").Click();
        table.Input("Type a description...").Input("Pays");
        table.Button("Save").Click();

        table.WaitForAssertion(() => Assert.Equal("'Name' must not be empty.", table.Find(".invalid-feedback").TextContent));
        Assert.NotNull(table.Button("Save"));
        Assert.Empty(await client.GetAsync<List<Role>>($"ecosystem/{id}/role"));
    }

    [Fact]
    public async Task ValueChainTableCreatesAChainOfTickedRolesAndAgentsAndDeletesIt()
    {
        using var client = await ClientHarness.SignInAsync();
        var (table, id) = await client.RenderTableAsync<ValueChainTable>(["Buyer", "Seller"], "Shop");

        table.Button("New").Click();
        table.Input("Type a name...").Input("Retail");
        table.Tick("Seller");
        table.Tick("Shop");
        table.Button("Save").Click();

        table.WaitForAssertion(() => Assert.Contains("Retail", table.Find("tbody").TextContent));
        var chain = Assert.Single(await client.GetAsync<List<ValueChain>>($"ecosystem/{id}/value-chain"));
        Assert.Equal("Retail", chain.Name);
        Assert.Equal("Seller", Assert.Single(chain.Roles).Name);
        Assert.Equal("Shop", Assert.Single(chain.Agents).Name);

        table.Button("Delete").Click();
        table.WaitForAssertion(() => Assert.DoesNotContain("Retail", table.Find("tbody").TextContent));
        Assert.Empty(await client.GetAsync<List<ValueChain>>($"ecosystem/{id}/value-chain"));
    }

    [Fact]
    public async Task AgentTableCreatesAnAgentOfTypeAndRolesAndDeletesIt()
    {
        using var client = await ClientHarness.SignInAsync();
        var (table, id) = await client.RenderTableAsync<AgentTable>(["Buyer", "Seller"]);

        table.Button("New").Click();
        table.Input("Type a name...").Input("Shop");
        table.Choose(0, "Object");
        table.Tick("Buyer");
        table.Button("Save").Click();

        table.WaitForAssertion(() => Assert.Contains("Shop", table.Find("tbody").TextContent));
        var agent = Assert.Single(await client.GetAsync<List<Agent>>($"ecosystem/{id}/agent"));
        Assert.Equal(("Shop", AgentType.Object), (agent.Name, agent.AgentType));
        Assert.Equal("Buyer", Assert.Single(agent.Roles).Name);

        table.Button("Delete").Click();
        table.WaitForAssertion(() => Assert.DoesNotContain("Shop", table.Find("tbody").TextContent));
        Assert.Empty(await client.GetAsync<List<Agent>>($"ecosystem/{id}/agent"));
    }

    [Fact]
    public async Task InteractionTableCreatesAnInteractionBetweenRolesAndDeletesIt()
    {
        using var client = await ClientHarness.SignInAsync();
        var (table, id) = await client.RenderTableAsync<InteractionTable>(["Buyer", "Seller"]);

        table.Button("New").Click();
        table.WaitForAssertion(() => Assert.Contains("Goods", table.Find("tbody").TextContent)); // types read from the server
        table.Choose(0, "Buyer");
        table.Choose(1, "Seller");
        table.Choose(2, "OneToMany");
        table.Choose(3, "Goods");
        table.Input("Type a label...").Input("pays");
        table.Button("Save").Click();

        table.WaitForAssertion(() => Assert.Contains("pays", table.Find("tbody").TextContent));
        var interaction = Assert.Single(await client.GetAsync<List<Interaction>>($"ecosystem/{id}/interaction"));
        Assert.Equal(("Buyer", "Seller", "Goods", Cardinality.OneToMany, "pays"),
            (interaction.From.Name, interaction.To.Name, interaction.InteractionType.Name, interaction.Cardinality, interaction.Label));

        table.Button("Delete").Click();
        table.WaitForAssertion(() => Assert.DoesNotContain("pays", table.Find("tbody").TextContent));
        Assert.Empty(await client.GetAsync<List<Interaction>>($"ecosystem/{id}/interaction"));
    }
}
