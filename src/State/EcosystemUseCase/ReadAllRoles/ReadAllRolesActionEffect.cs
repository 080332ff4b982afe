/*
 * Fetches one ecosystem's roles with a GET on its role endpoint. It dispatches them, with the
 * requested ecosystem Id, in a ReadAllRolesResultAction for the reducer.
 */
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllRoles;

public class ReadAllRolesActionEffect : Effect<ReadAllRolesAction>
{
    private readonly HttpClient _client;

    public ReadAllRolesActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(ReadAllRolesAction action, IDispatcher dispatcher)
    {
        var roles = await _client
            .GetFromJsonAsync<List<Role>>($"ecosystem/{action.EcosystemId}/role")
            .ConfigureAwait(false);

        // The ! only quiets the nullable warning; a null body stays null.
        dispatcher.Dispatch(new ReadAllRolesResultAction(action.EcosystemId, roles!));
    }
}
