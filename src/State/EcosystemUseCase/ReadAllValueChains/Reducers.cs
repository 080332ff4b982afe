/*
 * Stores the fetched value chain list on the current ecosystem.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllValueChains;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceReadAllValueChainsResultAction(EcosystemState state, ReadAllValueChainsResultAction action)
    {
        // The nested initializer assigns ValueChains on the existing CurrentEcosystem object
        // instead of building a new ecosystem.
        return new EcosystemState(state.Ecosystems, state.CurrentEcosystem){CurrentEcosystem = {ValueChains = action.ValueChains}};
    }
}
