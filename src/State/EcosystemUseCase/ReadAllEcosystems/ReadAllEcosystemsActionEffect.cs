/*
 * Fetches the complete ecosystem list with a GET on the ecosystem endpoint. It dispatches the list
 * in a ReadAllEcosystemsResultAction, whose reducer replaces the state's Ecosystems.
 */
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems;

public class ReadAllEcosystemsActionEffect : Effect<ReadAllEcosystemsAction>
{
    private readonly HttpClient _client;

    public ReadAllEcosystemsActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(ReadAllEcosystemsAction action, IDispatcher dispatcher)
    {
        var ecosystems = await _client
            .GetFromJsonAsync<List<Ecosystem>>("ecosystem")
            .ConfigureAwait(false);

        // A JSON null body is passed along as null; the ! only quiets the compiler.
        dispatcher.Dispatch(new ReadAllEcosystemsResultAction(ecosystems!));
    }
}
