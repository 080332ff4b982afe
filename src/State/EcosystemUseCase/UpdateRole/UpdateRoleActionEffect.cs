/*
 * Sends the edited role to the server with a JSON PUT and dispatches the result action only when
 * the JSON response body is true.
 */
using System.Net.Http.Json;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateRole;

public class UpdateRoleActionEffect : Effect<UpdateRoleAction>
{
    private readonly HttpClient _client;
    public UpdateRoleActionEffect(HttpClient client)
    {
        _client = client;
    }

    public override async Task HandleAsync(UpdateRoleAction action, IDispatcher dispatcher)
    {
        var response = await _client.PutAsJsonAsync("ecosystem/role", action.Role).ConfigureAwait(false);
        var success = await response.Content.ReadFromJsonAsync<bool>().ConfigureAwait(false);

        // A false body ends the flow with no result action, so the store keeps the old role.
        if (success)
        {
            dispatcher.Dispatch(new UpdateRoleResultAction(action.Role));
        }
    }
}
