using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteValueChain;

public class DeleteValueChainActionEffect : Effect<DeleteValueChainAction>
{
	private readonly HttpClient _client;

	public DeleteValueChainActionEffect(HttpClient client)
	{
		_client = client;
	}

	public override async Task HandleAsync(DeleteValueChainAction action, IDispatcher dispatcher)
	{
		// The result is dispatched with the id from the request rather than from the response,
		// whatever status comes back.
		var response = await _client.DeleteAsync($"ecosystem/value-chain/{action.ValueChain.Id}");
		ValueChain? valueChain = await response.Content.ReadFromJsonAsync<ValueChain?>();
		var newAction = new DeleteValueChainResultAction(action.ValueChain.Id);

		dispatcher.Dispatch(newAction);
	}
}
