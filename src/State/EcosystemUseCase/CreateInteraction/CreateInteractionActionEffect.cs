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
		var response = await _client.PostAsJsonAsync("ecosystem/interaction", action.Interaction);
        // A null body is passed on with the null-forgiving operator, and the reducer would then
        // fail when it reads Interaction.Id.
        Interaction? interaction = await response.Content.ReadFromJsonAsync<Interaction?>();
		var newAction = new CreateInteractionResultAction(interaction!);
        dispatcher.Dispatch(newAction);
	}
}
