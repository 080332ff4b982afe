/*
 * Appends the returned ecosystem to a fresh list and passes the current ecosystem through as it
 * is.
 */
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateEcosystem;

public static class Reducers
{
	[ReducerMethod]
	public static EcosystemState ReduceCreateEcosystemResultAction(EcosystemState state,
		CreateEcosystemResultAction action)
	{
		EcosystemState newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
		
		// A null list drops the ecosystem. Otherwise Append and ToList build a new list, so two
		// ecosystems become three in a new List.
		return newState.Ecosystems == null ? newState : newState with { Ecosystems = newState.Ecosystems.Append(action.Ecosystem).ToList() };
	}
}
