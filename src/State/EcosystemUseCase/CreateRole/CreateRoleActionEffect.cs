using Fluxor;
using EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateRole;
using System.Net.Http.Json;
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateRole;

public class CreateRoleActionEffect : Effect<CreateRoleAction>
{
	private readonly HttpClient _client;

	public CreateRoleActionEffect(HttpClient client)
	{
		_client = client;
	}

	/// <summary>
	/// The same result action serves both creating and updating a role; the reducer looks at the id
	/// to tell them apart.
	/// </summary>
	public override async Task HandleAsync(CreateRoleAction action, IDispatcher dispatcher)
	{
		var response = await _client.PostAsJsonAsync("ecosystem/role", action.Role);
		// An error status throws, and a null body dispatches nothing, so the reducer only gets a
		// stored role.
		response.EnsureSuccessStatusCode();
		Role? role = await response.Content.ReadFromJsonAsync<Role?>();
		if (role is null) return;
		var newAction = new CreateRoleResultAction(role);

        dispatcher.Dispatch(newAction);
	}
}
