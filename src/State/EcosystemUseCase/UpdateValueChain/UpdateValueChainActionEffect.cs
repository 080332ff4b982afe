/*
 * Sends the edited value chain to the server with a JSON PUT. Only when the response body
 * deserializes to true does it dispatch the result action that merges the chain into state.
 */
using System.Net.Http.Json;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateValueChain;

public class UpdateValueChainActionEffect : Effect<UpdateValueChainAction>
{
    private readonly HttpClient _client;
    public UpdateValueChainActionEffect(HttpClient client)
    {
        _client = client;
    }

    public override async Task HandleAsync(UpdateValueChainAction action, IDispatcher dispatcher)
    {
        var response = await _client.PutAsJsonAsync("ecosystem/value-chain", action.ValueChain).ConfigureAwait(false);
        var success = await response.Content.ReadFromJsonAsync<bool>().ConfigureAwait(false);

        // On false nothing is dispatched, so state keeps the earlier chain.
        if (success)
        {
            dispatcher.Dispatch(new UpdateValueChainResultAction(action.ValueChain));
        }
    }
}
