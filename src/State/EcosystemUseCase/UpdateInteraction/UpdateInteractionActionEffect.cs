/*
 * PUTs the edited interaction as JSON to the interaction endpoint and reads the reply body as a
 * boolean.
 */
using System.Net.Http.Json;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateInteraction;

public class UpdateInteractionActionEffect : Effect<UpdateInteractionAction>
{
    private readonly HttpClient _client;

    public UpdateInteractionActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(UpdateInteractionAction action, IDispatcher dispatcher)
    {
        var response = await _client
            .PutAsJsonAsync("ecosystem/interaction", action.Interaction)
            .ConfigureAwait(false);

        var isSuccess = await response.Content
            .ReadFromJsonAsync<bool>()
            .ConfigureAwait(false);

        // Only a true reply dispatches UpdateInteractionResultAction, so the reducer changes state
        // only after the server accepts; false leaves the old interaction in place.
        if (isSuccess)
        {
            var resultAction = new UpdateInteractionResultAction(action.Interaction);
            dispatcher.Dispatch(resultAction);
        }
    }
}
