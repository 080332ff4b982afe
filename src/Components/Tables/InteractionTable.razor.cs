/*
 * Lets the user edit an ecosystem's interactions in a data grid, turning row edits into Fluxor
 * actions. On start it dispatches loads for this ecosystem's interactions, for the interaction
 * types and for all ecosystems. Save builds a new Interaction from the edited values and
 * dispatches either a create or an update. Delete either dispatches a delete or drops an unsaved
 * row from state. Both then clear the current ecosystem's saved layout and dispatch an ecosystem
 * update, so EcosystemState must already hold a current ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Blazorise.DataGrid;
using Blazorise;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.InteractionTypeUseCase.ReadAllInteractionTypes;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateInteraction;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllInteractions;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteInteraction;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateInteraction;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;
using Fluxor;
using Microsoft.AspNetCore.Components;
using EcosystemMapGenerator.Core.Domain.Validators;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.Services;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.InteractionTypeUseCase;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Tables
{
    public partial class InteractionTable : DataGridTable<Interaction>
    {
        [Inject] private IState<EcosystemState> EcosystemState { get; set; } = null!;
        [Inject] private IState<InteractionTypeState> InteractionTypeState { get; set; } = null!;
        [Inject] private IDispatcher Dispatcher { get; set; } = null!;

        /// <summary>
        /// Supplied by an enclosing cascading value; it selects which interactions are loaded and
        /// is stamped onto every item built from a grid row.
        /// </summary>
        [CascadingParameter] public string EcosystemId { get; set; } = null!;

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Anytime the user wants to see the interactions
            // We load from DB
            Dispatcher.Dispatch(new ReadAllInteractionsAction(EcosystemId));
            Dispatcher.Dispatch(new ReadAllInteractionTypesAction());
            Dispatcher.Dispatch(new ReadAllEcosystemsAction());
        }
        
        protected override void Save(SavedRowItem<Interaction, Dictionary<string, object>> command)
        {
            // Only the Id is carried over from the original row; every other field comes from the
            // edited values.
            var item = GetItemFromCommand(command.Item, command.Values);
                        
            // If no id then this is a create, else it's an update
            if (string.IsNullOrEmpty(item.Id))
            {
                // An empty Id means the row was never stored, so a new row and a cleared Id both
                // create.
                Dispatcher.Dispatch(new CreateInteractionAction(item));
            }
            else
            {
                Dispatcher.Dispatch(new UpdateInteractionAction(item));
            }

            // Force outdated saved layout when adding or removing interactions.
            EcosystemState.Value.CurrentEcosystem.SavedLayout = "";
            // The state's own ecosystem object is changed in place and then sent as it is, so the
            // cleared layout reaches the update.
            Dispatcher.Dispatch(new UpdateEcosystemAction(EcosystemState.Value.CurrentEcosystem));
        }
                
        protected override void Delete(Interaction item)
        {
            // A row with no Id exists only in state, so removing it from the in-memory list is
            // enough.
            if (!string.IsNullOrEmpty(item.Id))
            {
                // If already created (Id != null), delete from DB
                Dispatcher.Dispatch(new DeleteInteractionAction(item.Id));
            }
            else
            {
                // Else just need to delete from state
                EcosystemState.Value.CurrentEcosystem.Interactions.Remove(item);
            }

            // Force outdated saved layout when adding or removing interactions.
            EcosystemState.Value.CurrentEcosystem.SavedLayout = "";
            Dispatcher.Dispatch(new UpdateEcosystemAction(EcosystemState.Value.CurrentEcosystem));
        }
        
        protected override Interaction GetItemFromCommand(Interaction commandItem, Dictionary<string, object> commandValues)
        {
            // Missing keys give null, and an "as" cast also gives null when a value has a
            // different type, so a non-string Label becomes null. Cardinality is cast directly and
            // so needs a value of that type to be present.
            return new Interaction
            {
                Id = commandItem.Id,
                EcosystemId = EcosystemId,
                From = commandValues.GetValueOrDefault("From") as Role,
                To = commandValues.GetValueOrDefault("To") as Role,
                Cardinality = (Core.Domain.Enums.Cardinality)commandValues.GetValueOrDefault("Cardinality"),
                InteractionType = commandValues.GetValueOrDefault("InteractionType") as InteractionType,
                Label = commandValues.GetValueOrDefault("Label") as string,
                References = commandValues.GetValueOrDefault("References") as string
            };
        }
    }
}
