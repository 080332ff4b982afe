/*
 * Stores the fetched interaction list on the current ecosystem.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllInteractions;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceReadAllInteractionsResultAction(EcosystemState state, ReadAllInteractionsResultAction action)
    {
        // The nested initializer assigns Interactions on the existing CurrentEcosystem object
        // rather than creating a new one.
        return new EcosystemState(state.Ecosystems, state.CurrentEcosystem){CurrentEcosystem = {Interactions = action.Interactions}};
    }
}
