/*
 * Upserts the returned interaction into the current ecosystem. A matching Id gets its fields
 * overwritten on the found object, and an unknown Id is appended. CurrentEcosystem must be
 * non-null here.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateInteraction;

public static class Reducers
{
    [ReducerMethod]
    public static EcosystemState ReduceCreateInteractionResultAction(EcosystemState state,
        CreateInteractionResultAction action)
    {
        EcosystemState newState = new EcosystemState(state.Ecosystems, state.CurrentEcosystem);
        // Find yields the first interaction with the same Id. For example, with i1 labelled "a", a
        // result i1 labelled "b" relabels it and leaves the count as it was.
        Interaction? interaction = newState.CurrentEcosystem.Interactions.Find(interaction => interaction.Id == action.Interaction.Id);
        if (interaction is not null)
        {
            interaction.Id = action.Interaction.Id;
            interaction.From = action.Interaction.From;
            interaction.To = action.Interaction.To;
            interaction.InteractionType = action.Interaction.InteractionType;
            interaction.Cardinality = action.Interaction.Cardinality;
            interaction.Label = action.Interaction.Label;
            interaction.References = action.Interaction.References;
            return newState;
        }
        // With no match, such as a result i2, the action's own object is appended and the list
        // grows by one.
        newState.CurrentEcosystem.Interactions.Add(action.Interaction);
        return newState;
    }
}
