/*
 * Carries the deleted ecosystem's Id to the reducer that drops it from the list.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteEcosystem;

public class DeleteEcosystemResultAction
{
	public string Id { get; }

	public DeleteEcosystemResultAction(string id)
	{
		Id = id;
	}
}
