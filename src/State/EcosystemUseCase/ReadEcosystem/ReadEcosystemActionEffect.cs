/*
 * Fetches one ecosystem by Id with a GET and dispatches it in a ReadEcosystemResultAction. Its
 * reducer copies the ecosystem's header fields onto the current ecosystem.
 */
using System.Net.Http.Json;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadEcosystem;

public class ReadEcosystemActionEffect : Effect<ReadEcosystemAction>
{
    private readonly HttpClient _client;

    public ReadEcosystemActionEffect(HttpClient client)
    {
        _client = client;
    }


    public override async Task HandleAsync(ReadEcosystemAction action, IDispatcher dispatcher)
    {
        var singleResult = await _client
            .GetFromJsonAsync<Core.Domain.Model.Ecosystem?>($"ecosystem/{action.Id}")
            .ConfigureAwait(false);

        // A JSON null response is passed on as null; the ! only quiets the compiler.
        dispatcher.Dispatch(new ReadEcosystemResultAction(singleResult!));
    }
}
