/*
 * Fetches all interaction types from the server as a JSON list and dispatches them in a result
 * action for the reducer to store.
 */
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.InteractionTypeUseCase.ReadAllInteractionTypes;
#nullable disable
public class ReadAllInteractionTypesActionEffect : Effect<ReadAllInteractionTypesAction>
{
    private readonly HttpClient _client;

    public ReadAllInteractionTypesActionEffect(HttpClient client)
    {
        _client = client;
    }
    public override async Task HandleAsync(ReadAllInteractionTypesAction action, IDispatcher dispatcher)
    {
        // GetFromJsonAsync throws on a non-success status, so no result action is dispatched then.
        // A JSON null body yields a null list.
        var interactionTypes = await _client.GetFromJsonAsync<List<InteractionType>>("ecosystem/interaction/type").ConfigureAwait(false);
        dispatcher.Dispatch(new ReadAllInteractionTypesResultAction(interactionTypes));
    }
}
