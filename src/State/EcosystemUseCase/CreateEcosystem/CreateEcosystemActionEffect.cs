/*
 * Posts the ecosystem as JSON to the relative path "ecosystem" and reads the server's version from
 * the response. It then dispatches that version for the reducer to append to the ecosystem list.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateEcosystem;

using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;
using System.Net.Http.Json;

public class CreateEcosystemActionEffect : Effect<CreateEcosystemAction>
{
	private readonly HttpClient _client;

	public CreateEcosystemActionEffect(HttpClient client)
	{
		_client = client;
	}

	public override async Task HandleAsync(CreateEcosystemAction action, IDispatcher dispatcher)
	{
		var response = await _client.PostAsJsonAsync("ecosystem", action.Ecosystem);
		// An error status throws, as GetFromJsonAsync does, so its body never becomes an ecosystem.
		response.EnsureSuccessStatusCode();
		var ecosystem = await response.Content.ReadFromJsonAsync<Ecosystem>();
		// A JSON null body dispatches nothing, so state stays unchanged.
		if (ecosystem is not null) dispatcher.Dispatch(new CreateEcosystemResultAction(ecosystem));
	}
}
