/*
 * Fetches one ecosystem's interactions with a GET and dispatches them in a
 * ReadAllInteractionsResultAction. The reducer then puts the list on the current ecosystem. A
 * failed GET throws before anything is dispatched.
 */
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllInteractions;

public class ReadAllInteractionsActionEffect : Effect<ReadAllInteractionsAction>
{
    private readonly HttpClient _client;

    public ReadAllInteractionsActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(ReadAllInteractionsAction action, IDispatcher dispatcher)
    {
        var interactions = await _client
            .GetFromJsonAsync<List<Interaction>>($"ecosystem/{action.EcosystemId}/interaction")
            .ConfigureAwait(false);

        // A null body is passed through as null; the ! only suppresses the warning.
        dispatcher.Dispatch(new ReadAllInteractionsResultAction(interactions!));
    }
}
