/*
 * Fetches one ecosystem's value chains with a GET on its value-chain endpoint. It dispatches them,
 * with the requested ecosystem Id, in a ReadAllValueChainsResultAction; a failed GET throws before
 * dispatch.
 */
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllValueChains;

public class ReadAllValueChainsActionEffect : Effect<ReadAllValueChainsAction>
{
    private readonly HttpClient _client;

    public ReadAllValueChainsActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(ReadAllValueChainsAction action, IDispatcher dispatcher)
    {
        var valueChains = await _client
            .GetFromJsonAsync<List<ValueChain>>($"ecosystem/{action.EcosystemId}/value-chain")
            .ConfigureAwait(false);

        // The ! only silences the nullable warning; a null body reaches the reducer as null.
        dispatcher.Dispatch(new ReadAllValueChainsResultAction(action.EcosystemId, valueChains!));
    }
}
