/*
 * Applies a server-confirmed agent edit. The matching agent in the current ecosystem gets the new
 * values, then the copies of that agent inside value chains get its new name and description.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateAgent;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceUpdateAgentResultAction(EcosystemState state, UpdateAgentResultAction action)
    {
        var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        // Matching is by Id; each agent needs a non-null Id, since Equals is called on it.
        var agentToUpdate = newState.CurrentEcosystem.Agents.Find(agent =>
            agent.Id.Equals(action.Agent.Id));
        // For an unknown agent, state is returned without touching the value chains.
        if(agentToUpdate is null)
        {
            return newState;
        }

        agentToUpdate.Name = action.Agent.Name;
        agentToUpdate.Description = action.Agent.Description;
        // Roles and References take the incoming list objects themselves, not copies.
        agentToUpdate.Roles = action.Agent.Roles;
        agentToUpdate.AgentType = action.Agent.AgentType;
        agentToUpdate.References = action.Agent.References;

        UpdateValueChains(newState, action.Agent);
        return newState;
    }
    
    /// <summary>
    /// Only Name and Description are synced; an agent with Id a1 in two value chains has both
    /// entries renamed.
    /// </summary>
    private static void UpdateValueChains(EcosystemState newState, Agent agentToUpdate)
    {
        foreach (var valueChain in newState.CurrentEcosystem.ValueChains)
        {
            valueChain.Agents.ForEach(agent =>
            {
                if (agent.Id == agentToUpdate.Id)
                {
                    agent.Name = agentToUpdate.Name;
                    agent.Description = agentToUpdate.Description;
                }
            });
        }
    }
}
