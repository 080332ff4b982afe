namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteValueChain;

/// <summary>
/// This carries the id of the value chain to remove from the current ecosystem.
/// </summary>
public class DeleteValueChainResultAction
{
	public string Id { get; }

	public DeleteValueChainResultAction(string id)
	{
		Id = id;
	}
}
