/*
 * Removes the value chain whose Id matches the result action from the current ecosystem's
 * ValueChains list.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteValueChain;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceDeleteValueChainResultAction(EcosystemState state, DeleteValueChainResultAction action)
    {
        var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        // With no match, Find returns null and nothing is removed, provided the list holds no
        // null; every chain needs a non-null Id.
        newState.CurrentEcosystem.ValueChains.Remove(
            newState.CurrentEcosystem.ValueChains.Find(valueChain => valueChain.Id.Equals(action.Id))
        );
        return newState;
    }
}
