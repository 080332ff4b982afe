/*
 * Fetches the agent list of one ecosystem as JSON via GET. It dispatches the list in a
 * ReadAllAgentsResultAction for the reducer to store on the current ecosystem.
 */
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllAgents;

public class ReadAllAgentsActionEffect : Effect<ReadAllAgentsAction>
{
    private readonly HttpClient _client;

    public ReadAllAgentsActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(ReadAllAgentsAction action, IDispatcher dispatcher)
    {
        var agents = await _client
            .GetFromJsonAsync<List<Agent>>($"ecosystem/{action.EcosystemId}/agent")
            .ConfigureAwait(false);

        // The ! only silences the nullable warning; a JSON null body would be passed on as null.
        dispatcher.Dispatch(new ReadAllAgentsResultAction(agents!));
    }
}
