/*
 * Removes from the current ecosystem the first interaction whose Id equals the result action's Id.
 * With no match the list stays as it is, and CurrentEcosystem must be non-null.
 */
using Fluxor;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteInteraction;

public static class Reducer
{
    [ReducerMethod]
    public static EcosystemState ReduceDeleteInteractionResultAction(EcosystemState state, DeleteInteractionResultAction action)
    {
        var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        // Find calls Equals on each interaction's Id in turn until one matches.
        newState.CurrentEcosystem.Interactions.Remove(
            newState.CurrentEcosystem.Interactions.Find(interaction => interaction.Id.Equals(action.Id)));
        return newState;
    }
}
