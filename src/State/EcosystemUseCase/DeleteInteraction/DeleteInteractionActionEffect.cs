/*
 * Handles an interaction delete request by sending an HTTP DELETE for the given Id. It then
 * dispatches DeleteInteractionResultAction so reducers can update the store.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteInteraction;

public class DeleteInteractionActionEffect : Effect<DeleteInteractionAction>
{
    private readonly HttpClient _client;
        
    public DeleteInteractionActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(DeleteInteractionAction action, IDispatcher dispatcher)
    {
        // A null or empty Id skips the request, but the result action is still dispatched.
        if (!string.IsNullOrEmpty(action.Id))
        {
            await _client.DeleteAsync($"ecosystem/interaction/{action.Id}").ConfigureAwait(false);
        }

        // if no exception then return the result action for state change
        dispatcher.Dispatch(new DeleteInteractionResultAction(action.Id));
    }
}
