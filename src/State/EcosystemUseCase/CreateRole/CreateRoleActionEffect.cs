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
		// A null body is passed on with the null-forgiving operator, and the reducer would then
		// fail when it reads Role.Id.
		Role? role = await response.Content.ReadFromJsonAsync<Role?>();
		var newAction = new CreateRoleResultAction(role!);

        dispatcher.Dispatch(newAction);
	}
}
