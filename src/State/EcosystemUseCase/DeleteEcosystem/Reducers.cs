/*
 * Removes the first ecosystem with the given Id from Ecosystems; an Id with no match leaves the
 * list unchanged.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;

public static class Reducers
{
	[ReducerMethod]
	public static EcosystemState ReduceDeleteEcosystemResultAction(EcosystemState state,
		DeleteEcosystemResultAction action)
	{
		// CurrentEcosystem is passed through untouched, even when it is the ecosystem being
		// removed.
		var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
		newState.Ecosystems.Remove(newState.Ecosystems.Find(ecosystem => ecosystem.Id.Equals(action.Id)));
		return newState;
	}
}
