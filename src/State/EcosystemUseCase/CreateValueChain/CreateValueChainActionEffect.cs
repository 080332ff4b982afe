using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateValueChain;

public class CreateValueChainActionEffect : Effect<CreateValueChainAction>
{
    private readonly HttpClient _client;

    public CreateValueChainActionEffect(HttpClient client)
	{
		_client = client;
	}

    /// <summary>
    /// The reducer reads Roles, Agents and Id from the server response, so that body has to include
    /// them.
    /// </summary>
    public override async Task HandleAsync(CreateValueChainAction action, IDispatcher dispatcher)
    {
		var response = await _client.PostAsJsonAsync("ecosystem/value-chain", action.ValueChain);
		// An error status throws, and a null body dispatches nothing, so the reducer only gets a
		// stored value chain.
		response.EnsureSuccessStatusCode();
		ValueChain? valueChain = await response.Content.ReadFromJsonAsync<ValueChain?>();
		if (valueChain is null) return;
		var newAction = new CreateValueChainResultAction(valueChain);

        dispatcher.Dispatch(newAction);
    }
}
