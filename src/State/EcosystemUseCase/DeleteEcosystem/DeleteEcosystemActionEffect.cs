/*
 * Sends a DELETE to ecosystem/{Id}, then dispatches the result so the reducer removes the
 * ecosystem from the list.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;

public class DeleteEcosystemActionEffect : Effect<DeleteEcosystemAction>
{
	private readonly HttpClient _client;

	public DeleteEcosystemActionEffect(HttpClient client)
	{
		_client = client;
	}

	public override async Task HandleAsync(DeleteEcosystemAction action, IDispatcher dispatcher)
	{
		await _client.DeleteAsync($"ecosystem/{action.Id}");

		// The response is not inspected, so the result is dispatched whatever status comes back.
		dispatcher.Dispatch(new DeleteEcosystemResultAction(action.Id));
	}
}
