/*
 * Adds the returned value chain to the current ecosystem and moves its roles and agents to it. It
 * first strips those members from the other chains, then rewrites each role's and agent's
 * ValueChainId. Adding the chain first means the Id checks below count it as existing. Add runs
 * without an Id check, so a chain with an Id already present becomes a second entry.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateValueChain;

public static class Reducers
{
	[ReducerMethod]
	public static EcosystemState ReduceCreateValueChainResultAction(EcosystemState state,
		CreateValueChainResultAction action)
	{
		EcosystemState newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);

		newState.CurrentEcosystem.ValueChains.Add(action.ValueChain);

		RemoveRolesAndAgentsFromOtherValueChains(action, newState);

		SetRolesValueChainIds(action, newState);

		SetAgentsValueChainIds(action, newState);

		return newState;
	}

	private static void RemoveRolesAndAgentsFromOtherValueChains(CreateValueChainResultAction action, EcosystemState newState)
	{
		// Chains with the new chain's Id are skipped. From every other chain, the first entry
		// matching each claimed role or agent Id is removed.
		foreach (var valueChain in newState.CurrentEcosystem.ValueChains.Where(x =>
			x.Id != action.ValueChain.Id))
		{
			foreach (var role in action.ValueChain.Roles)
			{
				if (valueChain.Roles.Exists(x => x.Id == role.Id))
				{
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

	private static void SetRolesValueChainIds(CreateValueChainResultAction action, EcosystemState newState)
	{
		// Example: role r1 with ValueChainId vc1 is listed by new chain vc2, so it gets vc2 and
		// has already left vc1's Roles. Role r2 pointing at a chain missing from ValueChains gets
		// null. Any other role keeps its link.
		foreach (var role in newState.CurrentEcosystem.Roles)
		{
			if (action.ValueChain.Roles.Exists(x => x.Id == role.Id))
			{
				role.ValueChainId = action.ValueChain.Id;
			}
			else if (!newState.CurrentEcosystem.ValueChains.Exists(x => x.Id == role.ValueChainId))
			{
				role.ValueChainId = null;
			}
		}
	}

	private static void SetAgentsValueChainIds(CreateValueChainResultAction action, EcosystemState newState)
	{
		// Agents follow the same rules as roles, against the new chain's Agents list.
		foreach (var agent in newState.CurrentEcosystem.Agents)
		{
			if (action.ValueChain.Agents.Exists(x => x.Id == agent.Id))
			{
				agent.ValueChainId = action.ValueChain.Id;
			}
			else if (!newState.CurrentEcosystem.ValueChains.Exists(x => x.Id == agent.ValueChainId))
			{
				agent.ValueChainId = null;
			}
		}
	}
}
