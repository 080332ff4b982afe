/*
 * Drives the client's Fluxor reducers by dispatching result actions into a store built from the
 * client assembly, with no server involved. The constructor seeds the current ecosystem with two
 * roles, one agent holding both, one interaction between them, and one value chain holding both
 * roles and the agent. The nested roles and agents are copies, so only their Ids tie them to the
 * seeded lists. Each test then dispatches a single result action and checks that the change
 * reaches every list that mentions the affected role or chain.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateValueChain;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteRole;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllAgents;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllInteractions;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllRoles;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllValueChains;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateRole;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateValueChain;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;

namespace EcosystemMapGenerator.Tests.Client;

/// <summary>
/// The reducer rules the tables rest on, run through a Fluxor store built from the client assembly.
/// </summary>
public class ReducerTests
{
    private readonly IDispatcher _dispatcher;
    private readonly IState<EcosystemState> _state;
    /// <summary>
    /// These are the template items. Everything nested elsewhere is built from them with Copy.
    /// </summary>
    private readonly Role _buyer = new() { Id = "r1", Name = "Buyer" };
    private readonly Role _seller = new() { Id = "r2", Name = "Seller" };
    private readonly Agent _shop = new() { Id = "a1", Name = "Shop" };

    public ReducerTests()
    {
        // ScanAssemblies picks up the client's reducers and effects. An HttpClient is registered
        // so any of them that take one can be constructed.
        var services = new ServiceCollection()
            .AddScoped(_ => new HttpClient())
            .AddFluxor(options => options.ScanAssemblies(typeof(EcosystemState).Assembly))
            .BuildServiceProvider();
        // The store must be initialized before anything is dispatched. Wait blocks the synchronous
        // constructor until that is done.
        services.GetRequiredService<IStore>().InitializeAsync().Wait();
        _dispatcher = services.GetRequiredService<IDispatcher>();
        _state = services.GetRequiredService<IState<EcosystemState>>();

        _dispatcher.Dispatch(new ReadAllRolesResultAction("e1", new List<Role> { _buyer, _seller }));
        _dispatcher.Dispatch(new ReadAllAgentsResultAction(new List<Agent> { new() { Id = "a1", Name = "Shop", Roles = { Copy(_buyer), Copy(_seller) } } }));
        _dispatcher.Dispatch(new ReadAllInteractionsResultAction(new List<Interaction> { new() { Id = "i1", From = Copy(_buyer), To = Copy(_seller) } }));
        _dispatcher.Dispatch(new ReadAllValueChainsResultAction("e1", new List<ValueChain>
        {
            new() { Id = "v1", Name = "Retail", Roles = { Copy(_buyer), Copy(_seller) }, Agents = { Copy(_shop) } }
        }));
    }

    /// <summary>
    /// The copies keep only Id and Name, so the nested items are distinct objects from _buyer,
    /// _seller and _shop.
    /// </summary>
    private static Role Copy(Role role) => new() { Id = role.Id, Name = role.Name };
    private static Agent Copy(Agent agent) => new() { Id = agent.Id, Name = agent.Name };
    private Ecosystem Current => _state.Value.CurrentEcosystem;

    [Fact]
    public void ValueChainTakesItsRolesAndAgentsFromOtherChains()
    {
        // Creating v2 with the seller and the shop takes them out of Retail, leaving it the buyer
        // only. The new chain's Id is also written on the ecosystem-level seller and agent.
        _dispatcher.Dispatch(new CreateValueChainResultAction(new ValueChain { Id = "v2", Name = "Wholesale", Roles = { Copy(_seller) }, Agents = { Copy(_shop) } }));

        var retail = Current.ValueChains.Single(chain => chain.Id == "v1");
        Assert.Equal(new[] { "r1" }, retail.Roles.Select(role => role.Id));
        Assert.Empty(retail.Agents);
        Assert.Equal("v2", Current.Roles.Single(role => role.Id == "r2").ValueChainId);
        Assert.Equal("v2", Current.Agents.Single().ValueChainId);

        // Updating v2 to hold only the buyer moves the buyer out of Retail. It also releases the
        // seller and the shop, whose ValueChainId returns to null.
        _dispatcher.Dispatch(new UpdateValueChainResultAction(new ValueChain { Id = "v2", Name = "Wholesale", Roles = { Copy(_buyer) } }));

        // retail was fetched before the update, so this passes only because the reducer changes
        // that chain's Roles list in place.
        Assert.Empty(retail.Roles);
        Assert.Equal("v2", Current.Roles.Single(role => role.Id == "r1").ValueChainId);
        Assert.Null(Current.Roles.Single(role => role.Id == "r2").ValueChainId);
        Assert.Null(Current.Agents.Single().ValueChainId);
    }

    [Fact]
    public void DeletedRoleLeavesAgentsValueChainsAndInteractionEnds()
    {
        // Deleting r1 removes it from the role list and from the agent's and the chain's roles.
        // The interaction is kept, but its From end becomes an empty role with a null Id and an
        // empty Name.
        _dispatcher.Dispatch(new DeleteRoleResultAction("r1"));

        Assert.Equal(new[] { "r2" }, Current.Roles.Select(role => role.Id));
        Assert.Equal(new[] { "r2" }, Current.Agents.Single().Roles.Select(role => role.Id));
        Assert.Equal(new[] { "r2" }, Current.ValueChains.Single().Roles.Select(role => role.Id));
        var interaction = Current.Interactions.Single();
        Assert.Null(interaction.From.Id);
        Assert.Equal("", interaction.From.Name);
        Assert.Equal("r2", interaction.To.Id);
    }

    [Fact]
    public void UpdatedRoleReachesAgentsValueChainsAndInteractions()
    {
        // The update gives r2 a new Name and Description. The copies nested in the agent, the
        // chain and the interaction's To end take both, while the untouched From end keeps Buyer.
        _dispatcher.Dispatch(new UpdateRoleResultAction(new Role { Id = "r2", Name = "Vendor", Description = "sells" }));

        Assert.Equal("Vendor", Current.Roles.Single(role => role.Id == "r2").Name);
        Assert.Equal("Vendor", Current.Agents.Single().Roles.Single(role => role.Id == "r2").Name);
        Assert.Equal("sells", Current.ValueChains.Single().Roles.Single(role => role.Id == "r2").Description);
        Assert.Equal("Vendor", Current.Interactions.Single().To.Name);
        Assert.Equal("Buyer", Current.Interactions.Single().From.Name);
    }
}
