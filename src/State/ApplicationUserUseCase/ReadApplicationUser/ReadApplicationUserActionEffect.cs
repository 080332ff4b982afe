/*
 * Fetches the user as JSON from the relative path "user" and dispatches the result action. A JSON
 * null body is dispatched as null, and an error status throws, so nothing is dispatched.
 */
using Fluxor;
using EcosystemMapGenerator.Core.Domain.Model;
using System.Net.Http.Json;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.ApplicationUserUseCase.ReadApplicationUser;

public class ReadApplicationUserActionEffect : Effect<ReadApplicationUserAction>
{
	private readonly HttpClient _client;

	public ReadApplicationUserActionEffect(HttpClient client)
	{
		_client = client;
	}

	public override async Task HandleAsync(ReadApplicationUserAction action, IDispatcher dispatcher)
	{
		dispatcher.Dispatch(new ReadApplicationUserResultAction(await _client.GetFromJsonAsync<ApplicationUser>("user")));
	}
}
