/*
 * Posts an ecosystem to ecosystem/{Id} and treats the returned ecosystem as a newly created one.
 * The create reducer then appends it to the ecosystem list, and the source ecosystem in state
 * stays untouched.
 */
using Fluxor;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CopyEcosystem;
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateEcosystem;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CopyEcosystem;

public class CopyEcosystemActionEffect : Effect<CopyEcosystemAction>
{
	private readonly HttpClient _client;

	public CopyEcosystemActionEffect(HttpClient client)
	{
		_client = client;
	}

	public override async Task HandleAsync(CopyEcosystemAction action, IDispatcher dispatcher)
	{
		// The Id goes into the path and the whole ecosystem goes into the JSON body.
		var response = await _client.PostAsJsonAsync($"ecosystem/{action.Ecosystem.Id}", action.Ecosystem);
		// An error status throws, as GetFromJsonAsync does, so its body never becomes an ecosystem.
		response.EnsureSuccessStatusCode();
		var ecosystem = await response.Content.ReadFromJsonAsync<Ecosystem>();
		// A JSON null body dispatches nothing, so the list stays unchanged.
		if (ecosystem is not null) dispatcher.Dispatch(new CreateEcosystemResultAction(ecosystem));
	}
}
