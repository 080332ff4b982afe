/*
 * Removes the agent from the current ecosystem and then from every value chain's Agents list, so
 * no chain keeps a member the ecosystem no longer has.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteAgent;

public static class Reducers
{
	[ReducerMethod]
	public static EcosystemState ReduceDeleteAgentResultAction(EcosystemState state,
		DeleteAgentResultAction action)
	{
		EcosystemState newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);

		// Only the first agent with that Id leaves the ecosystem list, and an Id with no match
		// leaves it unchanged.
		newState.CurrentEcosystem.Agents.Remove(newState.CurrentEcosystem.Agents.Find(agent =>
			agent.Id.Equals(action.Id)));

		UpdateValueChains(newState, action);

		return newState;
	}

	private static void UpdateValueChains(EcosystemState newState, DeleteAgentResultAction action)
	{
		foreach (ValueChain valueChain in newState.CurrentEcosystem.ValueChains)
		{
			// ToList snapshots the matches first, because removing from a List while enumerating
			// it throws; every match in each chain is removed.
			foreach (Agent agent in valueChain.Agents.Where(agent => agent.Id == action.Id).ToList())
			{
				valueChain.Agents.Remove(agent);
			}
		}
	}
}
