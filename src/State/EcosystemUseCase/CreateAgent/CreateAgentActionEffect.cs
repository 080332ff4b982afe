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
        // A null body is passed on with the null-forgiving operator, and the reducer would then
        // fail when it reads Agent.Id.
        Agent? agent = await response.Content.ReadFromJsonAsync<Agent?>();

		dispatcher.Dispatch(new CreateAgentResultAction(agent!));
	}
}
