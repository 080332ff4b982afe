/*
 * Carries the deleted agent's Id to the reducer that removes it.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteAgent;

public class DeleteAgentResultAction
{
	public string Id { get; }

	public DeleteAgentResultAction(string id)
	{
		Id = id;
	}
}
