using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteValueChain;

public static class Reducers
{
	/// <summary>
	/// Roles and agents that point to the removed chain keep their ValueChainId. The next
	/// value-chain create sets those ids to null.
	/// </summary>
	[ReducerMethod]
	public static EcosystemState ReduceDeleteValueChainResultAction(EcosystemState state,
		DeleteValueChainResultAction action)
	{
		var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);

		// An unknown id makes Find return null, and the remove then does nothing.
		newState.CurrentEcosystem.ValueChains.Remove(
			newState.CurrentEcosystem.ValueChains.Find(ecosystem => ecosystem.Id.Equals(action.Id)));

		return newState;
	}
}
