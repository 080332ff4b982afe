/*
 * Replaces the whole interaction type list with the one in the result action, dropping earlier
 * entries. A null list from the server is stored as null.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.InteractionTypeUseCase.ReadAllInteractionTypes;

public static class Reducers
{
    [ReducerMethod]
    public static InteractionTypeState ReduceReadAllInteractionTypesResultAction(InteractionTypeState state,
                                                                                            ReadAllInteractionTypesResultAction action)
    {
        return new InteractionTypeState(action.InteractionTypes);
    }
}
