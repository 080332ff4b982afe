/*
 * Posts the interaction as JSON to ecosystem/interaction and wraps the interaction the server
 * returns in a result action. The reducer then merges that result into the current ecosystem by
 * Id.
 */
using Fluxor;
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateInteraction;

public class CreateInteractionActionEffect : Effect<CreateInteractionAction>
{
	private readonly HttpClient _client;

	public CreateInteractionActionEffect(HttpClient client)
	{
		_client = client;
	}

	public override async Task HandleAsync(CreateInteractionAction action, IDispatcher dispatcher)
	{
		// The path is relative, so it resolves against the HttpClient's BaseAddress.
		var response = await _client.PostAsJsonAsync("ecosystem/interaction", action.Interaction);
        // An error status throws, and a null body dispatches nothing, so the reducer only gets a
        // stored interaction.
        response.EnsureSuccessStatusCode();
        Interaction? interaction = await response.Content.ReadFromJsonAsync<Interaction?>();
		if (interaction is null) return;
		var newAction = new CreateInteractionResultAction(interaction);
        dispatcher.Dispatch(newAction);
	}
}
