/*
 * Sends an HTTP DELETE to the role endpoint for the action's Id. It then dispatches
 * DeleteRoleResultAction, which the DeleteRole reducer uses to purge the role from the current
 * ecosystem.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteRole;

public class DeleteRoleActionEffect : Effect<DeleteRoleAction>
{
    private readonly HttpClient _client;

    public DeleteRoleActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(DeleteRoleAction action, IDispatcher dispatcher)
    {
        // With a null or empty Id no request is made, yet the result action still goes out.
        if (!string.IsNullOrEmpty(action.Id))
        {
            await _client.DeleteAsync($"ecosystem/role/{action.Id}").ConfigureAwait(false);
        }

        // if no exception then return the result action for state change
        dispatcher.Dispatch(new DeleteRoleResultAction(action.Id));
    }
}
