/*
 * Carries the deleted value chain's Id to ReduceDeleteValueChainResultAction; it may be null or
 * empty.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteValueChain;

public class DeleteValueChainResultAction
{
    public string Id { get; }

    public DeleteValueChainResultAction(string id)
    {
        Id = id;
    }
}
