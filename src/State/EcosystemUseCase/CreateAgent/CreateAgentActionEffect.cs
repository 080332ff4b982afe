using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateAgent;
using Fluxor;
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateAgent;

public class CreateAgentActionEffect : Effect<CreateAgentAction>
{
	private readonly HttpClient _client;

	public CreateAgentActionEffect(HttpClient client)
	{
		_client = client;
	}

	public override async Task HandleAsync(CreateAgentAction action, IDispatcher dispatcher)
	{
		var response = await _client.PostAsJsonAsync("ecosystem/agent", action.Agent);
        // An error status throws, and a null body dispatches nothing, so the reducer only gets a
        // stored agent.
        response.EnsureSuccessStatusCode();
        Agent? agent = await response.Content.ReadFromJsonAsync<Agent?>();

		if (agent is not null) dispatcher.Dispatch(new CreateAgentResultAction(agent));
	}
}
