/*
 * Request to delete the value chain with this Id; the Id is fixed at construction.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.DeleteValueChain;

public class DeleteValueChainAction
{
    public string Id { get; }

    public DeleteValueChainAction(string id)
    {
        Id = id;
    }
}
