/*
 * Sends the edited agent as JSON in a PUT to the agent endpoint and reads back a boolean. Only a
 * true reply dispatches UpdateAgentResultAction, so the store changes only after the server
 * accepts.
 */
using System.Net.Http.Json;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateAgent;

public class UpdateAgentActionEffect : Effect<UpdateAgentAction>
{
    private readonly HttpClient _client;

    public UpdateAgentActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(UpdateAgentAction action, IDispatcher dispatcher)
    {
        var response = await _client
            .PutAsJsonAsync("ecosystem/agent", action.Agent)
            .ConfigureAwait(false);

        var isSuccess = await response.Content
            .ReadFromJsonAsync<bool>()
            .ConfigureAwait(false);

        // On false nothing is dispatched, and state keeps the old agent.
        if (isSuccess)
        {
            dispatcher.Dispatch(new UpdateAgentResultAction(action.Agent));
        }
    }
}
