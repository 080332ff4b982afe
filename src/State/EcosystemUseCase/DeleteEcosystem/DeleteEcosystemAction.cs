/*
 * Carries the Id of the ecosystem to delete on the server.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;

public class DeleteEcosystemAction
{
	public string Id { get; }

	public DeleteEcosystemAction(string id)
	{
		Id = id;
	}
}
