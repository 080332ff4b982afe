/*
 * Merges a saved value chain into the current ecosystem and keeps membership exclusive. A role or
 * agent listed in the saved chain is taken out of every other chain. Each role's and agent's
 * ValueChainId is then pointed at the saved chain, cleared, or left alone. All four steps work on
 * the shared ecosystem objects in place.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateValueChain;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceUpdateValueChainResultAction(EcosystemState state, UpdateValueChainResultAction action)
    {
        var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);

        UpdateSelectedValueChain(action, newState);
        RemoveRolesAndAgentsFromOtherValueChains(action, newState);
        SetRolesValueChainIds(action, newState);
        SetAgentsValueChainIds(action, newState);

        return newState;
    }

    private static void UpdateSelectedValueChain(UpdateValueChainResultAction action, EcosystemState newState)
    {
        // Find returns null when no chain in state has the action's id, and the assignments below
        // then throw a NullReferenceException.
        var valueChainFromState = newState.CurrentEcosystem.ValueChains.Find(valueChain => valueChain.Id.Equals(action.ValueChain.Id))!;
        valueChainFromState.Name = action.ValueChain.Name;
        valueChainFromState.Description = action.ValueChain.Description;
        // The chain takes the action's own role and agent lists, not copies.
        valueChainFromState.Roles = action.ValueChain.Roles;
        valueChainFromState.Agents = action.ValueChain.Agents;
    }
    private static void RemoveRolesAndAgentsFromOtherValueChains(UpdateValueChainResultAction action, EcosystemState newState)
    {
        var otherValueChains = newState.CurrentEcosystem.ValueChains.Where(x => x.Id != action.ValueChain.Id);
        foreach (var valueChain in otherValueChains)
        {
            foreach (var role in action.ValueChain.Roles)
            {
                if (valueChain.Roles.Exists(x => x.Id == role.Id))
                {
                    // Only the first entry with a matching id is removed. For example, if chain A
                    // holds roles r1 and r2 and the saved chain B lists r2, A is left with r1.
                    valueChain.Roles.Remove(valueChain.Roles.Find(x => x.Id == role.Id));
                }
            }

            foreach (var agent in action.ValueChain.Agents)
            {
                if (valueChain.Agents.Exists(x => x.Id == agent.Id))
                {
                    valueChain.Agents.Remove(valueChain.Agents.Find(x => x.Id == agent.Id));
                }
            }
        }
    }
    private static void SetRolesValueChainIds(UpdateValueChainResultAction action, EcosystemState newState)
    {
        // Each role takes the first matching case. If the saved chain lists it, it gets the
        // chain's id. If it is not listed but still points at the chain, it is cleared. If it
        // points at an id no chain in the ecosystem has, it is cleared too. For example, r3 on B
        // that was dropped from B becomes null.
        foreach (var role in newState.CurrentEcosystem.Roles)
        {
            if (action.ValueChain.Roles.Exists(x => x.Id == role.Id))
            {
                role.ValueChainId = action.ValueChain.Id;
            }
            else if (role.ValueChainId == action.ValueChain.Id)
            {
                role.ValueChainId = null;
            }
            else if (!newState.CurrentEcosystem.ValueChains.Exists(x => x.Id == role.ValueChainId))
            {
                role.ValueChainId = null;
            }
        }
    }
    private static void SetAgentsValueChainIds(UpdateValueChainResultAction action, EcosystemState newState)
    {
        // Agents follow the same three cases as roles above.
        foreach (var agent in newState.CurrentEcosystem.Agents)
        {
            if (action.ValueChain.Agents.Exists(x => x.Id == agent.Id))
            {
                agent.ValueChainId = action.ValueChain.Id;
            }
            else if (agent.ValueChainId == action.ValueChain.Id)
            {
                agent.ValueChainId = null;
            }
            else if (!newState.CurrentEcosystem.ValueChains.Exists(x => x.Id == agent.ValueChainId))
            {
                agent.ValueChainId = null;
            }
        }
        
    }
}
