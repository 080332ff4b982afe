/*
 * Upserts the returned agent into the current ecosystem's Agents by Id. A match is overwritten
 * field by field in place, and an unknown Id is appended. CurrentEcosystem must be non-null here.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using Fluxor;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateAgent;

public static class Reducers
{
	[ReducerMethod]
	public static EcosystemState ReduceCreateAgentResultAction(EcosystemState state,
		CreateAgentResultAction action)
	{
		EcosystemState newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
		// Find yields the first agent with the same Id. For example, with a1 named "x", a result
		// a1 named "y" renames it and keeps the count.
		Agent? agent = newState.CurrentEcosystem.Agents.Find(agent => agent.Id == action.Agent.Id);
		if (agent is not null)
		{
			agent.Id = action.Agent.Id;
			agent.Name = action.Agent.Name;
			agent.Description = action.Agent.Description;
			agent.Roles = action.Agent.Roles;
			agent.AgentType = action.Agent.AgentType;
			// ValueChainId is not among the copied fields, so a matched agent keeps the link the
			// value-chain reducer set.
			agent.References = action.Agent.References;
			return newState;
		}
		newState.CurrentEcosystem.Agents.Add(action.Agent);
		return newState;
	}
}
