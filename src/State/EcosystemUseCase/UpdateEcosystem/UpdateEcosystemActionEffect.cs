/*
 * PUTs the edited ecosystem as JSON and reads the reply body as a boolean. A true reply dispatches
 * UpdateEcosystemResultAction for the reducer, while false leaves the store untouched.
 */
using System.Net.Http.Json;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;

public class UpdateEcosystemActionEffect : Effect<UpdateEcosystemAction>
{
    private readonly HttpClient _client;

    public UpdateEcosystemActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(UpdateEcosystemAction action, IDispatcher dispatcher)
    {
        var response = await _client
            .PutAsJsonAsync("ecosystem", action.Ecosystem)
            .ConfigureAwait(false);

        // The success flag comes from the response body, not from the HTTP status code.
        var isSuccess = await response.Content
            .ReadFromJsonAsync<bool>()
            .ConfigureAwait(false);

        if (isSuccess)
        {
            dispatcher.Dispatch(new UpdateEcosystemResultAction(action.Ecosystem));
        }
    }
}
