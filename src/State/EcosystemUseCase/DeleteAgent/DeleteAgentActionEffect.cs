/*
 * Sends a DELETE for the agent's Id to ecosystem/agent/{Id}, then dispatches the result so the
 * reducer drops the agent locally.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteAgent;

public class DeleteAgentActionEffect : Effect<DeleteAgentAction>
{
	private readonly HttpClient _client;

	public DeleteAgentActionEffect(HttpClient client)
	{
		_client = client;
	}

	public override async Task HandleAsync(DeleteAgentAction action, IDispatcher dispatcher)
	{
		// A null or empty Id sends no request and dispatches nothing.
		if (string.IsNullOrEmpty(action.Id)) return;

		await _client.DeleteAsync($"ecosystem/agent/{action.Id}");
		// The response is not inspected, so the result is dispatched whatever status the server
		// returns.
		dispatcher.Dispatch(new DeleteAgentResultAction(action.Id));
	}
}
