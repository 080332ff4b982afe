/*
 * Removes a deleted role from the current ecosystem and scrubs every reference to it. Interaction
 * endpoints pointing at it are blanked, and it is dropped from each agent's and each value chain's
 * role list. The helpers mutate objects reached through newState.CurrentEcosystem, and the reducer
 * calls each one once.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteRole;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceDeleteRoleResultAction(EcosystemState state, DeleteRoleResultAction action)
    {
        var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        // Find yields null when no role has the Id, and Remove then changes nothing if the list
        // holds no null. Each role needs a non-null Id, since Equals is called on it.
        newState.CurrentEcosystem.Roles.Remove(
            newState.CurrentEcosystem.Roles.Find(ecosystem => ecosystem.Id.Equals(action.Id))
        );

        UpdateInteractions(newState, action);
            
        UpdateAgents(newState, action);
            
        UpdateValueChains(newState, action);

            
        return newState;
    }

    private static void UpdateAgents(EcosystemState newState, DeleteRoleResultAction action)
    {
        foreach (var agent in newState.CurrentEcosystem.Agents)
        {
            // ToList snapshots the matches, so removing from agent.Roles does not alter the list
            // while it is being enumerated.
            foreach (var role in agent.Roles.Where(role => role.Id == action.Id).ToList())
            {
                    agent.Roles.Remove(role);
            }
        }
    }

    private static void UpdateInteractions(EcosystemState newState, DeleteRoleResultAction action)
    {
        // Endpoints are blanked rather than removed; an interaction from r1 to r1 has both From
        // and To cleared when r1 is deleted.
        foreach (var interaction in newState.CurrentEcosystem.Interactions
                     .Where(interaction => interaction.From.Id == action.Id || interaction.To.Id == action.Id))
        {
            if (interaction.From.Id == action.Id)
            {
                interaction.From.Id = null;
                interaction.From.Name = "";
            }

            if (interaction.To.Id != action.Id)
                continue;
            interaction.To.Id = null;
            interaction.To.Name = "";
        }
    }
    private static void UpdateValueChains(EcosystemState newState, DeleteRoleResultAction action)
    {
        foreach (var valueChain in newState.CurrentEcosystem.ValueChains)
        {
            // Snapshotted with ToList for the same reason as in UpdateAgents: valueChain.Roles is
            // modified inside the loop.
            foreach (var role in valueChain.Roles.Where(role => role.Id == action.Id).ToList())
            {
                valueChain.Roles.Remove(role);
            }
        }
    }


}
