/*
 * Sends an HTTP DELETE to the value-chain endpoint for the action's Id. It then dispatches
 * DeleteValueChainResultAction so the reducer drops the chain from the current ecosystem.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteValueChain;

public class DeleteValueChainActionEffect : Effect<DeleteValueChainAction>
{
    private readonly HttpClient _client;
        
    public DeleteValueChainActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(DeleteValueChainAction action, IDispatcher dispatcher)
    {
        // Without an Id the request is skipped, but the result action is still sent.
        if (!string.IsNullOrEmpty(action.Id))
        {
            await _client.DeleteAsync($"ecosystem/value-chain/{action.Id}").ConfigureAwait(false);
        }

        // if no exception then return the result action for state change
        dispatcher.Dispatch(new DeleteValueChainResultAction(action.Id));
    }
}
