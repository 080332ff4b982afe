/*
 * Applies a server-confirmed interaction edit to the matching interaction in the current
 * ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateInteraction;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceUpdateInteractionResultAction(EcosystemState state, UpdateInteractionResultAction action)
    {
        var newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        // Interactions need non-null Ids here; with no match, the state is returned unchanged.
        var interactionToUpdate = newState.CurrentEcosystem.Interactions.Find(interaction =>
            interaction.Id.Equals(action.Interaction.Id));
        if (interactionToUpdate is null)
        {
            return newState;
        }

        // FromId and ToId are taken from From.Id and To.Id, so each Id agrees with its endpoint
        // object; From and To must be non-null.
        interactionToUpdate.From = action.Interaction.From;
        interactionToUpdate.FromId = action.Interaction.From.Id;
        // The ! only silences the nullable warning; a null InteractionType is stored as is.
        interactionToUpdate.InteractionType = action.Interaction.InteractionType!;
        interactionToUpdate.InteractionTypeId = action.Interaction.InteractionTypeId;
        interactionToUpdate.To = action.Interaction.To;
        interactionToUpdate.ToId = action.Interaction.To.Id;
        interactionToUpdate.Cardinality = action.Interaction.Cardinality;
        interactionToUpdate.Label = action.Interaction.Label;
        interactionToUpdate.References = action.Interaction.References;
        return newState;
    }
}
