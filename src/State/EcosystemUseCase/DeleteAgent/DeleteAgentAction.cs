/*
 * Carries the Id of the agent to delete on the server.
 */
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteAgent;

public class DeleteAgentAction
{
	public string Id { get; }

	public DeleteAgentAction(string id)
	{
		Id = id;
	}
}
